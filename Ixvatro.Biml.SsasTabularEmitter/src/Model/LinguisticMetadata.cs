/*
 * Holds one optional text value, Content, on a metadata node and moves it between the node's
 * in-memory form, JSON, markup text and duplicates. All writes go through the Content setter,
 * including those made while duplicating. The setter applies the read-only guard and raises change
 * notifications only when the value really changes. The output methods let the base class write
 * first and then append Content, leaving it out while it is null unless the JSON caller asks for
 * null values. Lookups by property name answer only for Content and pass every other name to
 * MetadataObject.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using Ixvatro.Flow.FlowFramework.Engine.Compiler;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Markup.Visitors;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Model.Structure.AST;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Common;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Online;
    /// <summary>
    /// Copying and merging always throw, so a copy can only be made through the Duplicate
    /// overloads.
    /// </summary>
    public class LinguisticMetadata : MetadataObject
    {
        /// <summary>
        /// The parent is handed to MetadataObject, and the initialization call has an empty body,
        /// so Content starts as null.
        /// </summary>
        public LinguisticMetadata(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem)
        {
            this.InitializeAstNode();
        }
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        /// <summary>
        /// Null means absent to both writers, while an empty string is a real value: it is written
        /// as Content="" and as an empty JSON string.
        /// </summary>
        private string _content;
        /// <summary>
        /// Set on the first accepted assignment that changes the value and never cleared here, so
        /// it stays true even after Content is set back to null.
        /// </summary>
        private bool _isContentExplicitlySet;
        /// <summary>
        /// Counts each assignment that passes the read-only guard, whether or not the value
        /// changes.
        /// </summary>
        private int _countSetContent;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Content", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Any, false)]
        public string Content
        {
            get
            {
                return this._content;
            }
            set
            {
                // When the node is read-only and the global override is off, the assignment is
                // dropped without an error and nothing is counted.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetContent++;
                    // In this mode the value is stored with no events at all; only a real change
                    // marks the property as explicitly set.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._content != value))
                        {
                            this._isContentExplicitlySet = true;
                        }
                        this._content = value;
                    }
                    else
                    {
                        // Ordinal comparison: "abc" to "ABC" is a change and raises events, while
                        // assigning an equal string raises nothing.
                        if ((this._content != value))
                        {
                            string oldVal = this._content;
                            this._content = value;
                            this._isContentExplicitlySet = true;
                            this.VulcanOnPropertyChanged("Content", oldVal, this._content);
                            // The optional notification target is told about this single property
                            // after the node's own property-changed call.
                            if ((this.PropertyChangeNotificationTarget != null))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Content"));
                            }
                        }
                    }
                }
            }
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Exact, case-sensitive match on Content; any other name goes to the base class.
            if ((propertyName == "Content"))
            {
                return this.Content;
            }
            return base.GetPropertyValue(propertyName);
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws NotImplementedException, whatever the arguments.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        private void InitializeAstNode()
        {
        }
        public override string GetSchemaLocalName()
        {
            // Only a node mapped under the LinguisticMetadata property gets that fixed element
            // name; other mappings use the base naming.
            if ((this.XmlMapping.PropertyName == "LinguisticMetadata"))
            {
                return "LinguisticMetadata";
            }
            else
            {
                return base.GetSchemaLocalName();
            }
        }
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // A one-element list containing this node's own scope boundary.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() {this.ScopeBoundary};
        }
        /// <summary>
        /// Keeps the current parent and delegates to the overload that creates a fresh mapping
        /// dictionary.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The symbol table call has to add an entry for this node to duplicateMapping; the
            // indexer on the next line throws KeyNotFoundException if it is missing. That mapped
            // object is filled and returned.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Base state is copied first. Content is then assigned through the target's public
            // setter, so the target's read-only guard and change notifications apply.
            base.DuplicateInto(targetItem, duplicateMapping);
            // Rejects a null target or one that is not LinguisticMetadata or a subclass, throwing
            // ArgumentException.
            if (((targetItem == null) 
                        || !typeof(LinguisticMetadata).IsAssignableFrom(targetItem.GetType())))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            LinguisticMetadata castToTargetItem = ((LinguisticMetadata)(targetItem));
            castToTargetItem.Content = this.Content;
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Creates a blank node under the given parent with the same XML property and element
            // names, so its element name resolves the same way; Content stays null until
            // DuplicateInto copies it.
            return new Ixvatro.Biml.SsasTabularEmitter.Model.LinguisticMetadata(parentItem) {XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName }};
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base output comes first and may set includeLeadingComma, which decides whether
            // Content is prefixed with a comma.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Example: with camelCaseNames false, a preceding base property and Content equal to
            // Hello, this appends ,"Content": "Hello". With Content null and includeNullValues
            // true, it appends "Content": null unquoted.
            if (((this.Content != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma) 
                                ? "," : string.Empty), ((camelCaseNames) 
                                ? "content" : "Content"), ((this.Content == null) 
                                ? "null" : ("\"" + (this.Content.ToString().JsonEscape() + "\""))));
                includeLeadingComma = true;
            }
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only the exact, case-sensitive single-segment path Content is answered here; every
            // other path goes to MetadataObject. A null input throws NullReferenceException at
            // IndexOf.
            if (((input.IndexOf("/", System.StringComparison.Ordinal) < 0) 
                        && (input == "Content")))
            {
                return typeof(LinguisticMetadata).GetProperty("Content");
            }
            return MetadataObject.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Always an empty list: no parent property is reported for this type.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }
        public override bool StructureEquals(object value)
        {
            // A null or differently typed argument makes the result false without comparing
            // anything.
            LinguisticMetadata valueAsMe = value as LinguisticMetadata;
            return ((valueAsMe != null) 
                        && this.StructureEquals(valueAsMe));
        }
        private bool StructureEquals(LinguisticMetadata value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // After the base structure matches, Content decides: ordinal equality, with null equal
            // only to null.
            if ((this.Content != value.Content))
            {
                return false;
            }
            return true;
        }
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "LinguisticMetadata";
            }
        }
        /// <summary>
        /// The same value a new node starts with and the value both writers omit.
        /// </summary>
        public static string ContentDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Dispatches on the exact name Content; other names get MetadataObject's defaults.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Content"))
            {
                return ContentDefaultValue;
            }
            return MetadataObject.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Casts the boxed default to T. For Content, any reference type works because the value is
        /// null, but a non-nullable value type throws NullReferenceException on unboxing.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(GetDefaultValue(propertyName)));
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Opening tag at indentCount, then attributes and the optional default namespace.
            // Without child nodes the element self-closes and the method returns; otherwise
            // children go one level deeper and the closing tag returns to indentCount.
            string nodeName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", nodeName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", nodeName);
        }
        /// <exclude />
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            // Content is written only when it is non-null, escaped for use inside a double-quoted
            // attribute.
            base.GetBimlAttributeFragment(builder);
            if ((this.Content != null))
            {
                builder.Append(" Content=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(((this.Content == null) 
                                ? string.Empty : this.Content.ToString())));
            }
        }
    }
}
