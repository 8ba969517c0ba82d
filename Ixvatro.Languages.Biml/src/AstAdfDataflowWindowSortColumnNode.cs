using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Flow.Carbon.Compilation;
using Ixvatro.Flow.Carbon.Languages.Flow11;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Annotations;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Pipeline;
using Ixvatro.Flow.FlowFramework.Exceptions;
using Ixvatro.Flow.FlowFramework.Integration;
using Ixvatro.Flow.FlowFramework.Kernel;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Tools.KeyGeneration;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Fast;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Integration;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

// ReSharper disable InconsistentNaming
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable RedundantAssignment
// ReSharper disable RedundantBaseQualifier
namespace Ixvatro.Languages.Biml.DataFactory
{
	/// <summary>
	/// Model node for one sort column of a window or sort transformation. Name and Direction are
	/// attributes, Expression is the element's own text, and IsNullsFirst is a lowercase boolean
	/// attribute. The _countSet fields count setter calls that got past the read-only guard, and
	/// Validate warns from them. The _isNotFirstSet flags make the first assignment of a
	/// value-typed property always raise change events.
	/// </summary>
	public class AstAdfDataflowWindowSortColumnNode : AstAdfDataflowComponentColumnBaseNode
	{
		bool __isNotFirstSet__direction;
		bool __isNotFirstSet__isNullsFirst;
		bool _isExpressionExplicitlySet;
		bool _isNameExplicitlySet;
		bool _isNullsFirst;
		AdfDataflowWindowSortDirection _direction;
		int _countSetDirection;
		int _countSetExpression;
		int _countSetIsNullsFirst;
		int _countSetName;
		string _expression;
		string _name;

		public AstAdfDataflowWindowSortColumnNode(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}

