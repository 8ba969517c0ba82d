using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Reflection;
using Ixvatro.Utility.Serialization;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.Framework.Binding;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Transforms;
using Ixvatro.Flow.FlowFramework.Engine.Binding;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// One data flow resource in the deployment template, holding at most one DataflowProperties
    /// child. Copying and merging are unsupported; duplication, JSON and markup output, and
    /// structural comparison all cover the Properties child.
    /// </summary>
    public class Dataflow : RootArmTemplateResourceBase
		{
            #region Initializations

			private DataflowProperties _properties;

			public Dataflow(IFrameworkItem parentItem)
			: base(parentItem)
			{
				InitializeAstNode();

			}
            #endregion

            #region BoundProperties

			protected override string ArmTemplateResourceCoreType
			{
				get
				{
					return ArmTemplateResourceCoreTypeBase;
				}
			}

			protected static string ArmTemplateResourceCoreTypeBase
			{
				get
				{
					return "dataflows";
				}
			}

			public static string ArmTemplateResourceType
			{
				get
				{
					// Yields "Microsoft.DataFactory/factories/dataflows", which is the core type
					// with the fixed factory prefix in front.
					return "Microsoft.DataFactory/factories/" + ArmTemplateResourceCoreTypeBase;
				}
			}


			[AstXNameBinding("properties", PropertyRole.Property, SchemaType.Required, false)]
			public DataflowProperties Properties
			{
				get
				{
					return _properties;
				}

				set
				{
					// Assignments to a read-only node are dropped silently unless the global
					// override flag is set. No exception is thrown.
					if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
					{
						// With change infrastructure disabled, the field is stored raw. The
						// child's PropertyName is not stamped and no change events are raised.
						if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
						{
							_properties = value;
							return;
						}
						// Reference comparison, so assigning the same instance again raises no
						// events.
						if (_properties != value)
						{
							DataflowProperties oldValue = _properties;
							_properties = value;
							if (_properties != null)
							{
								// The new child is tagged with its owning property name before
								// listeners are notified, so handlers already see the mapped name.
								_properties.XmlMapping.PropertyName = "Properties";
							}
							VulcanOnPropertyChanged("Properties", oldValue, _properties);
							if (PropertyChangeNotificationTarget != null) 
							{
								// This notification is sent only after VulcanOnPropertyChanged has
								// run for the same change.
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Properties"));
							}
						}
					}
				}
			}

			/// <summary>
			/// Gets the value of a specified property for AstNode as a generic object.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override object GetPropertyValue(string propertyName)
			{
				switch (propertyName)
				{
					case "Properties":
						return Properties;
				}
				return base.GetPropertyValue(propertyName);
			}

			/// <summary>
			/// Copies all of the values from another node into this node.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
			{
				// Any call to this method throws, so callers must use Duplicate or DuplicateInto
				// instead.
				throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
			}

			/// <summary>
			/// Merges all of the defined values from another node into this node.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
			{
				throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
			}

            #endregion

            #region FlowMethods

            private void InitializeAstNode()
			{
			}
            #endregion

            #region IBindingScope Members

			/// <summary>
			/// Returns a collection of <see cref="IFrameworkItem"/>s defined on this node.
			/// </summary>
			public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
			{
				var node = new VulcanCollection<IFrameworkItem>();
				node.AddRange(base.DefinedAstNodes());
				// A null Properties is left out, so the returned collection holds only the base
				// nodes.
				if (_properties != null)
				{
					node.Add(_properties);
				}
				return node;
			}
            #endregion

            #region IFrameworkItemInternal Members
			#region IBindingScope Members

			public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
			{
				return new List<IScopeBoundary> { ScopeBoundary };
			}
            #endregion

			#region IFrameworkItem Members

			/// <summary>
			/// Creates a duplicate of this object using the existing parent node.
			/// </summary>
			public override IFrameworkItem Duplicate()
			{
				return Duplicate(ParentItem);
			}

			/// <summary>
			/// Creates a duplicate of this object using the existing parent node.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
			{
				return Duplicate(ParentItem, duplicateMapping);
			}

			/// <summary>
			/// Creates a duplicate of this object using the provided parent node.
			/// </summary>
			public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
			{
				return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
			}

			/// <summary>
			/// Creates a duplicate of this object using the provided parent node.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
			{
				// This step fills duplicateMapping with a new node for this item and for each of
				// its definitions. The two lookups by this key below depend on that entry
				// existing.
				SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

				DuplicateInto(duplicateMapping[this], duplicateMapping);

				return duplicateMapping[this];
			}

			/// <summary>
			/// Copies all of the property values from the source node into the destination node.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
			{
				base.DuplicateInto(targetItem, duplicateMapping);

				// The check runs after base.DuplicateInto, so base state may already be copied
				// onto a target of the wrong type before the exception is raised.
				if (targetItem == null || !typeof(Dataflow).IsAssignableFrom(targetItem.GetType()))
				{
					throw new ArgumentException("Provided target node is not of the correct type.");
				}

				var target = (Dataflow)targetItem;

				if (Properties == null)
				{
					target.Properties = null;
				}
				else if (duplicateMapping.ContainsKey(Properties))
				{
					target.Properties = (DataflowProperties)duplicateMapping[Properties];
					Properties.DuplicateInto(duplicateMapping[Properties], duplicateMapping);
				}
				else
				{
					// A Properties object missing from the mapping is shared by reference between
					// the source and the duplicate.
					target.Properties = Properties;
				}
			}

			/// <summary>
			/// Creates a duplicate object under the provided parent item, but does not copy over any properties or contained objects.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
			{
				// Only the XML mapping names carry over. Properties stays null until DuplicateInto
				// fills it.
				return new Dataflow(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
			}
            #endregion

			#region IInteractiveNode Members

			/// <summary>
			/// Gets the Json for this individual object. Any child nodes will be generated through a call to the ToJson for the given child node.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
			{
				// Call this first to write the "leadingComma"
				base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

				// A null Properties writes nothing unless includeNullValues is set. When nothing
				// is written, the caller's comma flag is left unchanged.
				if (Properties == null)
				{
					if (includeNullValues)
					{
						builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
						includeLeadingComma = true;
					}
				}
				else
				{
					builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "properties" : "Properties");
					// The child object opens a new brace scope, so its first member must not start
					// with a comma.
					var localLeadingComma = false;
					Properties.GetJson(builder, null, ref localLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
					builder.AppendLine(" } ");
					includeLeadingComma = true;
				}
			}
			#endregion

            #endregion

            #region Static XMLMethods

			/// <summary>
			/// Gets the member corresponding to the XmlParsePath.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
			{
				// Determine the next "piece" of the XmlParsePath
				var index = input.IndexOf("/", StringComparison.Ordinal);
				if (index < 0)
				{
					// The whole path must match exactly. For example, "properties" resolves to the
					// Properties member itself, while "properties/x" hands "x" on to
					// DataflowProperties.
					if (input == "properties")
					{
						return typeof(Dataflow).GetProperty("Properties");
					}
				}
				else
				{
					// Split the current parse path into the first part, and then the rest
					var parentName = input.Substring(0, index);
					// Only the first "/" splits the path, so the remainder can hold further
					// segments for the child to resolve.
					var childName = input.Substring(index + 1);

					switch (parentName)
					{
						case "properties":
							return DataflowProperties.GetReflectionInfoFromXmlParsePath(childName);
					}
				}

				// Didn't find a match... try out any base classes
				return RootArmTemplateResourceBase.GetReflectionInfoFromXmlParsePath(input);
			}

			/// <summary>
			/// No properties are returned, so nothing is listed as a possible parent of this type.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
			{
				var parentProperties = new List<PropertyInfo>();


				return parentProperties;
			}

			/// <summary>
			/// Determines whether a given object is structurally the same as the this object, as well as any of the child objects that this object contains.
			/// </summary>
			/// <param name="value">The object to compare against this object.</param>
			/// <returns><c>true</c> if the two objects are structurally the same; otherwise <c>false</c>.</returns>
			public override bool StructureEquals(object value)
			{
				var result = value as Dataflow;
				// A value that is null or of another type compares as false instead of throwing.
				return result != null && StructureEquals(result);
			}

			private bool StructureEquals(Dataflow value)
			{
				if (!base.StructureEquals(value))
				{
					return false;
				}

				// References that are identical, including both null, are treated as equal without
				// a deep comparison. If only this side is null, the result is false.
				if (!ReferenceEquals(Properties, value.Properties))
				{
					if (Properties == null || !((AstNode)Properties).StructureEquals(value.Properties))
					{
						return false;
					}
				}

				return true;
			}
            #endregion

            #region Static FrameworkMethods

			public static string FriendlyTypeNameStatic
			{
				get
				{
					return "Dataflow";
				}
			}
			#region IFrameworkItem Members

			[EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
			public override string FriendlyTypeName
			{
				get
				{
					return FriendlyTypeNameStatic;
				}
			}
            #endregion

			#region IFrameworkItemFactory Members

			/// <summary>
			/// Gets all items referenced by this item and its defined successors.
			/// </summary>
			public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
			{
				var returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

				returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

				if (Properties != null)
				{
					returnValue.AddRange(Properties.GetAllItemsReferencedByDefinedSuccessors());
				}

				return returnValue;
			}
            #endregion

			#region IFrameworkItemFactory Members

			/// <summary>
			/// Returns the default value for the specified property.
			/// </summary>
			public static object GetDefaultValue(string propertyName)
			{
				return RootArmTemplateResourceBase.GetDefaultValue(propertyName);
			}

			/// <summary>
			/// Returns the default value for the specified property.
			/// </summary>
			public static T GetDefaultValue<T>(string propertyName)
			{
				// This cast throws if the base default is not of type T. It also throws when T is
				// a non-nullable value type and the default is null.
				return (T)GetDefaultValue(propertyName);
			}
            #endregion

			#region IInteractiveNode Members

			/// <inheritdoc />
			[EditorBrowsable(EditorBrowsableState.Advanced)]
			public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
			{
				var schemaLocalName = GetSchemaLocalName();

				builder.Append(indentCount, "<{0}", schemaLocalName);

				GetBimlAttributeFragment(builder);

				if (includeDefaultNamespace)
				{
					builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
				}

				// The element becomes self-closing when there are no children, so no empty closing
				// tag is written.
				if (!HasAnyBimlChildNodes())
				{
					builder.AppendLine(" />");
				}
				else
				{
					builder.AppendLine(">");
					// Child elements are indented one level deeper than the opening tag. The
					// namespace attribute is never passed down to them.
					GetBimlChildFragment(builder, indentCount + 1);
					builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
				}
			}

			protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
			{
				var hasChildElement = base.GetBimlChildFragment(builder, indentCount);
				if (Properties != null)
				{
					hasChildElement = true;
					Properties.GetBimlFragment(builder, indentCount, false);
				}
				return hasChildElement;
			}

			protected override bool HasAnyBimlChildNodes()
			{
				// This must stay consistent with GetBimlChildFragment. Otherwise an element could
				// be left open with no children, or self-closed while children exist.
				return Properties != null || base.HasAnyBimlChildNodes();
			}
			#endregion
            #endregion
		}
}
