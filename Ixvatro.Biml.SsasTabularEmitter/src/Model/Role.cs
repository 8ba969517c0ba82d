#pragma warning disable 1591

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
	using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Search;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Linq;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;
	using Common = Ixvatro.Utility.Common;

    /// <summary>
    /// Represents a role in a tabular model.
    /// </summary>
    public partial class Role : NamedItem
    {
		/// <summary>
		/// The backing field for <see cref="Description"/>.
		/// </summary>
		private System.String _description;
		/// <summary>
		/// Tracks whether the <see cref="Description"/> property has been explicitly set.
		/// </summary>
		private bool _isDescriptionExplicitlySet;
		/// <summary>
		/// Tracks the number of times the <see cref="Description"/> property has been set after binding.
		/// </summary>
		private int _countSetDescription;
		/// <summary>
		/// The backing field for <see cref="ModelPermission"/>.
		/// </summary>
		private System.String _modelPermission;
		/// <summary>
		/// Tracks whether the <see cref="ModelPermission"/> property has been explicitly set.
		/// </summary>
		private bool _isModelPermissionExplicitlySet;
		/// <summary>
		/// Tracks the number of times the <see cref="ModelPermission"/> property has been set after binding.
		/// </summary>
		private int _countSetModelPermission;
		/// <summary>
		/// The backing field for <see cref="Members"/>.
		/// </summary>
		private VulcanCollection<Member> _members;
		/// <summary>
		/// The backing field for <see cref="TablePermissions"/>.
		/// </summary>
		private VulcanCollection<TablePermission> _tablePermissions;

        /// <summary>
        /// Initializes a new instance of the Role class.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        public Role(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

		/// <summary>
		/// A description of the role.
		/// </summary>
		[AstXNameBinding("Description", PropertyRole.Normal, SchemaType.Unspecified, false)]
		public System.String Description 
		{
			get 
			{
				return _description;
			}

			set 
			{
				// Writes are silently dropped when the node is read-only, unless the global
				// override flag is set. No exception is raised.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// The counter is incremented on every accepted write, including writes that
					// keep the same value.
					_countSetDescription++;

					// With change infrastructure disabled, the value is stored and marked
					// explicit, but no event is raised. The explicit flag is set only when the
					// value actually differs.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_description != value)
						{
							_isDescriptionExplicitlySet = true;
						}

						_description = value;
					}
					else
					{
						// Writing the same value, including null over null, raises no event and
						// leaves the explicit flag as it was.
						if (_description != value)
						{
							var oldValue = _description;
							_description = value;
							_isDescriptionExplicitlySet = true;
							// Listeners receive the old and new values after the field has been
							// updated.
							this.VulcanOnPropertyChanged("Description", oldValue, _description);

							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The model permission of the role.
		/// </summary>
		[AstXNameBinding("ModelPermission", PropertyRole.Normal, SchemaType.Unspecified, false)]
		public System.String ModelPermission 
		{
			get 
			{
				return _modelPermission;
			}

			set 
			{
				// Same gating as Description: a read-only node drops the write unless the global
				// override flag is set.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetModelPermission++;

					// Without change infrastructure, only an actual change of value marks the
					// property explicit. No events are raised.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_modelPermission != value)
						{
							_isModelPermissionExplicitlySet = true;
						}

						_modelPermission = value;
					}
					else
					{
						// An unchanged value produces no notifications.
						if (_modelPermission != value)
						{
							var oldValue = _modelPermission;
							_modelPermission = value;
							_isModelPermissionExplicitlySet = true;
							this.VulcanOnPropertyChanged("ModelPermission", oldValue, _modelPermission);

							if(PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ModelPermission"));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The members of the role.
		/// </summary>
		[AstXNameBinding("Member", PropertyRole.Normal, SchemaType.SchemaType, true)]
		public VulcanCollection<Member> Members 
		{
			get 
			{
				return _members;
			}
		}

		/// <summary>
		/// The table permissions of the role.
		/// </summary>
		[AstXNameBinding("TablePermission", PropertyRole.Normal, SchemaType.SchemaType, true)]
		public VulcanCollection<TablePermission> TablePermissions 
		{
			get 
			{
				return _tablePermissions;
			}
		}

        /// <summary>
        /// Provides a generic interface for querying for specific properties on AST nodes.
        /// </summary>
        /// <param name="propertyName">Name of the property to query for.</param>
        /// <returns>Property value in the form of an object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Description") { return this.Description; }
            if (propertyName == "ModelPermission") { return this.ModelPermission; }
            if (propertyName == "Members") { return this.Members; }
            if (propertyName == "TablePermissions") { return this.TablePermissions; }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Provides a generic mechanism for notifying an object that one of its collection properties has been modified.
        /// </summary>
        /// <param name="sender">Object whose collection property has changed.</param>
        /// <param name="propertyName">Name of the collection property that has changed.</param>
        /// <param name="e">Event data for the event that indicates exactly what collection changes were made.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (propertyName == "Members") { _members_CollectionChanged(sender, e); }
            if (propertyName == "TablePermissions") { _tablePermissions_CollectionChanged(sender, e); }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        private void _members_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items. Remove, Move and Reset leave XML mappings
            // untouched, and members never define or undefine symbols here.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                // The cast throws InvalidCastException if a new item does not implement
                // IXObjectMappingProvider.
                foreach (IXObjectMappingProvider item in e.NewItems)
                {
                    item.XmlMapping.PropertyName = "Members";
                }
            }

            // Local listeners are raised first, then the external notification target if one is
            // attached.
            this.VulcanOnCollectionPropertyChanged("Members", e);

            if(PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Members", e);
            }
        }
        private void _tablePermissions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removed or replaced table permissions lose their symbol. Replace runs both branches,
            // so the old item is undefined before the new one is defined.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                // The cast to IReferenceableItem throws InvalidCastException for any removed item
                // that does not implement it.
                foreach (IReferenceableItem item in e.OldItems)
                {
                    item.Undefine();
                }
            }

            // New or replacing table permissions are tagged with this property name so XML output
            // places them under TablePermissions. Each also defines its symbol so references can
            // bind to it.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "TablePermissions";
                    item.DefineSymbol();
                }
            }

            this.VulcanOnCollectionPropertyChanged("TablePermissions", e);

            if(PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "TablePermissions", e);
            }
        }
        /// <summary>
        /// Copies properties and definition of the specified AST node to this AST node.
        /// </summary>
        /// <param name="frameworkItem">A framework item (AST node) to copy properties from.</param>
        /// <param name="unboundReferences">List used to track all unbound AST node references.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is unsupported, and any call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <summary>
        /// Merges the specified AST node into this AST node, overwriting existing properties and definition as appropriate.
        /// </summary>
        /// <param name="frameworkItem">A framework item (AST node) to merge properties and definition from.</param>
        /// <param name="unboundReferences">List used to track all unbound AST node references.</param>
		/// <param name="mergeBoundXObjects">When this value is true and unboundReferences is not null, merge bound nodes into this node.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is unsupported, and any call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        /// <summary>
        /// Initializes all collection properties on this AST node.
        /// </summary>
        private void InitializeAstNode()
        {
			// Both collections are created in the constructor, so their getters are never null
			// after construction. The parent and property name link each collection's changes back
			// to this node.
			_members = new VulcanCollection<Member> {ParentItem = this, PropertyName = "Members"};
			_tablePermissions = new VulcanCollection<TablePermission> {ParentItem = this, PropertyName = "TablePermissions"};
        }

        /// <summary>
        /// Returns a collection of direct children AST nodes that have defined symbols.
        /// </summary>
        /// <returns>Collection of direct children AST node defines symbols.</returns>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // The order is base nodes first, then members, then table permissions.
            VulcanCollection<IFrameworkItem> nodes = new VulcanCollection<IFrameworkItem>();

            nodes.AddRange(base.DefinedAstNodes());

			if (_members != null)
			{
				foreach (var n in _members)
				{
					nodes.Add(n);
				}
			}
			if (_tablePermissions != null)
			{
				foreach (var n in _tablePermissions)
				{
					nodes.Add(n);
				}
			}

            return nodes;
        }

        /// <summary>
        /// Provides the unqualified element name.
        /// </summary>
        /// <returns>The element name.</returns>
        public override string GetSchemaLocalName()
        {
            // When the node is mapped under the Roles property, the element name becomes "Roles".
            // Otherwise the base name is used.
            if(this.XmlMapping.PropertyName == "Roles")
            {
                return "Roles";
            }

            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            List<IScopeBoundary> boundaries = new List<IScopeBoundary>();

            // The list always holds exactly one boundary, this node's own scope.
            boundaries.Add(ScopeBoundary);

            return boundaries;
        }
        /// <summary>
        /// Duplicates this AST node and all of its children. 
        /// </summary>
        /// <returns>Duplicated AST node.</returns>
        public override IFrameworkItem Duplicate()
        {
            // A fresh mapping is used, and the duplicate gets the same parent as this node.
            return this.Duplicate(this.ParentItem, new Dictionary<IFrameworkItem,IFrameworkItem>());
        }
        /// <summary>
        /// Duplicates this AST node and all of its children. When called, this method will update the specified duplicates mapping with all nodes traversed along with their duplicate nodes.
        /// </summary>
        /// <param name="duplicateMapping">Duplicates mapping.</param>
        /// <returns>Duplicated AST node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        /// <summary>
        /// Duplicates this AST node and all of its children. The specified parent item is used as the duplicate's parent. 
        /// </summary>
        /// <param name="parentItem">Parent item for the duplicate.</param>
        /// <returns>Duplicated AST node.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem,IFrameworkItem>());
        }
        /// <summary>
        /// Duplicates this AST node and all of its children. The specified parent item is used as the duplicate's parent. When called, this method will update the specified duplicates mapping with all nodes traversed along with their duplicate nodes.
        /// </summary>
        /// <param name="parentItem">Parent item for the duplicate.</param>
        /// <param name="duplicateMapping">Duplicates mapping.</param>
        /// <returns>Duplicated AST node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
			// Fills duplicateMapping with a husk for this node and its defined descendants under
			// parentItem. The lookups below rely on those entries being present.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			// The mapping must already hold a husk for this node and for every child.
			// DuplicateInto looks up each child by key and throws KeyNotFoundException for any
			// child that has no entry.
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
        }
        /// <summary>
        /// Duplicates the specified source AST node and all of its children into this AST node.
        /// </summary>
        /// <param name="targetItem">AST node to duplicate into this node.</param>
        /// <param name="duplicateMapping">Dictionary of known duplicates and their originals.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
			// The base copy runs before the type check, so base-level properties are already
			// written even when the check below then throws.
			base.DuplicateInto(targetItem, duplicateMapping);

            // A target whose type derives from Role passes this check. A null or unrelated target
            // is rejected after the base copy has run.
            if (targetItem == null || !typeof(Role).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

			var typedTargetNode = (Role)targetItem;
			// These assignments go through the setters. A read-only target ignores them unless the
			// read-only override flag is set, and each call increments the set counter even when
			// the value is unchanged.
			typedTargetNode.Description = this.Description;
			typedTargetNode.ModelPermission = this.ModelPermission;
			
			foreach(var n in this.Members)
			{
                // The duplicate comes from the mapping rather than being created here, so a node
                // reached more than once resolves to the same copy.
                var duplicate = duplicateMapping[n];

                // The duplicate is added to the target collection before its own contents are
                // copied. The collection-changed handler therefore sets its XML property name and
                // defines its symbol while it is still a bare husk.
                typedTargetNode.Members.Add((Member)duplicate);
				n.DuplicateInto(duplicate, duplicateMapping);
			}
			
			foreach(var n in this.TablePermissions)
			{
                var duplicate = duplicateMapping[n];

                // Adding to TablePermissions raises the target's collection-changed handler, which
                // calls DefineSymbol on the duplicate. This happens before DuplicateInto fills in
                // its properties.
                typedTargetNode.TablePermissions.Add((TablePermission)duplicate);
				n.DuplicateInto(duplicate, duplicateMapping);
			}
        }
        /// <summary>
        /// Duplicates this AST node but none of its children.
        /// </summary>
        /// <param name="parentItem">Parent item for the duplicate.</param>
        /// <returns>Duplicated AST node, but none of its children.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the XML mapping is carried over. Properties and children are filled in later by
            // DuplicateInto.
            return new Role (parentItem)
            {
				// XmlMapping is treated separately since it will affect future AST serializations.
                XmlMapping = 
				{
					PropertyName = this.XmlMapping.PropertyName, 
					XmlElementName = this.XmlMapping.XmlElementName, 
				}
            };
        }
		/// <summary>
        /// Convert the node to a JSON representation. For internal use only.
        /// </summary>
		/// <param name="builder">String builder.</param>
		/// <param name="overrideProperties">Properties to override in serialization.</param>
		/// <param name="includeLeadingComma">Tracker for trailing comma separators.</param>
		/// <param name="includeGuid">Include the GUID.</param>
		/// <param name="includeScopedName">Indicates if the scoped name should be included.</param>
		/// <param name="camelCaseNames">Indicates if camel case should be applied to property names.</param>
		/// <param name="includeObjectType">Indicates if the _ObjectType property should be included.</param>
		/// <param name="includeDefaultValues">Indicates if properties with default values should be included.</param>
		/// <param name="includeEmptyCollections">Include empty collections.</param>
		/// <param name="includeNullValues">Include null values.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections); 

			// A null description is omitted unless includeNullValues is set, and in that case it
			// is written as a JSON null.
			if (this.Description != null || includeNullValues)
			{
				// The comma prefix is emitted only when an earlier property was written. The flag
				// is then set so the next property gets one.
				builder.AppendFormat("{0}\"{1}\": {2}", 
									 includeLeadingComma ? "," : string.Empty,
									 camelCaseNames ? "description" : "Description" ,
                                     this.Description == null ? "null" : "\"" + this.Description.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (this.ModelPermission != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", 
									 includeLeadingComma ? "," : string.Empty,
									 camelCaseNames ? "modelPermission" : "ModelPermission" ,
                                     this.ModelPermission == null ? "null" : "\"" + this.ModelPermission.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			// An empty Members array is written only when includeEmptyCollections is set.
			if (includeEmptyCollections || this.Members.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", 
									 includeLeadingComma ? "," : string.Empty,
									 camelCaseNames ? "members" : "Members" );
                builder.AppendLine();
				// The flag is set before the list is emitted, so the next property is preceded by
				// a comma.
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.Members);
				builder.AppendLine("]");
			}
			if (includeEmptyCollections || this.TablePermissions.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", 
									 includeLeadingComma ? "," : string.Empty,
									 camelCaseNames ? "tablePermissions" : "TablePermissions" );
                builder.AppendLine();
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, this.TablePermissions);
				builder.AppendLine("]");
			}
        }
        /// <summary>
        /// Provides reflection information about how we can populate properties of classes in AST based upon parsing from XML. For internal use only.
        /// </summary>
        /// <param name="input">String to parse schema/tag/XML Attribute to determine the reflection information that we're interested in.</param>
        /// <returns>Property/Field Reflection Info or Type that represents.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The path is split at the first slash. For example, "Members/Member/X" gives
            // "Members" here, then "Member" and "X" below.
            int slashIndex = input.IndexOf("/", StringComparison.Ordinal);

            if (slashIndex < 0)
            {
                if (input == "Description")
                {
                    return typeof(Role).GetProperty("Description");
                }
                if (input == "ModelPermission")
                {
                    return typeof(Role).GetProperty("ModelPermission");
                }
                if (input == "Members")
                {
                    return typeof(Role).GetProperty("Members");
                }
                if (input == "TablePermissions")
                {
                    return typeof(Role).GetProperty("TablePermissions");
                }
            }
            else
            {
                string preSlash = input.Substring(0, slashIndex);
                string nextPath = input.Substring(slashIndex + 1);

                if (preSlash == "Members")
                {
                    // A single remaining segment names the child element type. Deeper paths are
                    // delegated to the child type's own resolver.
                    int nestedSlashIndex = nextPath.IndexOf("/", StringComparison.Ordinal);

                    if (nestedSlashIndex < 0)
                    {
                        if (nextPath == "Member")
                        {
                            return typeof(Member);
                        }
                    }
                    else
                    {
                        preSlash = nextPath.Substring(0, nestedSlashIndex);
                        nextPath = nextPath.Substring(nestedSlashIndex + 1);
                        if (preSlash == "Member")
                        {
                            return Member.GetReflectionInfoFromXmlParsePath(nextPath);
                        }
                    }
                }
                if (preSlash == "TablePermissions")
                {
                    int nestedSlashIndex = nextPath.IndexOf("/", StringComparison.Ordinal);

                    if (nestedSlashIndex < 0)
                    {
                        if (nextPath == "TablePermission")
                        {
                            return typeof(TablePermission);
                        }
                    }
                    else
                    {
                        preSlash = nextPath.Substring(0, nestedSlashIndex);
                        nextPath = nextPath.Substring(nestedSlashIndex + 1);
                        if (preSlash == "TablePermission")
                        {
                            return TablePermission.GetReflectionInfoFromXmlParsePath(nextPath);
                        }
                    }
                }
            }

            // Any path not recognized here, including a prefix with a non-matching child segment,
            // falls back to the NamedItem resolution.
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <summary>
        /// Provides a collection of property information for a given element object type.
        /// </summary>
        /// <returns>Collection of potential property information.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            List<PropertyInfo> properties = new List<PropertyInfo>();

            // A Role is valid only under the Roles property of Model.
            properties.Add(typeof(Biml.SsasTabularEmitter.Model.Model).GetProperty("Roles"));

            return properties;
        }
        public override bool StructureEquals(object value)
        {
            // Any non-Role value, including null, compares unequal.
            Role typedValue = value as Role;

            if (typedValue == null)
            {
                return false;
            }

            return StructureEquals(typedValue);
        }

		private bool StructureEquals(Role value)
		{
			// Base structure is compared first, so a mismatch there short-circuits before any
			// child is visited.
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (!(this.Description == value.Description)) { return false; }
			if (!(this.ModelPermission == value.ModelPermission)) { return false; }

			// Children are compared by position. The same items in a different order are reported
			// as unequal.
			if(this.Members.Count != value.Members.Count)
			{
				return false;
			}
			else
			{
				for (int i = 0; i < this.Members.Count; i++)
				{
					// When both sides hold the very same instance, including both null, the pair
					// counts as equal without a deep compare.
					if (ReferenceEquals(this.Members[i], value.Members[i]))
					{
						continue;
					}

					// A null entry on this side that is not matched by the same reference on the
					// other side makes the roles unequal.
					if (this.Members[i] == null || !this.Members[i].StructureEquals(value.Members[i]))
					{
						return false;
					}
				}
			}

			if(this.TablePermissions.Count != value.TablePermissions.Count)
			{
				return false;
			}
			else
			{
				for (int i = 0; i < this.TablePermissions.Count; i++)
				{
					if (ReferenceEquals(this.TablePermissions[i], value.TablePermissions[i]))
					{
						continue;
					}

					if (this.TablePermissions[i] == null || !this.TablePermissions[i].StructureEquals(value.TablePermissions[i]))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
        /// Provides a friendly type name where appropriate.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "Role";
            }
        }

        /// <summary>
        /// Provides a friendly type name where appropriate.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return Role.FriendlyTypeNameStatic;
            }
        }

		/// <summary>
        /// Provides a list of all unique symbol references contained within our descendent and successor AST nodes.
        /// </summary>
        /// <returns>List of all unique symbol references contained within our descendent and successor AST nodes.</returns>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

            items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

			// Base references come first, followed by those of each member and each table
			// permission in collection order. Duplicates across children are not removed here.
			foreach (var n in this.Members)
			{
				items.AddRange(n.GetAllItemsReferencedByDefinedSuccessors());
			}

			foreach (var n in this.TablePermissions)
			{
				items.AddRange(n.GetAllItemsReferencedByDefinedSuccessors());
			}

            return items;
        }
        /// <summary>
        /// Provides the default value specified in the Biml schema.
        /// </summary>
        public static System.String DescriptionDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Provides the default value specified in the Biml schema.
        /// </summary>
        public static System.String ModelPermissionDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Provides the default value specified in the Biml schema for the given property
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName == "Description") { return Role.DescriptionDefaultValue;  }
            if (propertyName == "ModelPermission") { return Role.ModelPermissionDefaultValue;  }

            return NamedItem.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Provides the default value specified in the Biml schema for the given property
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The cast throws InvalidCastException when T does not match the stored default. A
            // null default with a non-nullable value type for T throws NullReferenceException.
            return (T)Role.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Generates a BimlFragment
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string elementName = this.GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", new object[] {
                        elementName
                    });

            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // A role with no child content is closed in self-closing form, as in "<Role ... />".
            if(!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }      

            builder.AppendLine(">");

            GetBimlChildFragment(builder, indentCount + 1);

            builder.AppendLine(indentCount, "</{0}>", new object[] {
                        elementName
                    });
        }
        protected override void GetBimlAttributeFragment(Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

			if (this.Description != null)
			{
				// The attribute is written only for a non-null value, and the value is escaped for
				// XML attribute context.
				builder.Append(" Description`=\"{0}\"", new object[] { (this.Description == null ? string.Empty : this.Description.ToString()).EscapeXmlAttribute() });
			}
			if (this.ModelPermission != null)
			{
				builder.Append(" ModelPermission=\"{0}\"", new object[] { (this.ModelPermission == null ? string.Empty : this.ModelPermission.ToString()).EscapeXmlAttribute() });
			}
        }
        protected override bool GetBimlChildFragment(Common.CulturedStringBuilder builder, int indentCount)
        {
            bool result = base.GetBimlChildFragment(builder, indentCount);

			// Empty collections emit no wrapper element at all.
			if (this.Members.Count > 0)
			{
				result = true;
			 
				builder.AppendLine(indentCount, "<Members>");
				foreach (var n in this.Members)
				{
					n.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Members>");
			}
			if (this.TablePermissions.Count > 0)
			{
				result = true;
			 
				builder.AppendLine(indentCount, "<TablePermissions>");
				foreach (var n in this.TablePermissions)
				{
					n.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</TablePermissions>");
			}

            return result;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // This must agree with GetBimlChildFragment. If it returned false while children
            // exist, the element would self-close and the children would never be written.
            return 
					this.Members.Count > 0
					|| this.TablePermissions.Count > 0
				|| base.HasAnyBimlChildNodes();
        }
    }
}
