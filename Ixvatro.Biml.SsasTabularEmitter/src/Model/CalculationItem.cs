using System;
using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine.StaticGraph;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine.Markup;
using System.ComponentModel;
using System.Text;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Verticals.Concepts;
using System.Reflection;
using Ixvatro.Flow.FlowFramework.Annotation;
using System.Globalization;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Markup;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    public class CalculationItem : NamedItem
    {
        public CalculationItem(IFrameworkItem parentItem) : base(parentItem)
        {
			this.InitializeAstNode();
        }

		private string _expression;
		private bool _isExpressionExplicitlySet;
		private int _countSetExpression;

		/// <summary>Language Binding (System.String)</summary>
		[AstXNameBinding("Expression", PropertyRole.Default, SchemaType.UserDefined, false)]
		public string Expression
		{
			get
			{
				return _expression;
			}
			set
			{
				// A read-only node ignores the write without raising an error or counting it,
				// unless the global override flag is on. The same guard heads every setter in this
				// class.
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				// Every write that passes the read-only check is counted, even one that stores the
				// value already held. The explicitly-set flag, by contrast, is raised only when
				// the value differs.
				_countSetExpression++;
				// With the change-event infrastructure disabled, the value is stored with no
				// notification at all. With it enabled, assigning the same value again does
				// nothing beyond the count.
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_expression != value)
					{
						_isExpressionExplicitlySet = true;
					}
					_expression = value;
				}
				else if (_expression != value)
				{
					// The old value is kept before the field is overwritten, so the change event
					// receives both the previous and the new value.
					var oldValue = _expression;
					_expression = value;
					_isExpressionExplicitlySet = true;
					VulcanOnPropertyChanged("Expression", oldValue, _expression);
					// The notification target is optional; the singleton notice goes out only when
					// one is attached, after the general change event.
					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Expression"));
					}
				}
			}
		}

		private string _formatString;
		private bool _isFormatStringExplicitlySet;
		private int _countSetFormatString;

		/// <summary>Language Binding (System.String)</summary>
		[AstXNameBinding("FormatString", PropertyRole.Default, SchemaType.UserDefined, false)]
		public string FormatString
		{
			get
			{
				return _formatString;
			}
			set
			{
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetFormatString++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_formatString != value)
					{
						_isFormatStringExplicitlySet = true;
					}
					_formatString = value;
				}
				else if (_formatString != value)
				{
					var oldValue = _formatString;
					_formatString = value;
					_isFormatStringExplicitlySet = true;
					VulcanOnPropertyChanged("FormatString", oldValue, _formatString);
					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FormatString"));
					}
				}
			}
		}

		private string _description;
		private bool _isDescriptionExplicitlySet;
		private int _countSetDescription;

		/// <summary>Language Binding (System.String)</summary>
		[AstXNameBinding("Description", PropertyRole.Default, SchemaType.UserDefined, false)]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetDescription++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_description != value)
					{
						_isDescriptionExplicitlySet = true;
					}
					_description = value;
				}
				else if (_description != value)
				{
					var oldValue = _description;
					_description = value;
					_isDescriptionExplicitlySet = true;
					VulcanOnPropertyChanged("Description", oldValue, _description);
					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
					}
				}
			}
		}

		private int _ordinal;
		private bool _isOrdinalExplicitlySet;
		private int _countSetOrdinal;

		/// <summary>Language Binding (System.Int32)</summary>
		[AstXNameBinding("Ordinal", PropertyRole.Default, SchemaType.UserDefined, false)]
		public int Ordinal
		{
			get
			{
				return _ordinal;
			}
			set
			{
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
				{
					return;
				}
				_countSetOrdinal++;
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if (_ordinal != value)
					{
						_isOrdinalExplicitlySet = true;
					}
					_ordinal = value;
				}
				else if (_ordinal != value)
				{
					var oldValue = _ordinal;
					_ordinal = value;
					_isOrdinalExplicitlySet = true;
					VulcanOnPropertyChanged("Ordinal", oldValue, _ordinal);
					if (PropertyChangeNotificationTarget != null)
					{
						PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Ordinal"));
					}
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "Expression")
			{
				return this.Expression;
			}
			if (propertyName == "FormatString")
			{
				return this.FormatString;
			}
			if (propertyName == "Description")
			{
				return this.Description;
			}
			if (propertyName == "Ordinal")
			{
				return this.Ordinal;
			}
			return base.GetPropertyValue(propertyName);
		}

		/// <summary>
	/// This method will copy all properties, inlines, and children from the provided item into the current item making them logically identical.  Non-overriden items on the parent's scope will be copied as is.
	/// </summary>
	/// <param name="frameworkItem">The item to copy the properties, inlines, and children from.</param>
	/// <param name="unboundReferences">References that cannot be bound in the scope of the assignment that should be evaluated at order runtime in the context of the item where they are used.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Copying is not supported for this item; callers must use Duplicate or DuplicateInto.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
	/// This method will overwrite only the properties, inlines, and children provided.
	/// </summary>
	/// <param name="frameworkItem">The item to copy the properties, inlines, and children from.</param>
	/// <param name="unboundReferences">References that cannot be bound in the scope of the assignment that should be evaluated at order runtime in the context of the item where they are used.</param>
	/// <param name="mergeBoundXObjects">By default bound XObjects will not be copied with the merge operation due to code emission constraints.  This behavior can be overriden through the use of this flag.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			// Merging is not supported either; any call ends in NotImplementedException.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		/// <summary>
		/// Default values for properties
		/// </summary>
		private void InitializeAstNode()
		{
			// Ordinal starts at -1, the same value OrdinalDefaultValue returns. GetJson and
			// GetBimlAttributeFragment treat -1 as "not set" and leave it out, so these three
			// places must change together.
			_ordinal = -1;
		}

		/// <summary>
	/// Returns the schema element name associated with this framework item.  This is needed to handle race conditions in the markup schema.
	/// </summary>
	/// <returns>System.String</returns>
		public override string GetSchemaLocalName()
		{
			// The element is named CalculationItem only when this item sits in a CalculationItems
			// collection; under any other property the base class picks the name.
			if (XmlMapping.PropertyName == "CalculationItems")
			{
				return "CalculationItem";
			}
			return base.GetSchemaLocalName();
		}

		/// <summary>
	/// This is an obsolete API.  Returns all of the localized scope boundaries held by this item.
	/// </summary>
	/// <returns>System.Collections.Generic.IEnumerable`1[Ixvatro.Flow.FlowFramework.Model.IScopeBoundary]</returns>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> { ScopeBoundary };
		}

		/// <summary>
	/// This method creates an independent copy of the framework item along with its inlines and children.  It can be used to copy isolated units of work between different framework trees.  The result will be assigned to the provided parent item or be assigned a null parent item if the provided parent framework item is null or disassociated from the framework.
	/// </summary>
	/// <returns>Ixvatro.Flow.FlowFramework.Model.IFrameworkItem</returns>
		public override IFrameworkItem Duplicate()
		{
			return this.Duplicate(this.ParentItem);
		}

		/// <summary>
	/// This method creates an independent copy of the framework item along with its inlines and children.  It can be used to copy isolated units of work between different framework trees.  The result will be assigned to the provided parent item or be assigned a null parent item if the provided parent framework item is null or disassociated from the framework.
	/// </summary>
	/// <param name="duplicateMapping">Maintains a list of symbols for objects that are in the tree already modified by prior duplication requests.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		/// <summary>
	/// This method creates an independent copy of the framework item along with its inlines and children.  It can be used to copy isolated units of work between different framework trees.  The result will be assigned to the provided parent item or be assigned a null parent item if the provided parent framework item is null or disassociated from the framework.
	/// </summary>
	/// <param name="parentItem">The parent item that will be used for the duplicated node, should be within the same framework scope boundary</param>
	/// <returns>Ixvatro.Flow.FlowFramework.Model.IFrameworkItem</returns>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		/// <summary>
	/// This method creates an independent copy of the framework item along with its inlines and children.  It can be used to copy isolated units of work between different framework trees.  The result will be assigned to the provided parent item or be assigned a null parent item if the provided parent framework item is null or disassociated from the framework.
	/// </summary>
	/// <param name="parentItem">The parent item that will be used for the duplicated node, should be within the same framework scope boundary</param>
	/// <param name="duplicateMapping">Maintains a list of symbols for objects that are in the tree already modified by prior duplication requests.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			// Reads back the copy through duplicateMapping[this], so the symbol table call above
			// must have put an entry for this item in the map; without one the indexer throws
			// KeyNotFoundException.
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}

		/// <summary>
	/// This version of duplicate will create a new instance of the provided framework item on the target item provided.  This method is a blend of the Duplicate method and CopyFrom method.  It is intended to only be called from these contexts and therefore takes the most advantage of the symbol table technology we have in place to solve issues with genealogy in the language.  This method is actually a bit dangerous to call as the assumption is that the stand alone Property is entirely duplicated - without it's value being bound on it's parent or owned by any genealogical structures.  An improper use of this method can immediately corrupt the instance passed to it.  Consequently this method should certainly never be used independently of the Property duplicate entry point.
	/// </summary>
	/// <param name="targetItem">This Language Item instance will be overwritten with an independent copy of the instance passed to this method.</param>
	/// <param name="duplicateMapping">Maintains a list of symbols for objects that are in the tree already modified by prior duplication requests.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base part is copied first, and only then is the target's type checked, so a
			// target of the wrong type may already hold the base values when the ArgumentException
			// is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || !(typeof(CalculationItem).IsAssignableFrom(targetItem.GetType())))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			CalculationItem typedTargetItem = (CalculationItem)targetItem;
			// The copy goes through the public setters, so a read-only target silently keeps its
			// old values unless OverrideReadOnlyFrameworkItems is on, and each copied value counts
			// as a set and raises change events on the target.
			typedTargetItem.Expression = this.Expression;
			typedTargetItem.FormatString = this.FormatString;
			typedTargetItem.Description = this.Description;
			typedTargetItem.Ordinal = this.Ordinal;
		}

		/// <summary>
	/// This method will duplicate the framework item with only a few essential parts being copied including the current position and name of the item.  No children or inlines will be copied in the process of this duplication.
	/// </summary>
	/// <param name="parentItem">The parent item of the husk to be created</param>
	/// <returns>Ixvatro.Flow.FlowFramework.Model.IFrameworkItem</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk keeps only the parent and the XML mapping names. Expression, FormatString,
			// Description and Ordinal go back to their defaults, with Ordinal at -1.
			return new CalculationItem(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
		}

		/// <summary>
	/// This method is used for creating a the JSON representation of our AST.
	/// </summary>
	/// <param name="builder">The JSON string currently being constructed.</param>
	/// <param name="overrideProperties">List used for overriding properties.</param>
	/// <param name="includeLeadingComma">Flag to optionally include a comma at the start of generating this components JSON.</param>
	/// <param name="includeGuid">Flag to optionally include the various GUID parameters in the JSON.</param>
	/// <param name="includeScopedName">Flag to optionally include the scoped name parameters in the JSON.</param>
	/// <param name="camelCaseNames">Flag to optionally include the property name in camel case format.</param>
	/// <param name="includeObjectType">Flag to optionally include the object type.</param>
	/// <param name="includeDefaultValues">Flag to optionally include properties which have the default value.</param>
	/// <param name="includeNullValues">Flag to optionally include properties which are null.</param>
	/// <param name="includeEmptyCollections">Flag to optionally include collections which are empty.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// The base writes its own members first and updates includeLeadingComma by ref, so the
			// first property here knows whether it needs a leading comma.
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// A null string is left out unless includeNullValues is set, in which case it is
			// written as the JSON literal null rather than as an empty string.
			if (this.Expression != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "expression" : "Expression", this.Expression == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Expression.ToString()) + "\"");
				// From here on every further member needs a separating comma; the flag is passed
				// back to the caller through the ref parameter.
				includeLeadingComma = true;
			}
			if (this.FormatString != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "formatString" : "FormatString", this.FormatString == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.FormatString.ToString()) + "\"");
				includeLeadingComma = true;
			}
			if (this.Description != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "description" : "Description", this.Description == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Description.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// Ordinal is never null, so includeDefaultValues decides it instead: -1 is written
			// only on request. For example, Ordinal 3 gives ,"ordinal": 3 when camel-case names
			// are requested.
			if (this.Ordinal != -1 || includeDefaultValues)
			{
				// The invariant culture keeps the number free of culture-specific formatting, so
				// the output does not depend on the machine's locale.
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "ordinal" : "Ordinal", this.Ordinal.ToString(CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
		}

		/// <summary>
	/// This method returns information about a property/object within our object model given its schema CLR name.
	/// </summary>
	/// <param name="input">Input string path to be parsed to return matching reflection information</param>
	/// <returns>System.Reflection.ICustomAttributeProvider</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// A path containing "/" is never matched here and always goes straight to the
			// NamedItem lookup; only a bare property name is resolved against this type.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Expression")
				{
					return typeof(CalculationItem).GetProperty("Expression");
				}
				if (input == "FormatString")
				{
					return typeof(CalculationItem).GetProperty("FormatString");
				}
				if (input == "Description")
				{
					return typeof(CalculationItem).GetProperty("Description");
				}
				if (input == "Ordinal")
				{
					return typeof(CalculationItem).GetProperty("Ordinal");
				}
			}
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
	/// This method will return the properties that are valid members of this type of framework item.  It is not sensitive to the current state of the item instance due to its use of static Type information.
	/// </summary>
	/// <returns>System.Collections.Generic.IEnumerable`1[System.Reflection.PropertyInfo]</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			List<PropertyInfo> result = new List<PropertyInfo>();
			// Only the CalculationItems property of CalculationGroup is listed as a place that can
			// hold this item.
			result.Add(typeof(CalculationGroup).GetProperty("CalculationItems"));
			return result;
		}

		/// <summary>
		/// Structurally compares two instances of this item for equality.
		/// </summary>
		/// <param name="value">Object to be structurally compared for equality.</param>
		/// <returns>System.Boolean</returns>
		public override bool StructureEquals(object value)
		{
			CalculationItem typedValue = value as CalculationItem;
			// Anything that is not a CalculationItem, including null, compares unequal.
			return typedValue != null && StructureEquals(typedValue);
		}

		/// <summary>
		/// Structurally compares two instances of this item for equality.
		/// </summary>
		/// <param name="value">CalculationItem to be structurally compared for equality.</param>
		/// <returns>System.Boolean</returns>
		private bool StructureEquals(CalculationItem value)
		{
			// The base members are compared first. The string comparisons below are ordinal and
			// case-sensitive, and two null values count as equal.
			if (!base.StructureEquals(value))
			{
				return false;
			}
			if (this.Expression != value.Expression)
			{
				return false;
			}
			if (this.FormatString != value.FormatString)
			{
				return false;
			}
			if (this.Description != value.Description)
			{
				return false;
			}
			if (this.Ordinal != value.Ordinal)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the string representation of this Type.
		/// </summary>
		public new static string FriendlyTypeNameStatic
		{
			get
			{
				return "CalculationItem";
			}
		}

		/// <summary>
		/// Gets the string representation of this Type.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get
			{
				return FriendlyTypeNameStatic;
			}
		}

		/// <summary>
		/// Gets the default value of the Expression  property.
		/// </summary>
		/// <returns>System.String The default value of the property.</returns>
		public static string ExpressionDefaultValue
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the default value of the FormatString  property.
		/// </summary>
		/// <returns>System.String The default value of the property.</returns>
		public static string FormatStringDefaultValue
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the default value of the Description  property.
		/// </summary>
		/// <returns>System.String The default value of the property.</returns>
		public static string DescriptionDefaultValue
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the default value of the Ordinal  property.
		/// </summary>
		/// <returns>System.Int32 The default value of the property.</returns>
		public static int OrdinalDefaultValue
		{
			get
			{
				return -1;
			}
		}

		/// <summary>
		/// Gets the default value of the provided property.
		/// </summary>
		/// <returns>System.Object</returns>
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Expression")
			{
				return ExpressionDefaultValue;
			}
			if (propertyName == "FormatString")
			{
				return FormatStringDefaultValue;
			}
			if (propertyName == "Description")
			{
				return DescriptionDefaultValue;
			}
			if (propertyName == "Ordinal")
			{
				return OrdinalDefaultValue;
			}
			return NamedItem.GetDefaultValue(propertyName);
		}

		/// <summary>
		/// Gets the default value of the provided property.
		/// </summary>
		/// <returns>T</returns>
		public static T GetDefaultValue<T>(string propertyName)
		{
			// The cast fails for a name whose default cannot be converted to T; for a null
			// default, T must be a reference or nullable type.
			return (T)GetDefaultValue(propertyName);
		}

		/// <summary>
		/// Creates the BIML representation of an item.
		/// </summary>
		/// <param name="builder">The string being used to build the BIML representation of this item.</param>
		/// <param name="indentCount">Indent count within the BIML</param>
		/// <param name="includeDefaultNamespace">Flag pointing to whether or not to include the port used for Schema Validation</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var elementName = GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", elementName);

			// Attributes must be written before the tag is closed, either as self-closing or with
			// ">", below.
			GetBimlAttributeFragment(builder);
			//Determine if this is the root item, if so include the namespace pointer.
			if (includeDefaultNamespace)
			{
				// The namespace is added only when the caller asks for it, as a root element would
				// need.
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			// With no child nodes the element closes itself, so no empty closing tag is written.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.AppendLine(">");
				// Children are written one indent level deeper than this element, and the closing
				// tag goes back to this element's own indent.
				GetBimlChildFragment(builder, indentCount + 1);
				builder.AppendLine(indentCount, "</{0}>", elementName);
			}
		}

		/// <summary>
		/// Writes the Biml XML attributes for this item.
		/// </summary>
		/// <param name="builder">The string being used to build the Biml representation of this item.</param>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// Null strings are left out of the markup entirely, so a missing attribute and a null
			// value mean the same thing.
			if (this.Expression != null)
			{
				builder.Append(" Expression=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Expression == null ? string.Empty :  this.Expression.ToString()));
			}
			if (this.FormatString != null)
			{
				builder.Append(" FormatString=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.FormatString == null ? string.Empty :  this.FormatString.ToString()));
			}
			if (this.Description != null)
			{
				builder.Append(" Description=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Description == null ? string.Empty :  this.Description.ToString()));
			}
			// The default of -1 is left out, in line with the "not set" meaning given to -1 in
			// InitializeAstNode.
			if (this.Ordinal != -1)
			{
				builder.Append(" Ordinal=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Ordinal.ToString(CultureInfo.InvariantCulture)));
			}
		}
	}
}
