/*
 * Models an annotation node that holds one string Value under a named item, and supplies the
 * per-property plumbing the framework calls on it: change-tracked assignment, lookup by property
 * name, defaults, structural equality, duplication, and JSON and Biml text output. The Value
 * setter is the only write path, and DuplicateInto also writes through it, so the read-only and
 * notification rules apply to copies as well. Duplication starts at the public Duplicate
 * overloads, fills a mapping dictionary through the symbol table, and then lets DuplicateInto copy
 * Value onto the mapped target. Biml output asks HasAnyBimlChildNodes first, to choose between a
 * self-closing tag and a tag that wraps a Value child element.
 */
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding.Validation;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.ReferenceResolution;
using Ixvatro.Flow.FlowFramework.Model.Semantic;
using Ixvatro.Flow.FlowFramework.Model.Validation;
using Ixvatro.Utility.Common.Event;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model.XmlSerialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Engine.Managers;
using Ixvatro.Flow.FlowFramework.Model.Outline;
using Ixvatro.Utility.Common.CodeGeneration;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Model.XmlResolvers;
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    public class Annotation : NamedItem
    {
        /// <summary>
        /// Backing store for Value; it starts null, which matches ValueDefaultValue.
        /// </summary>
        private string _value;
        //VulcanIsNonDefaultValue Indicates if the corresponding property has been explicitly set by the user.
        /// <summary>
        /// Indicates whether or not Value has been explicitly defined.
        /// </summary>
        private bool _isValueExplicitlySet;
        //VulcanIsValueCountHook A counter for the number of times the corresponding attribute has been set.
        private int _countSetValue;
        /// <summary>
        /// The constructor to create a new instance of a <see cref="Annotation"/>.
        /// </summary>
        /// <param name="parentItem"> The parent Ixvatro.Flow.FlowFramework.Model.IFrameworkItem object that this object is used within. </param>
        public Annotation(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem)
        {
            this.InitializeAstNode();
        }
        /// <summary>
        /// This attribute represents the child value Value.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Value", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Primary, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Property, false)]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                //VulcanInAstReadOnlyGuard
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || this.IsAstNodeReadOnly == false))
                {
                    // The counter counts every accepted assignment, including ones that store an
                    // equal value, but not ones rejected by the read-only guard. For example,
                    // setting Value to "a" twice gives a count of 2 but only one change
                    // notification.
                    this._countSetValue = (this._countSetValue + 1);
                    //VulcanAbstractBuildDisableAllEventsHook Provides a static boolean that can be used as part of property setters to prevent unnecessary execution of expensive code when validation is being skipped.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        //VulcanAbstractSetFromNonProxy
                        if ((this._value != value))
                        {
                            // The explicit flag turns on only when the value really changes and is
                            // never cleared here, so assigning null to a fresh item leaves it
                            // false.
                            this._isValueExplicitlySet = true;
                        };
                        this._value = value;
                        // In this fast path the value is stored and no change or notification
                        // events are raised at all.
                        return;
                    };
                    //VulcanAbstractValuesNotEqual
                    if ((this._value != value))
                    {
                        //VulcanAbstractSetRawValueHook
                        string oldValue = this._value;
                        // The old value is captured before the overwrite so the change event can
                        // report both sides.
                        this._value = value;
                        this._isValueExplicitlySet = true;
                        //VulcanAbstractGenerateEventHook
                        base.VulcanOnPropertyChanged("Value", oldValue, this._value);
                        //VulcanAbstractRaisePropertyNotificationHook
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            // The target is notified only after the field and the explicit flag
                            // are updated, so a handler that reads Value sees the new value.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
                        };
                    };
                };
            }
        }
        //VulcanSpecializedGetPropertyValue Generate code to get the property value from the object
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // The match is exact and case-sensitive; any other name, including "value", falls
            // through to the base lookup.
            if ((propertyName == "Value"))
            {
                return this.Value;
            };
            return base.GetPropertyValue(propertyName);
        }
        //VulcanAbstractCopyFromMethodNotSupported  
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Both copy and merge always throw for this type; the Duplicate methods are the
            // copying path this class implements.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        //VulcanAbstractMergeFromMethodNotSupported  
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        private void InitializeAstNode()
        {
        }
        /// <summary>
        /// The name is lowercase "annotation" only while the item sits in an Annotations property;
        /// under any other property the base class decides.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if ((this.XmlMapping.PropertyName == "Annotations"))
            {
                return "annotation";
            };
            return base.GetSchemaLocalName();
        }
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Returns a one-element list holding this item's own scope boundary.
            return new List<IScopeBoundary>(new IScopeBoundary[]
                    {
                        this.ScopeBoundary});
        }
        //VulcanDuplicateMethod Duplicates an item preserving only its structure.
        /// <summary>
        /// Duplicates an object and returns the duplicated item.
        /// </summary>
        /// <returns>The new duplicated object.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Keeps the current parent, so the copy is attached where the source is.
            return this.Duplicate(this.ParentItem);
        }
        //VulcanDuplicateMethod Duplicates an item preserving only its structure.
        /// <summary>
        /// Duplicates an object and returns the duplicated item.
        /// </summary>
        /// <returns>The new duplicated object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        //VulcanDuplicateMethod Duplicates an item preserving only its structure with a custom parent item.
        /// <summary>
        /// Duplicates an object and returns the duplicated item.
        /// </summary>
        /// <returns>The new duplicated object.</returns>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // A fresh, empty mapping is started here, so each top-level duplication tracks its own
            // source-to-copy pairs.
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        //VulcanDuplicateMethod Duplicates an item preserving only its structure with a custom parent item.
        /// <summary>
        /// Duplicates an object and returns the duplicated item.
        /// </summary>
        /// <returns>The new duplicated object.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The symbol table call is expected to add an entry for this item; if it does not, the
            // dictionary indexer below throws KeyNotFoundException.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Base-class properties are copied before the type check, so the check only guards the
            // Annotation-specific step.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(Annotation).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                // Thrown for a null target or for any object that is neither an Annotation nor
                // derived from one.
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            };
            //VulcanDuplicateIntoPattern Copy all relevant property values for a duplication operation.
            ((Annotation)(targetItem)).Value = this.Value;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // The husk copies only the XML mapping names, so it serializes under the same element;
            // Value stays null until DuplicateInto fills it.
            Annotation item = new Annotation(parentItem);
            item.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            item.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
            return item;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Base properties are written first, and they may set includeLeadingComma, which
            // decides whether a comma comes before Value.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            //VulcanNamedTypeValueCastStill
            if (((this.Value != null) 
                        || includeNullValues))
            {
                // With a leading comma, camel-cased names and Value "x", this writes ,"value":
                // "x"; a null Value with includeNullValues set writes "Value": null unquoted.
                builder.AppendFormat("{0}\"{1}\": {2}", 
                            ((includeLeadingComma == true) ? "," : string.Empty), 
                            ((camelCaseNames == true) ? "value" : "Value"), 
                            ((this.Value == null) ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Value.ToString()) + "\""))));
                // Set after writing so the next property knows to add a comma; when nothing is
                // written the flag is left as the caller passed it.
                includeLeadingComma = true;
            };
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            //VulcanReflectionInfoFromXmlParsePathObjectProperty
            if (((input.IndexOf(@"/", StringComparison.Ordinal) < 0) 
                        && (input == "Value")))
            {
                // Only the exact, slash-free path "Value" resolves here; nested paths and other
                // names go to NamedItem. A null input throws from IndexOf.
                return (typeof(Annotation).GetProperty("Value"));
            };
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // AstNode.Annotations is the only property listed as able to hold an Annotation.
            return new List<PropertyInfo>(new PropertyInfo[]
                    {
                        typeof(AstNode).GetProperty("Annotations")});
        }
        //VulcanStructureEqualsMethodPublic Generate code to check the equality of the data of two objects.
        public override bool StructureEquals(object value)
        {
            // A null or non-Annotation argument yields false without consulting the base
            // comparison.
            Annotation item = (value as Annotation);
            //VulcanStructureSpecializedEqualsRouting
            if ((item != null))
            {
                return this.StructureEquals(item);
            };
            return false;
        }
        //VulcanStructureEqualsMethodPrivate Generate code to check the equality of the data of two objects.
        private bool StructureEquals(Annotation value)
        {
            //VulcanStructureEqualsStart
            if ((base.StructureEquals(value) == false))
            {
                return false;
            };
            // The string comparison is ordinal and case-sensitive, and two null values count as
            // equal.
            if ((this.Value != value.Value))
            {
                return false;
            };
            return true;
        }
        //VulcanFriendlyName Representation of the object type and name for various contexts.
        public static string FriendlyTypeNameStatic
        {
            get
            {
                // The same constant backs the instance FriendlyTypeName, so both always report
                // "Annotation".
                return "Annotation";
            }
        }
        //VulcanFriendlyName Representation of the object type and name for various contexts.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return Annotation.FriendlyTypeNameStatic;
            }
        }
        public static string ValueDefaultValue
        {
            get
            {
                // Null is the default, so an unset Value is left out of JSON unless null values
                // are requested, and it adds no Biml child.
                return null;
            }
        }
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Value"))
            {
                return Annotation.ValueDefaultValue;
            };
            // Names other than "Value" are resolved by NamedItem.
            return NamedItem.GetDefaultValue(propertyName);
        }
        public static T GetDefaultValue<T>(string propertyName)
        {
            // Casting the null default of Value works for reference types and nullable types, but
            // throws NullReferenceException for a non-nullable value type such as int.
            return ((T)(Annotation.GetDefaultValue(propertyName)));
        }
        //VulcanOutlineTargetBuilderOverride  
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The name is computed once so the opening and closing tags are sure to match.
            string schemaLocalName = this.GetSchemaLocalName();
            //VulcanBimlOpeningTag
            builder.Append(indentCount, "<{0}", schemaLocalName);
            //VulcanGetBimlAttributeFragment
            this.GetBimlAttributeFragment(builder);
            //VulcanCheckIncludeDefaultNamespace
            if (includeDefaultNamespace)
            {
                // The namespace attribute is added only on request, and before the choice between
                // a self-closing and an open tag.
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            };
            if ((this.HasAnyBimlChildNodes() == false))
            {
                // With no Value and no base child nodes, the element is closed inline and no child
                // fragment is written.
                builder.AppendLine(" />");
                return;
            };
            builder.AppendLine(">");
            //VulcanGetBimlChildFragment
            this.GetBimlChildFragment(builder, (indentCount + 1));
            //VulcanBimlClosingTag
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }
        /// <summary>
        /// The base class writes its own child elements first, one level deeper than this element's
        /// tag.
        /// </summary>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
            hasChildren = true;
            //VulcanGetBimlChildFragmentValue
            if ((this.Value != null))
            {
                // The Value text is XML-escaped, so characters such as < or & in it cannot break
                // the surrounding element.
                builder.AppendLine(indentCount, "<Value>{0}</Value>", UnencodedXml.EscapeXmlText(((this.Value == null) ? (string.Empty) : (this.Value.ToString()))));
            };
            return hasChildren;
        }
        protected override bool HasAnyBimlChildNodes()
        {
            // A non-null Value is enough to force a full open and close tag pair, even when the
            // base class has no children of its own.
            return ((this.Value != null) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
