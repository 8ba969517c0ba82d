/*
 * Models a node holding two boolean settings, QuotedIdentifiers and AnsiNulls, and keeps them in
 * step with a backing XML element, JSON text and Biml text. The setters record whether each
 * setting has actually changed, and the XML emit helpers write an attribute only once that
 * happens. The JSON and Biml writers instead decide from the current value. Parsing, copying,
 * merging and duplication all assign through the public setters, so the read-only check, change
 * notifications and the explicit-set flags apply on every one of those paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// Each setting is stored as a backing field, an explicit-set flag that gates XML emission, and
    /// a counter of accepted setter calls.
    /// </summary>
    public class Value : AstNode
    {
        private bool _quotedIdentifiers;
        /// <summary>
        /// Nothing in this class ever resets this flag. Once the value has changed, the attribute
        /// is written on every later emit, even if the value returns to false.
        /// </summary>
        private bool _isQuotedIdentifiersExplicitlySet;
        /// <summary>
        /// The counter goes up on every setter call that passes the read-only check, including
        /// calls that leave the value unchanged.
        /// </summary>
        private int _countSetQuotedIdentifiers;

        [AstXNameBinding("QuotedIdentifiers", PropertyRole.None, SchemaType.None)]
        public bool QuotedIdentifiers 
        {
            get { return _quotedIdentifiers; }
            set
            {
                // A read-only node ignores the assignment silently unless the global override is
                // on. In that case the counter and the flag are left untouched.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                    return;

                _countSetQuotedIdentifiers++;

                // When change events are globally disabled, the field and flag are still updated,
                // but no events are raised.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // The flag is set only on a real change. Assigning false to a new node, whose
                    // field is already false, leaves it unset, so no attribute is emitted.
                    if (_quotedIdentifiers != value)
                    {
                        _isQuotedIdentifiersExplicitlySet = true;
                    }
                    _quotedIdentifiers = value;
                    return;
                }

                if (_quotedIdentifiers != value)
                {
                    // The old value is captured before the overwrite so the change event can
                    // report both the previous and the new value.
                    object oldValue = _quotedIdentifiers;
                    _quotedIdentifiers = value;
                    _isQuotedIdentifiersExplicitlySet = true;
                    VulcanOnPropertyChanged("QuotedIdentifiers", oldValue, _quotedIdentifiers);
                    // The singleton notification target is optional, and it gets its own event
                    // after the general property-changed event.
                    if (PropertyChangeNotificationTarget != null)
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("QuotedIdentifiers"));
                }
            }
        }

        /// <summary>
        /// The AnsiNulls setting follows exactly the same setter pattern and flag rules as
        /// QuotedIdentifiers above.
        /// </summary>
        private bool _ansiNulls;
        private bool _isAnsiNullsExplicitlySet;
        private int _countSetAnsiNulls;

        [AstXNameBinding("AnsiNulls", PropertyRole.None, SchemaType.None)]
        public bool AnsiNulls 
        {
            get { return _ansiNulls; }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                    return;

                _countSetAnsiNulls++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_ansiNulls != value)
                    {
                        _isAnsiNullsExplicitlySet = true;
                    }
                    _ansiNulls = value;
                    return;
                }

                if (_ansiNulls != value)
                {
                    object oldValue = _ansiNulls;
                    _ansiNulls = value;
                    _isAnsiNullsExplicitlySet = true;
                    VulcanOnPropertyChanged("AnsiNulls", oldValue, _ansiNulls);
                    if (PropertyChangeNotificationTarget != null)
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AnsiNulls"));
                }
            }
        }

        public Value(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override object GetPropertyValue(string propertyName)
{
    if (propertyName == "QuotedIdentifiers")
        return QuotedIdentifiers;
    if (propertyName == "AnsiNulls")
        return AnsiNulls;

    return base.GetPropertyValue(propertyName);
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
{
    // Base state is copied first. If the source is not a Value, only the base state is copied and
    // both settings keep their current values.
    base.CopyFrom(frameworkItem, unboundReferences);
    var castAstNode = frameworkItem as Value;
            
    if (castAstNode != null)
    {
        QuotedIdentifiers = castAstNode.QuotedIdentifiers;
        AnsiNulls = castAstNode.AnsiNulls;
    }
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
{
    base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
    var castAstNode = frameworkItem as Value;
            
    if (castAstNode != null)
    {
        // If there is a backing element, any existing attribute for each setting is re-annotated
        // to this node before the value is copied. Without an element, the values are still
        // copied.
        XElement xObject = XmlMapping.GetXObject() as XElement;

        {
            XName attributeName = XName.Get("QuotedIdentifiers");

            if (xObject != null)
            {
                XAttribute attribute = xObject.Attribute(attributeName);

                if (attribute != null)
                {
                    // Removing the IFrameworkItem annotations first leaves this node as the only
                    // framework item tied to the attribute. Other annotations, such as the
                    // property-name string added during parsing, stay in place.
                    attribute.RemoveAnnotations(typeof(IFrameworkItem));
                    attribute.AddAnnotation(this);
                }
            }

            QuotedIdentifiers = castAstNode.QuotedIdentifiers;
        }

        {
            XName attributeName = XName.Get("AnsiNulls");

            if (xObject != null)
            {
                XAttribute attribute = xObject.Attribute(attributeName);

                if (attribute != null)
                {
                    attribute.RemoveAnnotations(typeof(IFrameworkItem));
                    attribute.AddAnnotation(this);
                }
            }

            AnsiNulls = castAstNode.AnsiNulls;
        }
    }
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void EmitXmlForAction(AstEnginePropertyAction action)
{
    base.EmitXmlForAction(action);

    // Both checks run independently, and action names for other properties are left to the base.
    if (action.PropertyName == "QuotedIdentifiers")
    {
        QuotedIdentifiers_EmitSingletonXml();
    }
    if (action.PropertyName == "AnsiNulls")
    {
        AnsiNulls_EmitSingletonXml();
    }
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void EmitXmlForProperty(string propertyName, int index)
{
    base.EmitXmlForProperty(propertyName, index);

    if (propertyName == "QuotedIdentifiers")
        QuotedIdentifiers_EmitSingletonXml();
    if (propertyName == "AnsiNulls")
        AnsiNulls_EmitSingletonXml();
}

/// <summary>
/// Writes "true" or "false" in lower case onto the backing element. When the flag is unset, an
/// existing attribute is neither written nor removed. For example, setting the value to true and
/// then to false leaves the flag on, so "false" is written.
/// </summary>
private void QuotedIdentifiers_EmitSingletonXml()
{
    XElement xObject = XmlMapping.GetXObject() as XElement;

    if (xObject != null)
    {
        XName attributeName = XName.Get("QuotedIdentifiers");

        if (_isQuotedIdentifiersExplicitlySet)
        {
            xObject.SetAttributeValue(attributeName, QuotedIdentifiers.ToString().ToLowerInvariant());
        }
    }
}
private void AnsiNulls_EmitSingletonXml()
{
    XElement xObject = XmlMapping.GetXObject() as XElement;

    if (xObject != null)
    {
        XName attributeName = XName.Get("AnsiNulls");

        if (_isAnsiNullsExplicitlySet)
        {
            xObject.SetAttributeValue(attributeName, AnsiNulls.ToString().ToLowerInvariant());
        }
    }
}
private void InitializeAstNode()
{
}

public override string GetSchemaLocalName()
{
    // The element is named "Value" when the node sits under a PropertyType and is mapped to the
    // ComplexValue property. Every other placement uses the base schema name.
    if (ParentItem is PropertyType && XmlMapping.PropertyName == "ComplexValue")
        return "Value";
    return base.GetSchemaLocalName();
}

public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
{
    return new List<IScopeBoundary> { ScopeBoundary };
}

/// <summary>
/// All four Duplicate overloads end in the last one, which defaults to the current parent and to a
/// fresh mapping.
/// </summary>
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
    // The symbol table is expected to add an entry for this node to the mapping. Without that
    // entry, the dictionary indexer below throws KeyNotFoundException.
    SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
    DuplicateInto(duplicateMapping[this], duplicateMapping);
    return duplicateMapping[this];
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
{
    base.DuplicateInto(targetItem, duplicateMapping);
    // The type check comes after the base copy. A null target or one that is not a Value raises
    // ArgumentException.
    if (targetItem == null || !typeof(Value).IsAssignableFrom(targetItem.GetType()))
    {
        throw new ArgumentException("Provided target node is not of the correct type.");
    }

    Value newItem = (Value)targetItem;

    newItem.QuotedIdentifiers = QuotedIdentifiers;
    newItem.AnsiNulls = AnsiNulls;
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
{
    // Creates an empty node that keeps the same property-name mapping, so GetSchemaLocalName
    // resolves the same element name for the copy.
    return new Value(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName } };
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
{
    base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
    // A false value is omitted unless defaults are requested. For example, with QuotedIdentifiers
    // true, AnsiNulls false, camel case on and no leading comma pending, this appends
    // "quotedIdentifiers": true and then sets includeLeadingComma so a following property gets its
    // comma.
    if (QuotedIdentifiers || includeDefaultValues)
    {
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," :  String.Empty, (camelCaseNames ? "quotedIdentifiers" : "QuotedIdentifiers"), QuotedIdentifiers.ToString().ToLowerInvariant());
        includeLeadingComma = true;
    }

    if (AnsiNulls || includeDefaultValues)
    {
        builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," :  String.Empty, (camelCaseNames ? "ansiNulls" : "AnsiNulls"), AnsiNulls.ToString().ToLowerInvariant());
        includeLeadingComma = true;
    }

}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
{
    // Only single-segment paths are matched here. Any path containing "/", or any unknown name,
    // goes to the AstNode resolver.
    if (input.IndexOf("/", StringComparison.Ordinal) < 0)
    {
        if (input == "QuotedIdentifiers") return typeof(Value).GetProperty("QuotedIdentifiers");
        if (input == "AnsiNulls") return typeof(Value).GetProperty("AnsiNulls");
    }

    return AstNode.GetReflectionInfoFromXmlParsePath(input);
}

[EditorBrowsable(EditorBrowsableState.Advanced)]
public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
{
    // This type lists no parent properties, so callers get an empty sequence.
    return new List<PropertyInfo>
            {
                
            };
}

            public override bool StructureEquals(object value)
            {
                // A null argument or a non-Value object compares unequal.
                var val = value as Value;
                if (val == null)
                    return false;
                return StructureEquals(val);
            }

            private bool StructureEquals(Value value)
            {
                // Only the base structure and the two values are compared. The explicit-set flags
                // and the counters do not affect equality.
                if(!base.StructureEquals(value))
                    return false;

                if(QuotedIdentifiers != value.QuotedIdentifiers)
                    return false;

                if(AnsiNulls != value.AnsiNulls)
                    return false;

                return true;
            }

        /// <summary>
        /// The static name lets the type name be read without an instance, and FriendlyTypeName
        /// returns the same text.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "Value"; } }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
 protected override void ParseAttribute(XAttribute attribute, ParserContext context)
{
    // bool.TryParse accepts "true" or "false" in any letter case. Unparsable text leaves the value
    // unchanged, but the attribute is still annotated with this node and the property name.
    if (attribute.Name == "AnsiNulls")
    {
        bool propval;
        // Assigning through the setter means a parsed "false" on a new node changes nothing and
        // leaves the explicit flag unset.
        if (bool.TryParse(attribute.Value, out propval))
            AnsiNulls = propval;
        attribute.AddAnnotation(this);
        attribute.AddAnnotation("AnsiNulls");
        return;
    }

    if (attribute.Name == "QuotedIdentifiers")
    {
        bool propval;
        if (bool.TryParse(attribute.Value, out propval))
            QuotedIdentifiers = propval;
        attribute.AddAnnotation(this);
        attribute.AddAnnotation("QuotedIdentifiers");
        return;
    }

    base.ParseAttribute(attribute, context);
}

/// <summary>
/// Both defaults are false, which matches the initial field values, so an unset node and a node
/// holding the defaults look the same.
/// </summary>
public static bool QuotedIdentifiersDefaultValue { get { return false; } }
public static bool AnsiNullsDefaultValue { get { return false; } }

public static new object GetDefaultValue(string propertyName)
{
    if (propertyName == "QuotedIdentifiers")
        return QuotedIdentifiersDefaultValue;
    if (propertyName == "AnsiNulls")
        return AnsiNullsDefaultValue;

    return AstNode.GetDefaultValue(propertyName);
}


            /// <summary>
            /// The boxed bool is unboxed directly, so T must be bool or object for these two names,
            /// or the cast throws InvalidCastException.
            /// </summary>
            public new static T GetDefaultValue<T>(string propertyName)
            {
                return (T)GetDefaultValue(propertyName);
            }

/// <summary>
/// Writes the open tag and its attributes, then a default namespace attribute if requested. With no
/// child nodes the tag self-closes. Otherwise the children are indented one level deeper and a
/// matching close tag follows.
/// </summary>
public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
{
    string nodeName = GetSchemaLocalName();
    builder.Append(indentCount, "<{0}", nodeName);
    GetBimlAttributeFragment(builder);

    if (includeDefaultNamespace)
    {
        builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
    }

    if (!HasAnyBimlChildNodes())
    {
        builder.AppendLine(" />");
        return;
    }
    builder.AppendLine(">");
    GetBimlChildFragment(builder, indentCount + 1);
    builder.AppendLine(indentCount, "</{0}>", nodeName);
}

public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
{
    base.GetBimlAttributeFragment(builder);
    // A setting is written only when true, so in Biml text a false value looks the same as an
    // absent one. This differs from XML emission, which uses the explicit-set flag.
    if (QuotedIdentifiers)
    {
        builder.Append(" QuotedIdentifiers=\"{0}\"", QuotedIdentifiers.ToString().ToLowerInvariant());
    }

    if (AnsiNulls)
    {
        builder.Append(" AnsiNulls=\"{0}\"", AnsiNulls.ToString().ToLowerInvariant());
    }

}

    }
}
