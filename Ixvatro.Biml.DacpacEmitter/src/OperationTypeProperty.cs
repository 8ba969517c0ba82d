/*
 * An AST node that holds a string Value and an enum Name, fills them from XML attributes, keeps
 * them in step with its mapped XElement, and writes them back out as markup or JSON. Every path
 * that assigns a value goes through the two property setters: parsing, copying, merging and
 * duplication. The setters honour the read-only state, count each accepted assignment and raise
 * change notifications. Validate then reports an error for any property whose count is still zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
	public class OperationTypeProperty : AstNode
	{
		public OperationTypeProperty(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}

		#region Properties
		private string _value;
		/// <summary>
		/// Makes the first accepted assignment notify even when it equals the current field, for
		/// example setting Value to null on a new node whose _value is already null.
		/// </summary>
		private bool __isNotFirstSet__value;
		/// <summary>
		/// Counts accepted assignments, whether or not the value changed and even with change
		/// events disabled; Validate treats a count of zero as "not supplied".
		/// </summary>
		private int _countSetValue;
		[AstXNameBinding("Value", PropertyRole.None, SchemaType.Undefined, false)]
		public	string Value { 
			get { return _value; } 
			set 
			{
				// While the node is read-only and the override flag is off, the write is dropped
				// without a trace: neither the field nor the counter changes.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetValue++;
					// On this path the first-set flag stays false, so a later assignment of the
					// same value with events enabled will still notify.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						_value = value;
					}
					else if ((_value != value) || (!__isNotFirstSet__value))
					{
						__isNotFirstSet__value = true;
						var oldValue = _value;
						_value = value;
						// The old value is captured before the field changes, so listeners receive
						// both the previous and the new value.
						VulcanOnPropertyChanged("Value", oldValue, _value);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
						}
					}
				}
			}
		}
		private OperationTypePropertyName _name;
		private bool __isNotFirstSet__name;
		private int _countSetName;
		[AstXNameBinding("Name", PropertyRole.None, SchemaType.Undefined, false)]
		public	OperationTypePropertyName Name { 
			get { return _name; } 
			set 
			{
				// Same read-only gating and counting as Value.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetName++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						_name = value;
					}
					else if ((_name != value) || (!__isNotFirstSet__name))
					{
						__isNotFirstSet__name = true;
						var oldValue = _name;
						_name = value;
						VulcanOnPropertyChanged("Name", oldValue, _name);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
							// A Name change also raises notifications for ScopedName and
							// ItemLabel, which a Value change does not.
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
						}
					}
				}
			}
		}
		#endregion
		#region feGetPropertyValue

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Only these two names are answered here; every other property name falls through to
			// the base node.
			switch (propertyName)
			{
			case "Value":
				return this.Value;
			case "Name":
				return Name;
			}
			return base.GetPropertyValue(propertyName);
		}

		#endregion

		#region feCopyFrom
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			base.CopyFrom(frameworkItem, unboundReferences);
			// If the source is a different type, only the base state is copied. The assignments
			// use the setters, so read-only gating and the set counters apply.
			var item = frameworkItem as OperationTypeProperty;
			if (item != null)
			{
				this.Value = item.Value;
				this.Name = item.Name;
			}
		}
		#endregion

		#region feMergeFrom
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			var item = frameworkItem as OperationTypeProperty;
			if (item != null)
			{
				// Before each value is taken over, any existing attribute on this node's element
				// has its IFrameworkItem annotations replaced with this node. The attribute then
				// resolves to this node and never to two owners.
				XElement element = XmlMapping.GetXObject() as XElement;
				XName attributeName = XName.Get("Value");
				if (element != null)
				{
					XAttribute attribute = element.Attribute(attributeName);
					if (attribute != null)
					{
						attribute.RemoveAnnotations(typeof(IFrameworkItem));
						attribute.AddAnnotation(this);
					}
				}
				this.Value = item.Value;
				attributeName = XName.Get("Name");
				if (element != null)
				{
					XAttribute attribute = element.Attribute(attributeName);
					if (attribute != null)
					{
						attribute.RemoveAnnotations(typeof(IFrameworkItem));
						attribute.AddAnnotation(this);
					}
				}
				this.Name = item.Name;
			}
		}

		#endregion

		#region feEmitXmlForAction
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			base.EmitXmlForAction(action);

			// The two checks are independent, so at most the one property named by the action is
			// written back to the element.
			if (action.PropertyName == "Value")
			{
				Value_EmitSingletonXml();
			}
			if (action.PropertyName == "Name")
			{
				Name_EmitSingletonXml();
			}

		}
		#endregion

		#region feEmitXmlForProperty
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			base.EmitXmlForProperty(propertyName, index);

			if (propertyName == "Value")
			{
				Value_EmitSingletonXml();
			}
			if (propertyName == "Name")
			{
				Name_EmitSingletonXml();
			}

		}
		#endregion
		private void Value_EmitSingletonXml()
		{
			XElement element = XmlMapping.GetXObject() as XElement;
			if (element != null)
			{
				// A null Value removes the attribute instead of writing an empty string, so the
				// element matches the model.
				if (Value != null)
				{
					element.SetAttributeValue(XName.Get("Value"), Value == null ? string.Empty : this.Value);
				}
				else
				{
					XAttribute attribute = element.Attribute(XName.Get("Value"));
					if (attribute != null)
					{
						attribute.Remove();
					}
				}
			}
		}
		private void Name_EmitSingletonXml()
		{
			XElement element = XmlMapping.GetXObject() as XElement;
			if (element != null)
			{
				// Name is written unconditionally, as the enum member name that ToString returns.
				element.SetAttributeValue(XName.Get("Name"), Name.ToString());
			}
		}

		#region feInit
		private void InitializeAstNode()
		{
		}
		#endregion

		#region feValidate
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);



			// These tests use the set counters rather than null checks, so a Value explicitly set
			// to null counts as supplied. A failed Name parse or a dropped read-only write leaves
			// the count at zero.
			if (_countSetValue < 1)
			{
				validationReporter.Report(this, "Value", Severity.Error, ValidationCode.HasNotBeenSet, "Required property 'Value' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Value'.");
			}

			if (_countSetName < 1)
			{
				validationReporter.Report(this, "Name", Severity.Error, ValidationCode.HasNotBeenSet, "Required property 'Name' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Name'.");
			}

		}
		#endregion
		public override string GetSchemaLocalName()
		{
			// As an item of an OperationType's Properties collection the element is named
			// "Property"; in any other position the base name applies.
			if (ParentItem is OperationType && XmlMapping.PropertyName == "Properties")
				return "Property";
			return base.GetSchemaLocalName();
		}


		public override IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
		{
			// A single boundary, the node's own ScopeBoundary, limits name binding.
			return new List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() { ScopeBoundary };
		}
		#region feDuplicate
		public override IFrameworkItem Duplicate()
		{
			return Duplicate(ParentItem);
		}

		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// After this call duplicateMapping must contain an entry for this node. The indexer
			// below throws KeyNotFoundException if it does not.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			// The type check comes after the base call, so the base state has already been copied
			// into the target when the exception is thrown.
			if (targetItem == null || !typeof(OperationTypeProperty).IsAssignableFrom(targetItem.GetType()))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
			OperationTypeProperty item = (OperationTypeProperty)targetItem;

			item.Value = this.Value;
			item.Name = this.Name;
			
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			OperationTypeProperty item = new OperationTypeProperty(parentItem);
			
			// The husk carries only its parent and the mapped property name, so GetSchemaLocalName
			// resolves the same way. Its values and set counters stay empty until DuplicateInto
			// assigns them.
			item.XmlMapping.PropertyName = XmlMapping.PropertyName;

			return item;
		}

		#endregion
		#region feGetJson
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Value is emitted when it is non-null or when nulls are requested, and a null becomes
			// the literal null. For example, with camelCaseNames on, a leading comma pending and
			// Value "x", this appends ,"value": "x" and then sets includeLeadingComma so the next
			// entry is prefixed with a comma too.
			if ((this.Value != null) || (includeNullValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value", this.Value == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Value.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Name is skipped only when its underlying integer is 0 and default values were not
			// requested.
			if (((((int)Name != 0)) || includeDefaultValues))
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", "\"" + JsonExtensions.JsonEscape(Name.ToString()) + "\"");
				includeLeadingComma = true;
			}
		}

		#endregion
		#region Reflection
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only a bare name without a slash is matched here; any path containing '/' goes to
			// AstNode.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Value")
				{
					return typeof(OperationTypeProperty).GetProperty("Value");
				}
				if (input == "Name")
				{
					return typeof(OperationTypeProperty).GetProperty("Name");
				}
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
		#endregion
		#region feGetPotentialParentProperties
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// The only collection that can hold this node is OperationType.Properties.
			return new List<PropertyInfo>() { typeof(OperationType).GetProperty("Properties") };
		}
		#endregion
		#region feStructureEquals
		public override bool StructureEquals(object value)
		{
			OperationTypeProperty op = value as OperationTypeProperty;
			return op != null && StructureEquals(op);
		}
		private bool StructureEquals(OperationTypeProperty value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}

			// String != compares contents ordinally, not references.
			if (this.Value != value.Value)
			{
				return false;
			}

			if (Name != value.Name)
			{
				return false;
			}

			return true;
		}
		#endregion

		#region FriendlyName
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "OperationTypeProperty";
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}
		#endregion
		#region feParseAttribute
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			if (attribute.Name == "Name")
			{
				try
				{
					// The parse ignores case, and because it uses Enum.Parse, numeric strings are
					// accepted too. Any parse failure is swallowed, so Name keeps its value and
					// its set counter; an unparsable Name alone therefore surfaces as a Validate
					// error.
					OperationTypePropertyName val = (OperationTypePropertyName)Enum.Parse(typeof(OperationTypePropertyName), attribute.Value, true);
					this.Name = val;
				}
				catch (Exception)
				{
				}

				// The attribute is annotated even when parsing failed, tying it to this node and
				// property name, which is the same pairing MergeFrom later re-points.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Name");
				return; // found
			}
			if (attribute.Name == "Value")
			{
				// The attribute text is taken verbatim; an empty attribute sets Value to an empty
				// string, not null.
				this.Value = (attribute.Value);

				attribute.AddAnnotation(this);
				attribute.AddAnnotation("Value");
				return; // found
			}
			base.ParseAttribute(attribute, context); // not found
		}
		#endregion


		#region Default Values

		public static string ValueDefaultValue
		{
			get
			{
				return default(string);
			}
		}
		public static OperationTypePropertyName NameDefaultValue
		{
			get
			{
				// This is the named default value; a freshly constructed node's _name field holds
				// the enum's zero value until it is assigned.
				return OperationTypePropertyName.ElementName;
			}
		}
		public static object GetDefaultValue(string propertyName)
		{
			switch (propertyName)
			{
				case "Value":
					return ValueDefaultValue;
				case "Name":
					return NameDefaultValue;
			}
			// Names other than these two fall through to AstNode's defaults.
			return AstNode.GetDefaultValue(propertyName);
		}
		public static T GetDefaultValue<T>(string propertyName)
		{
			// The cast must match the stored type. For example, GetDefaultValue<string>("Name")
			// throws InvalidCastException because the result is a boxed enum.
			return (T)GetDefaultValue(propertyName);
		}

		#endregion
		#region feGetBimlFragment
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string localName = GetSchemaLocalName();

			//open element
			builder.Append(indentCount, "<{0}", localName);

			// Attributes are written before the optional namespace declaration, inside the opening
			// tag.
			GetBimlAttributeFragment(builder);

			if (includeDefaultNamespace)
				builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");

			// With no child nodes the element self-closes; otherwise children are written one
			// indent level deeper, followed by a matching closing tag.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");

				GetBimlChildFragment(builder, indentCount + 1);

				builder.AppendLine(indentCount, "</{0}>", localName);
			}
		}

		public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);

			// Both attributes are always written here: a null Value becomes Value="" and Name is
			// written as its enum member name, each escaped for an XML attribute.
			builder.Append(@" Value=""{0}""", UnencodedXml.EscapeXmlAttribute(Value == null ? string.Empty : this.Value));
			builder.Append(@" Name=""{0}""", UnencodedXml.EscapeXmlAttribute((Name).ToString()));
		}
		#endregion

	}

}