		[AstXNameBinding("Name", PropertyRole.Attribute, SchemaType.String, false)]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				// On a read-only node the assignment is silently dropped unless the global
				// override is on. It then counts as no set at all.
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && base.IsAstNodeReadOnly) return;
				// The counter goes up even when the value does not change. It records that a value
				// was supplied, not that it differs.
				_countSetName++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
				{
					// The explicit-set flag only turns on when the value really changes. Assigning
					// null to a node whose name is still null leaves it false, so
					// Name_EmitSingletonXml writes nothing.
					if (_name != value)
					{
						_isNameExplicitlySet = true;
					}
					_name = value;
					return;
				}
				if (_name != value)
				{
					string __old_value = this._name;
					_name = value;
					_isNameExplicitlySet = true;
					base.VulcanOnPropertyChanged("Name", __old_value, _name);
					var _ptarget = PropertyChangeNotificationTarget;
					if(_ptarget != null)
					{
						// Renaming also changes the scoped name and label shown for the item, so
						// those listeners are notified as well.
						_ptarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Name"));
						_ptarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScopedName"));
						_ptarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ItemLabel"));
					}
				}
			}
		}

		[AstXNameBinding("__self", PropertyRole.Attribute, SchemaType.Expression, false)]
		public string Expression
		{
			get
			{
				return this._expression;
			}
			set
			{
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && base.IsAstNodeReadOnly) return;
				_countSetExpression++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
				{
					// Same rule as Name: the flag only turns on for a real change, and
					// Expression_EmitSingletonXml relies on it.
					if (_expression != value)
					{
						_isExpressionExplicitlySet = true;
					}
					_expression = value;
					return;
				}
				if (_expression != value)
				{
					string __old_value = this._expression;
					_expression = value;
					_isExpressionExplicitlySet = true;
					base.VulcanOnPropertyChanged("Expression", __old_value, _expression);
					var _ptarget = PropertyChangeNotificationTarget;
					if(_ptarget != null)
					{
						_ptarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Expression"));
					}
				}
			}
		}

		[AstXNameBinding("Direction", PropertyRole.Attribute, SchemaType.String, false)]
		public AdfDataflowWindowSortDirection Direction
		{
			get
			{
				return this._direction;
			}
			set
			{
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && base.IsAstNodeReadOnly) return;
				// Validate reads this counter, so setting Direction to Ascending (its default)
				// still counts as supplying it and silences the warning.
				_countSetDirection++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
				{
					_direction = value;
					return;
				}
				// Early-Exit: Setter logic is unnecessary if the new and old values are equal.
				if (_direction == value &&  __isNotFirstSet__direction ) return;
				// The first assignment always passes the equality check below. A first explicit
				// Ascending therefore still raises change events and gets its XML emitted, even
				// though it equals the field's initial value.
				__isNotFirstSet__direction = true;
				AdfDataflowWindowSortDirection __old_value = this._direction;
				_direction = value;
				base.VulcanOnPropertyChanged("Direction", __old_value, _direction);
				var _ptarget = PropertyChangeNotificationTarget;
				if(_ptarget != null)
				{
					_ptarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Direction"));
				}
			}
		}

		[AstXNameBinding("IsNullsFirst", PropertyRole.Attribute, SchemaType.String, false)]
		public bool IsNullsFirst
		{
			get
			{
				return this._isNullsFirst;
			}
			set
			{
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && base.IsAstNodeReadOnly) return;
				// Counted for Validate in the same way as Direction. Assigning false explicitly
				// counts as supplying it.
				_countSetIsNullsFirst++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
				{
					_isNullsFirst = value;
					return;
				}
				// Early-Exit: Setter logic is unnecessary if the new and old values are equal.
				if (_isNullsFirst == value &&  __isNotFirstSet__isNullsFirst ) return;
				// Like Direction, the first assignment of false always raises change events, even
				// though false is the field's initial value.
				__isNotFirstSet__isNullsFirst = true;
				bool __old_value = this._isNullsFirst;
				_isNullsFirst = value;
				base.VulcanOnPropertyChanged("IsNullsFirst", __old_value, _isNullsFirst);
				var _ptarget = PropertyChangeNotificationTarget;
				if(_ptarget != null)
				{
					_ptarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsNullsFirst"));
				}
			}
		}

		#region IBindable Accessors.

		/// <summary>
		/// GetPropertyValue is an internal property that returns the value of a property.
		/// </summary>
		/// <param name="propertyName">Name of the property tp retrieve the value of.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Names are matched exactly and case-sensitively. Any other name is passed to the base
			// class.
			if(propertyName == "Name") return Name;
			if(propertyName == "Expression") return Expression;
			if(propertyName == "Direction") return Direction;
			if(propertyName == "IsNullsFirst") return IsNullsFirst;
			return base.GetPropertyValue(propertyName);
		}
		#endregion

		/// <summary>
		/// CopyFrom copies property values from an existing object into this object.
		/// </summary>
		/// <param name="frameworkItem">Item to copy to the new object.</param>
		/// <param name="unboundReferences">UnboundReferences.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			base.CopyFrom(frameworkItem, unboundReferences);
			// A source of another type copies only the base members. The four properties here are
			// left unchanged.
			AstAdfDataflowWindowSortColumnNode source = frameworkItem as AstAdfDataflowWindowSortColumnNode;
			if(source == null) return;
			// These go through the setters. The set counters and explicit flags of this node are
			// updated, and assignments are dropped if this node is read-only.
			Name = source.Name;
			Expression = source.Expression;
			Direction = source.Direction;
			IsNullsFirst = source.IsNullsFirst;
		}

		/// <summary>
		/// MergeFrom merges XML from an existing object into the XML under this object.
		/// mergeBoundXobjects is a coordinate that states whether bound and unbound
		/// child properties should be treated as equal when merging XML content.
		/// </summary>
		/// <param name="frameworkItem">Item to merge to the new object.</param>
		/// <param name="unboundReferences">UnboundReferences.</param>
		/// <param name="mergeBoundXObjects">mergeBoundXobjects is a coordinate that states whether bound and unbound
		/// child properties should be treated as equal when merging XML content.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			AstAdfDataflowWindowSortColumnNode source = frameworkItem as AstAdfDataflowWindowSortColumnNode;
			if(source == null) return;
			// Each existing attribute is re-annotated to point at this node before its property is
			// assigned, so later XML emits and lookups resolve to this node rather than to the
			// merge source. Expression is the element text, so it has no attribute to re-annotate.
			var xObject = XmlMapping.GetXObject() as XElement;
			XName xName = XName.Get("Name");
			if(xObject != null)
			{
				var xProperty = xObject.Attribute(xName);
				if(xProperty != null) 
				{
					xProperty.RemoveAnnotations<IFrameworkItem>();
					xProperty.AddAnnotation(this);
				}
			}
			Name = source.Name;
			Expression = source.Expression;
			xName = XName.Get("Direction");
			if(xObject != null)
			{
				var xProperty = xObject.Attribute(xName);
				if(xProperty != null) 
				{
					xProperty.RemoveAnnotations<IFrameworkItem>();
					xProperty.AddAnnotation(this);
				}
			}
			Direction = source.Direction;
			xName = XName.Get("IsNullsFirst");
			if(xObject != null)
			{
				var xProperty = xObject.Attribute(xName);
				if(xProperty != null) 
				{
					xProperty.RemoveAnnotations<IFrameworkItem>();
					xProperty.AddAnnotation(this);
				}
			}
			IsNullsFirst = source.IsNullsFirst;
		}


		#region SaveChanges Members.

		/// <summary>
		/// Xml is updated for changes tracked on a per-property level.
		/// </summary>
		/// <param name="action">AstEnginePropertyAction.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			// Nothing is emitted until the XML mapping is complete. Property changes made before
			// then reach the XML only through a later emit.
			if(!XmlMapping.IsMappingComplete) return;
			base.EmitXmlForAction(action);
			if(action.PropertyName == "Name") Name_EmitSingletonXml();
			if(action.PropertyName == "Expression") Expression_EmitSingletonXml();
			if(action.PropertyName == "Direction") Direction_EmitSingletonXml();
			if(action.PropertyName == "IsNullsFirst") IsNullsFirst_EmitSingletonXml();
		}

		/// <summary>
		/// Xml is updated for a specific property, or if a property is unspecified,
		/// xml for all properties is updated.
		/// </summary>
		/// <param name="propertyName">Property to update Xml for, or
		/// null to update Xml for all properties.</param>
		/// <param name="index">Index of the item to update in a collection property.
		/// Specify -1 to update all items.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if (!XmlMapping.IsMappingComplete) return;
			base.EmitXmlForProperty(propertyName, index);
			if(propertyName == "Name") Name_EmitSingletonXml();
			if(propertyName == "Expression") Expression_EmitSingletonXml();
			if(propertyName == "Direction") Direction_EmitSingletonXml();
			if(propertyName == "IsNullsFirst") IsNullsFirst_EmitSingletonXml();
		}
		#endregion

		#region SaveChanges Helper Methods.

		/// <summary>
		/// The output object model (Xml) element defining the 'Name' property
		/// is updated with the value of the browsable property.
		/// </summary>
		private void Name_EmitSingletonXml()
		{
			var xObject = XmlMapping.GetXObject() as XElement;
			if (xObject != null)
			{
				// A null name removes the attribute instead of writing an empty one.
				if (Name == default(string))
				{
					// Remove the default value.
					XAttribute propertyElement = xObject.Attribute(XName.Get("Name"));
					if (propertyElement != null) propertyElement.Remove();
				}
				else
				{
					XName xName = XName.Get("Name");	
					// Only modify the Xml for the 'Name' property if the property was
					// explicitly set (as tracked by the runpass).
					if(_isNameExplicitlySet) xObject.SetAttributeValue(xName, Name == default(string) ? string.Empty : Name.ToString());
				}
			}
		}
	
		/// <summary>
		/// The output object model (Xml) element defining the 'Expression' property
		/// is updated with the value of the browsable property.
		/// </summary>
		private void Expression_EmitSingletonXml()
		{
			var xObject = XmlMapping.GetXObject() as XElement;
			if (xObject != null)
			{
				if (Expression == default(string))
				{
					// Setting Value to empty replaces every child node of the element, not just
					// its text.
					xObject.Value = string.Empty;
				}
				else
				{
					// Only modify the Xml for the 'Expression' property if the property was
					// explicitly set (as tracked by the runpass).
					if(_isExpressionExplicitlySet) xObject.SetValue(Expression == default(string) ? string.Empty : Expression.ToString());
				}
			}
		}
	
		/// <summary>
		/// The output object model (Xml) element defining the 'Direction' property
		/// is updated with the value of the browsable property.
		/// </summary>
		private void Direction_EmitSingletonXml()
		{
			var xObject = XmlMapping.GetXObject() as XElement;
			if (xObject != null)
			{
				XName xName = XName.Get("Direction");
				// Direction is always written, including the default Ascending, and uses the enum
				// member name.
				xObject.SetAttributeValue(xName, Direction.ToString());
			}
		}
	
		/// <summary>
		/// The output object model (Xml) element defining the 'IsNullsFirst' property
		/// is updated with the value of the browsable property.
		/// </summary>
		private void IsNullsFirst_EmitSingletonXml()
		{
			var xObject = XmlMapping.GetXObject() as XElement;
			if (xObject != null)
			{
				XName xName = XName.Get("IsNullsFirst");
				// Written lowercase, as "true" or "false", to match the XML boolean form that
				// ParseAttribute reads back.
				xObject.SetAttributeValue(xName, IsNullsFirst.ToString().ToLowerInvariant());
			}
		}
		#endregion
		
		private void InitializeAstNode()
		{
			;
		}

		/// <summary>
		/// Validate verifies that this item and its child items are semantically consistent.
		/// </summary>
		/// <param name="validationReporter">ValidationReporter.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			// Only the count matters. A Direction attribute that failed to parse leaves the count
			// at zero, so the warning appears even though the markup had the attribute.
			if(_countSetDirection < 1)
			{
				validationReporter.Report(this, "Direction", Ixvatro.Flow.FlowFramework.Severity.Warning, ValidationCode.RequiredProperty, string.Format("Required property '{0}' was not supplied for '{1}'.", "Direction", ItemLabel), string.Format("Supply a value for '{0}'.", "Direction"));
			}
			if(_countSetIsNullsFirst < 1)
			{
				validationReporter.Report(this, "IsNullsFirst", Ixvatro.Flow.FlowFramework.Severity.Warning, ValidationCode.RequiredProperty, string.Format("Required property '{0}' was not supplied for '{1}'.", "IsNullsFirst", ItemLabel), string.Format("Supply a value for '{0}'.", "IsNullsFirst"));
			}
		}

		public override string GetSchemaLocalName()
		{
			// Under either parent collection the element is written and read as "Column".
			if(XmlMapping.PropertyName == "Columns") return "Column";
			if(XmlMapping.PropertyName == "SortColumns") return "Column";
			return base.GetSchemaLocalName();
		}


		/// <summary>
		/// Get the ScopeBoundary objects defined in this object's scope.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary>{ScopeBoundary};
		}

		/// <summary>
		/// Duplicate clones an existing framework item and returns the duplicated object.
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
			return this.Duplicate(this.ParentItem);
		}

		/// <summary>
		/// Duplicate clones an existing framework item and returns the duplicated object.
		/// </summary>
		/// <param name="duplicateMapping">A dictionary mapping source objects to their duplicates.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}

		/// <summary>
		/// Duplicate clones an existing framework item and returns the duplicated object.
		/// </summary>
		/// <param name="parentItem">The parent node for the newly created frameworkItem.</param>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		/// <summary>
		/// Duplicate clones an existing framework item and returns the duplicated object.
		/// </summary>
		/// <param name="parentItem">The parent node for the newly created frameworkItem.</param>
		/// <param name="duplicateMapping">A dictionary mapping source objects to their duplicates.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// This call must add an entry for this node to duplicateMapping. The indexer on the
			// next line throws KeyNotFoundException if it does not.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		/// <summary>
		/// DuplicateInto clones the values of an existing framework item into an existing framework item.
		/// </summary>
		/// <param name="targetItem">The framework item to be updated with the duplicate values of this node.</param>
		/// <param name="duplicateMapping">A dictionary mapping source objects to their duplicates.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base part is copied before the target type is checked, so a target of the wrong
			// type may already be partly written when the exception is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);
			if(targetItem == null ||  !typeof(AstAdfDataflowWindowSortColumnNode).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException(@"Provided target node is not of the correct type.");
			}
			AstAdfDataflowWindowSortColumnNode itemRef = (AstAdfDataflowWindowSortColumnNode)targetItem;
			itemRef.Name = Name;
			itemRef.Expression = Expression;
			itemRef.Direction = Direction;
			itemRef.IsNullsFirst = IsNullsFirst;
		}

		/// <summary>
		/// DuplicateInto clones the values of an existing framework item into an existing framework item.
		/// </summary>
		/// <param name="parentItem">The parent node for the newly created frameworkItem.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk has no property values and keeps only the XML property and element names, so
			// GetSchemaLocalName gives the same element name for the copy.
			return new AstAdfDataflowWindowSortColumnNode(parentItem){XmlMapping = {PropertyName = XmlMapping.PropertyName, XmlElementName=XmlMapping.XmlElementName}};
		}

		/// <summary>
		/// GetJson returns a JSON formatted representation of the object and is used by the editor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Null strings are left out unless includeNullValues is set. Empty strings are always
			// written.
			if(Name != null ||  includeNullValues ) 
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", Name == null ? "null" : "\"" + Name.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if(Expression != null ||  includeNullValues ) 
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "expression" : "Expression", Expression == null ? "null" : "\"" + Expression.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			// Ascending and false are omitted as defaults unless includeDefaultValues is set,
			// matching DirectionDefaultValue and IsNullsFirstDefaultValue. The Biml output, by
			// contrast, always writes both.
			if(Direction != AdfDataflowWindowSortDirection.Ascending ||  includeDefaultValues ) 
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "direction" : "Direction", "\"" + Direction.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if(IsNullsFirst != false ||  includeDefaultValues ) 
			{
				// Written as the bare JSON literal true or false, not as a quoted string.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isNullsFirst" : "IsNullsFirst", IsNullsFirst.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
		}

		/// <summary>
		/// Retrieves the reflection info associated to the parse path.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(String input)
		{
			// Only single-segment paths are resolved here. Anything containing '/' goes straight
			// to the base class. "__self" stands for the element text, which maps to Expression.
			if(input.IndexOf(@"/",StringComparison.Ordinal) < 0)
			{
				if(input == "Name") return typeof(AstAdfDataflowWindowSortColumnNode).GetProperty("Name");
				if(input == "__self") return typeof(AstAdfDataflowWindowSortColumnNode).GetProperty("Expression");
				if(input == "Direction") return typeof(AstAdfDataflowWindowSortColumnNode).GetProperty("Direction");
				if(input == "IsNullsFirst") return typeof(AstAdfDataflowWindowSortColumnNode).GetProperty("IsNullsFirst");
			}
			return AstAdfDataflowComponentColumnBaseNode.GetReflectionInfoFromXmlParsePath(input);
		}
		
		/// <summary>
		/// Retrieves PropertyInfo objects for potential parent nodes of this type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			return new List<System.Reflection.PropertyInfo>{typeof(AstAdfDataflowSortTransformationNode).GetProperty("Columns"), typeof(AstAdfDataflowWindowTransformationNode).GetProperty("SortColumns")};
		}
		/// <summary>
		/// Compares the base members and then all four properties. Strings are compared by ordinal
		/// value, so names that differ only in case are not equal.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			AstAdfDataflowWindowSortColumnNode itemToCompare = value as AstAdfDataflowWindowSortColumnNode;
			if(itemToCompare == null) return false;
			return StructureEquals(itemToCompare);
		}
		bool StructureEquals(AstAdfDataflowWindowSortColumnNode value)
		{
			if(!base.StructureEquals(value)) return false;
			if(Name != value.Name) return false;
			if(Expression != value.Expression) return false;
			if(Direction != value.Direction) return false;
			if(IsNullsFirst != value.IsNullsFirst) return false;
			return true;
		}
		public static new string FriendlyTypeNameStatic
		{
			get
			{
				return "AdfDataflowWindowSortColumn";
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[System.ComponentModel.Browsable(false)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}
		
		
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			if(attribute.Name == "Direction")
			{
				try
				{
					// The match is case-insensitive, so "descending" is accepted. An unknown name
					// is swallowed and Direction is not assigned, which leaves its set count at
					// zero. Numeric text that Enum.Parse accepts is assigned even if it names no
					// defined member.
					Direction = (AdfDataflowWindowSortDirection)Enum.Parse(typeof(AdfDataflowWindowSortDirection), attribute.Value, true);
				}
				// ReSharper disable EmptyGeneralCatchClause
				catch (Exception)
				{
				}
				// ReSharper restore EmptyGeneralCatchClause
				attribute.AddAnnotation(this);
				// The attribute is annotated even when parsing failed, so it still maps back to
				// this node and property.
				attribute.AddAnnotation("Direction");
				return;
			}
			if(attribute.Name == "IsNullsFirst")
			{
				bool value;
				// bool.TryParse ignores case and surrounding whitespace. Anything else, such as
				// "1" or "yes", is ignored, and the property stays unset.
				if(bool.TryParse(attribute.Value, out value)) IsNullsFirst = value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("IsNullsFirst");
				return;
			}
			if(attribute.Name == "Name")
			{
				Name = attribute.Value;
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Name");
				return;
			}
			base.ParseAttribute(attribute, context);
		}
		protected override void ParseSelf(XElement selfElement, ParserContext context)
		{
			// Only text nodes are joined; CDATA counts because XCData derives from XText. Child
			// elements and comments are dropped. An empty element gives an empty string rather
			// than null, and that still counts as an explicit set.
			Expression = string.Join(string.Empty, selfElement.Nodes().OfType<XText>().Select(i => i.Value).ToArray());
			selfElement.AddAnnotation(this);
			selfElement.AddAnnotation("Expression");
		}
		public static string NameDefaultValue
		{
			get
			{
				return default(string);
			}
		}
		public static string ExpressionDefaultValue
		{
			get
			{
				return default(string);
			}
		}
		public static AdfDataflowWindowSortDirection DirectionDefaultValue
		{
			get
			{
				return AdfDataflowWindowSortDirection.Ascending;
			}
		}
		public static bool IsNullsFirstDefaultValue
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Returns null both for a property whose default is null and for a name this node does not
		/// know and the base does not resolve.
		/// </summary>
		public static new object GetDefaultValue(string propertyName)
		{
			if(propertyName == "Name") return NameDefaultValue;
			if(propertyName == "Expression") return ExpressionDefaultValue;
			if(propertyName == "Direction") return DirectionDefaultValue;
			if(propertyName == "IsNullsFirst") return IsNullsFirstDefaultValue;
			return AstAdfDataflowComponentColumnBaseNode.GetDefaultValue(propertyName);
		}

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// For a value-type T, a null default makes this cast throw. A T that does not match
			// the property's type throws InvalidCastException.
			return (T)GetDefaultValue(propertyName);
		}

		#region Biml Serialization Methods.

		/// <summary>
		/// Appends Biml (BimlScript) for this item.
		/// </summary>
		/// <param name="builder">The StringBuilder to update with
		/// the Biml for this item.</param>
		/// <param name="indentCount">The current indentation level
		/// the produced Biml should be indented. There are a minimum
		/// of four spaces per indentation level.</param>
		/// <param name ="includeDefaultNamespace">Coordinate that specifies whether
		/// the Biml Xml namespace should be included.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, Int32 indentCount, Boolean includeDefaultNamespace)
		{
			// Important! Self-closing elements cannot have associated internal handling.
			String elementName = GetSchemaLocalName();
			builder.Append(indentCount, @"<{0}", elementName);
			GetBimlAttributeFragment(builder);
			if(includeDefaultNamespace) builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
			// An empty-string Expression still counts as content, so the element is written with a
			// start and end tag rather than self-closed.
			if(!HasAnyBimlChildNodes())
			{
				builder.AppendLine(@" />");
			}
			else
			{
				builder.Append(@">");
				// Updates the builder with the Biml of direct-descendent child nodes.
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(@"</{0}>", elementName);
			}
		}

		/// <summary>
		/// Appends Biml (BimlScript) attributes produced by properties for this
		/// item to the input StringBuilder.
		/// </summary>
		/// <param name="builder">The StringBuilder to update with
		/// the Biml attributes for this item.</param>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// A null Name leaves the attribute out entirely. Direction and IsNullsFirst are always
			// written, even at their defaults.
			if(Name != null) builder.Append(@" Name=""{0}""", UnencodedXml.EscapeXmlAttribute(Name == null ? string.Empty : Name.ToString()));
			builder.Append(@" Direction=""{0}""", UnencodedXml.EscapeXmlAttribute(Direction.ToString()));
			builder.Append(@" IsNullsFirst=""{0}""", IsNullsFirst.ToString().ToLowerInvariant());
		}

		/// <summary>
		/// Updates the input builder with the Biml fragment for direct-descendent
		/// child nodes.
		/// </summary>
		/// <param name="builder">The StringBuilder to update with
		/// the Biml for child elements of this item.</param>
		/// <param name="indentCount">The current indentation level
		/// the produced Biml should be indented. There are a minimum
		/// of four spaces per indentation level.</param>
		/// <returns>True if the GetBimlChildFragment in the base generated output.</returns>
		protected override Boolean GetBimlChildFragment(CulturedStringBuilder builder, Int32 indentCount)
		{
			base.GetBimlChildFragment(builder, indentCount);
			bool handled = true;
			// Expression is escaped as XML text, not as an attribute value. Null is written as
			// nothing.
			builder.Append(UnencodedXml.EscapeXmlText(Expression == null ? string.Empty : Expression.ToString()));
			return handled;
		}

		/// <summary>
		/// Indicates whether this item has any relevant child elements.
		/// </summary>
		/// <returns>True if AstXFormatVulcanNode should be updated with the 
		/// Biml for child nodes.</returns>
		protected override Boolean HasAnyBimlChildNodes()
		{
			return Expression != null  ||  base.HasAnyBimlChildNodes();
		}
		#endregion
	}
}
