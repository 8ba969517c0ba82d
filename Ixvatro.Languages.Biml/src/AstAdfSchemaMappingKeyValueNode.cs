/*
 * Holds two required string properties, SourceValue and SinkValue, on an AST node whose only
 * listed parent property is TabularTranslator on AstAdfCopyActivityNode. Values arrive from XML
 * attributes through ParseAttribute, or from another node through CopyFrom, MergeFrom and
 * DuplicateInto, and every path assigns through the property setters. The setters count each
 * accepted assignment, and Validate uses those counts to decide whether each required property was
 * supplied. On the way out, the EmitXml methods keep the bound XElement's attributes in step with
 * the values, GetBimlFragment writes markup text and GetJson writes JSON. Each override calls its
 * base first and then handles only these two properties.
 */
#pragma warning disable CS0108 // 'member' hides inherited member 'member'. Use the new keyword if hiding was intended.
#pragma warning disable CS0162 // Unreachable code detected.
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS0414 // field is assigned but its value is never used
using System;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Validation;
namespace Ixvatro.Languages.Biml.DataFactory
{
    
    
    public class AstAdfSchemaMappingKeyValueNode : AstAdfTabularTranslatorBaseNode
    {
        
        private string _sourceValue;
        
        /// <summary>
        /// True once the setter has taken the notifying path, so the first such assignment raises
        /// change events even when the value is unchanged (for example null to null).
        /// </summary>
        private bool __isNotFirstSet__sourceValue;
        
        /// <summary>
        /// Counts every assignment the setter accepts, including ones that repeat the current value
        /// or assign null. Validate treats zero as "never supplied". It is not reset, and it is not
        /// raised when a read-only node ignores the set.
        /// </summary>
        private int _countSetSourceValue = 0;
        
        private string _sinkValue;
        
        private bool __isNotFirstSet__sinkValue;
        
        private int _countSetSinkValue = 0;

        public AstAdfSchemaMappingKeyValueNode(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("SourceValue", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.String, false)]
        public string SourceValue
        {
            get
            {
                return _sourceValue;
            }
            set
            {
                // A read-only node silently drops the assignment unless the global override flag
                // is set, so neither the value nor the set count changes.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (IsAstNodeReadOnly != true)))
                {
                    // Counted before the notification checks, so sets made while change events are
                    // disabled still count as supplied for Validate.
                    _countSetSourceValue += 1;
                    // In this mode the value is stored with no events and the first-set flag stays
                    // false, so the next set made with events enabled will notify even if the
                    // value matches.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _sourceValue = value;
                        return;
                    }
                    // String inequality compares contents, so assigning an equal string after the
                    // first set raises nothing.
                    if (((_sourceValue != value) 
                                || (__isNotFirstSet__sourceValue != true)))
                    {
                        __isNotFirstSet__sourceValue = true;
                        string oldValue = _sourceValue;
                        _sourceValue = value;
                        // The old value is captured before the field is overwritten, so listeners
                        // receive both values.
                        VulcanOnPropertyChanged("SourceValue", oldValue, _sourceValue);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SourceValue"));
                        }
                    }
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("SinkValue", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Value, Ixvatro.Flow.FlowFramework.Markup.SchemaType.String, false)]
        public string SinkValue
        {
            get
            {
                return _sinkValue;
            }
            set
            {
                // Same rules as the SourceValue setter: read-only nodes ignore the set unless
                // overridden, the count rises on every accepted set, and events fire only on
                // change or on the first notifying set.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (IsAstNodeReadOnly != true)))
                {
                    _countSetSinkValue += 1;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _sinkValue = value;
                        return;
                    }
                    if (((_sinkValue != value) 
                                || (__isNotFirstSet__sinkValue != true)))
                    {
                        __isNotFirstSet__sinkValue = true;
                        string oldValue = _sinkValue;
                        _sinkValue = value;
                        VulcanOnPropertyChanged("SinkValue", oldValue, _sinkValue);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SinkValue"));
                        }
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Object GetPropertyValue(string propertyName)
        {
            // Property names are matched with exact, case-sensitive string equality. Any other
            // name is resolved by the base class.
            if ((propertyName == "SourceValue"))
            {
                return SourceValue;
            }
            if ((propertyName == "SinkValue"))
            {
                return SinkValue;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary> Copies the properties of the specified framework item into this node </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Base properties are copied first. The two values are copied only when the source is
            // this same type (or derived from it). Otherwise only the base copy happens.
            base.CopyFrom(frameworkItem, unboundReferences);
            AstAdfSchemaMappingKeyValueNode sourceNode = (frameworkItem as AstAdfSchemaMappingKeyValueNode);
            if ((sourceNode != null))
            {
                // Assigning through the setters raises the set counts and change events on this
                // node, so a copied node passes Validate if the source's values were copied.
                this.SourceValue = sourceNode.SourceValue;
                this.SinkValue = sourceNode.SinkValue;
            }
        }
        
        /// <summary> Merges the properties of the specified framework item into this node </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            AstAdfSchemaMappingKeyValueNode sourceNode = (frameworkItem as AstAdfSchemaMappingKeyValueNode);
            if ((sourceNode != null))
            {
                // The attribute lookups use this node's own mapped element, not the source's. When
                // it is null, the values are still merged but no attribute is re-annotated.
                XElement xMapping = (XmlMapping.GetXObject() as XElement);
                XName xName;
                xName = System.Xml.Linq.XName.Get("SourceValue");
                if ((xMapping != null))
                {
                    XAttribute xAttribute = xMapping.Attribute(xName);
                    if ((xAttribute != null))
                    {
                        // Removes any framework-item annotations on the existing attribute and
                        // then attaches this node, so the attribute points back to the merge
                        // target. Any string annotation added by ParseAttribute stays.
                        xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xAttribute.AddAnnotation(this);
                    }
                }
                this.SourceValue = sourceNode.SourceValue;
                xName = System.Xml.Linq.XName.Get("SinkValue");
                if ((xMapping != null))
                {
                    XAttribute xAttribute = xMapping.Attribute(xName);
                    if ((xAttribute != null))
                    {
                        xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xAttribute.AddAnnotation(this);
                    }
                }
                this.SinkValue = sourceNode.SinkValue;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Nothing is written, including the base properties, until the XML mapping is
            // complete.
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);
                // Only the attribute for the property named by the action is rewritten. A name
                // matching neither property leaves both attributes untouched.
                if ((action.PropertyName == "SourceValue"))
                {
                    SourceValue_EmitSingletonXml();
                }
                if ((action.PropertyName == "SinkValue"))
                {
                    SinkValue_EmitSingletonXml();
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            if (XmlMapping.IsMappingComplete)
            {
                // The index argument only reaches the base. Both properties here are single
                // values, so their attribute is rewritten as a whole.
                base.EmitXmlForProperty(propertyName, index);
                if ((propertyName == "SourceValue"))
                {
                    SourceValue_EmitSingletonXml();
                }
                if ((propertyName == "SinkValue"))
                {
                    SinkValue_EmitSingletonXml();
                }
            }
        }
        
        private void SourceValue_EmitSingletonXml()
        {
            XElement xMapping = (XmlMapping.GetXObject() as XElement);
            if ((xMapping != null))
            {
                // A null value removes the attribute rather than writing an empty one, so the
                // element records "not set" differently from an empty string.
                if ((SourceValue == null))
                {
                    XAttribute xAttribute = xMapping.Attribute(System.Xml.Linq.XName.Get("SourceValue"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                }
                else
                {
                    XName xName;
                    xName = System.Xml.Linq.XName.Get("SourceValue");
                    // SetAttributeValue adds the attribute if absent or replaces its value in
                    // place.
                    xMapping.SetAttributeValue(xName, (SourceValue == null ? String.Empty : SourceValue.ToString()));
                }
            }
        }
        
        private void SinkValue_EmitSingletonXml()
        {
            XElement xMapping = (XmlMapping.GetXObject() as XElement);
            if ((xMapping != null))
            {
                // Mirrors SourceValue: null removes the SinkValue attribute and any other value
                // sets or replaces it.
                if ((SinkValue == null))
                {
                    XAttribute xAttribute = xMapping.Attribute(System.Xml.Linq.XName.Get("SinkValue"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                }
                else
                {
                    XName xName;
                    xName = System.Xml.Linq.XName.Get("SinkValue");
                    xMapping.SetAttributeValue(xName, (SinkValue == null ? String.Empty : SinkValue.ToString()));
                }
            }
        }

        private void InitializeAstNode()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // The check uses the set count, not the value, so an explicit null or empty string
            // counts as supplied. For example, a parsed SourceValue="" gives a count of 1 and no
            // error.
            if ((_countSetSourceValue < 1))
            {
                validationReporter.Report(this, "SourceValue", Severity.Error, ValidationCode.MissingRequiredProperty, String.Concat("Required property 'SourceValue' was not supplied for '", this.ItemLabel, "'."), "Supply a value for 'SourceValue'.");
            }
            if ((_countSetSinkValue < 1))
            {
                validationReporter.Report(this, "SinkValue", Severity.Error, ValidationCode.MissingRequiredProperty, String.Concat("Required property 'SinkValue' was not supplied for '", this.ItemLabel, "'."), "Supply a value for 'SinkValue'.");
            }
        }
        
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a fresh one-element list holding only this node's own scope boundary.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() {this.ScopeBoundary};
        }
        
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // The Duplicate overloads converge on Duplicate(parentItem, duplicateMapping). Missing
            // arguments default to the current parent and a new empty mapping.
            return this.Duplicate(this.ParentItem);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The indexer lookups below rely on this call having put an entry for this node into
            // duplicateMapping. Otherwise the Dictionary indexer throws KeyNotFoundException.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Recursively DuplicateInto the AstAdfSchemaMappingKeyValueNode and subchildren:
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem,
                        System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the type check, so base state may already be written to a
            // wrong-typed target when the exception is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);
            // IsAssignableFrom accepts targets of this type or any derived type. A null target
            // raises the same ArgumentException.
            if (((targetItem == null) 
                        || (typeof(AstAdfSchemaMappingKeyValueNode).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            AstAdfSchemaMappingKeyValueNode targetNode = ((AstAdfSchemaMappingKeyValueNode)(targetItem));
            // Values are copied through the target's setters, so the target's set counts and
            // change events behave as for an ordinary assignment.
            targetNode.SourceValue = this.SourceValue;
            targetNode.SinkValue = this.SinkValue;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty node under the given parent that carries over only the XML mapping's
            // property and element names. Neither value is copied, so the husk fails Validate
            // until both are set.
            return new AstAdfSchemaMappingKeyValueNode(parentItem) {XmlMapping = {
                        PropertyName = XmlMapping.PropertyName, 
                        XmlElementName = XmlMapping.XmlElementName
                    }};
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, 
                    bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, 
                    bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its properties first and may set includeLeadingComma. That ref flag
            // is then threaded through both properties here so commas appear only between entries.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, 
                        includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Null values are omitted unless includeNullValues is set. For example, with no comma
            // pending, SourceValue "A", SinkValue null and includeNullValues false, only
            // "SourceValue": "A" is appended and the flag becomes true.
            if (((SourceValue != null) 
                        || includeNullValues))
            {
                // A null value is written as the bare token null. Any other value is JSON-escaped
                // and quoted, and camelCaseNames switches only the key's first letter.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : String.Empty), (camelCaseNames ? "sourceValue" : "SourceValue"), 
                            ((SourceValue == null) ? "null" : String.Concat("\"", SourceValue.ToString().JsonEscape(), "\"")));
                includeLeadingComma = true;
            }
            if (((SinkValue != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : String.Empty), (camelCaseNames ? "sinkValue" : "SinkValue"), 
                            ((SinkValue == null) ? "null" : String.Concat("\"", SinkValue.ToString().JsonEscape(), "\"")));
                includeLeadingComma = true;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only paths without a slash can name a property of this node directly. Deeper paths,
            // and names that match neither property, go to the base type's static lookup.
            if ((input.IndexOf("/", StringComparison.Ordinal) < 0))
            {
                if ((input == "SourceValue"))
                {
                    // Returns the PropertyInfo, which exposes the AstXNameBinding attribute
                    // declared on the property.
                    return typeof(AstAdfSchemaMappingKeyValueNode).GetProperty("SourceValue");
                }
                if ((input == "SinkValue"))
                {
                    return typeof(AstAdfSchemaMappingKeyValueNode).GetProperty("SinkValue");
                }
            }
            return AstAdfTabularTranslatorBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Gives the one parent property under which this node can appear, as a new list.
            return new List<PropertyInfo>() {typeof(AstAdfCopyActivityNode).GetProperty("TabularTranslator")};
        }
        
        public override bool StructureEquals(object value)
        {
            // Any object that is not this type (or derived), including null, compares as
            // structurally unequal.
            AstAdfSchemaMappingKeyValueNode otherNode = (value as AstAdfSchemaMappingKeyValueNode);
            if ((otherNode != null))
            {
                return this.StructureEquals(otherNode);
            }
            else
            {
                return false;
            }
        }
        
        private bool StructureEquals(AstAdfSchemaMappingKeyValueNode value)
        {
            // Base structure is compared first, and the first difference ends the comparison.
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // Values are compared with string equality, so two nulls match but null and empty
            // string do not.
            if ((this.SourceValue != value.SourceValue))
            {
                return false;
            }
            if ((this.SinkValue != value.SinkValue))
            {
                return false;
            }
            return true;
        }
        
        public static string FriendlyTypeNameStatic
        {
            get
            {
                // A fixed name not derived from the class name. The instance FriendlyTypeName
                // returns the same text.
                return "AdfSchemaMappingKeyValue";
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // The attribute value is assigned through the setter, so the set count rises and
            // Validate sees the property as supplied.
            if ((attribute.Name == "SinkValue"))
            {
                SinkValue = attribute.Value;
                // Two annotations tie the XML attribute to its owning node and to the property it
                // filled. MergeFrom later swaps out only the node annotation.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("SinkValue");
                // Returning here keeps the base parser from also handling an attribute this node
                // has consumed. Unmatched names fall through to the base.
                return;
            }
            if ((attribute.Name == "SourceValue"))
            {
                SourceValue = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("SourceValue");
                return;
            }
            base.ParseAttribute(attribute, context);
        }
        
        public static string SourceValueDefaultValue
        {
            get
            {
                // Both defaults are null, which matches the fields' initial value before any set.
                return null;
            }
        }
        
        public static string SinkValueDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        public new static Object GetDefaultValue(string propertyName)
        {
            // Exact-name dispatch like GetPropertyValue, with unknown names resolved by the base
            // type's static defaults.
            if ((propertyName == "SourceValue"))
            {
                return SourceValueDefaultValue;
            }
            if ((propertyName == "SinkValue"))
            {
                return SinkValueDefaultValue;
            }
            return AstAdfTabularTranslatorBaseNode.GetDefaultValue(propertyName);
        }
        
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // The object result is cast directly to T, so T must be compatible with the stored
            // default. A null default cast to a non-nullable value type throws.
            return ((T)(AstAdfSchemaMappingKeyValueNode.GetDefaultValue(propertyName)));
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name is taken from the node's schema local name, and the same name is
            // reused for the closing tag.
            string localName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new Object[] {
                        localName});
            GetBimlAttributeFragment(builder);
            // The default namespace declaration is added only when requested, so nested fragments
            // avoid repeating it.
            if ((includeDefaultNamespace == true))
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // With no child nodes the element is self-closed. Otherwise the children are written
            // one indent level deeper before the matching closing tag.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount+1);
                builder.AppendLine(indentCount, "</{0}>", new Object[] {
                            localName});
            }
        }
        
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            // Both attributes are always written after the base attributes, even when unset. A
            // null value becomes an empty string, so reading that markup back gives empty strings
            // rather than nulls.
            base.GetBimlAttributeFragment(builder);
            builder.Append(" SourceValue=\"{0}\"", new Object[] {
                        Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((SourceValue == null ? String.Empty : SourceValue.ToString()))});
            builder.Append(" SinkValue=\"{0}\"", new Object[] {
                        Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((SinkValue == null ? String.Empty : SinkValue.ToString()))});
        }
    }
}
#pragma warning restore CS0108 // 'member' hides inherited member 'member'. Use the new keyword if hiding was intended.
#pragma warning restore CS0162 // Unreachable code detected.
#pragma warning restore CS0219 // Variable is assigned but its value is never used
#pragma warning restore CS0414 // field is assigned but its value is never used
