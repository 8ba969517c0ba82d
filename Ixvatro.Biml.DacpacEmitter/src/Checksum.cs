/*
 * Models a checksum entry as a node with two strings: Uri, held as an XML attribute, and Value,
 * held as the element's own text. It keeps those strings in step with a mapped XElement, with JSON
 * text and with Biml markup text. Parsing fills both properties through ParseAttribute and
 * ParseSelf and annotates the XML objects with this node. Every copy, merge and duplicate path
 * writes through the public setters, so those paths obey the read-only gate, raise change
 * notifications and bump the set counters. Validate reads those counters, so a property counts as
 * supplied once any accepted assignment has happened, even an assignment of null.
 */
#pragma warning disable 1591

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    #region Using Directives
    using System.Linq;
    using Ixvatro.Utility.Common;
    using NodeModel = Ixvatro.Biml.DacpacEmitter.Model;
    #endregion

    /// <summary>
    /// A node type whose only own data is the Uri and Value pair. Each override here handles those
    /// two properties and passes every other property name or step to the base AstNode.
    /// </summary>
    public class Checksum : NodeModel.AstNode
    {
        public Checksum(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) :
            base(parentItem)
        {
            this.InitializeAstNode();
        }

        #region Properties
        
        /// <summary>
        /// Backing store for Uri. It is written only by the setter, so the read-only gate and the
        /// counters below always apply.
        /// </summary>
        private string _uri;
        
        /// <summary>
        /// Stays false until the first notifying assignment of Uri. That lets the first assignment
        /// raise a change event even when the value equals the current one; for example, setting
        /// null on a fresh node still notifies, because _uri == null but this flag is false.
        /// </summary>
        private bool __isNotFirstSet__uri;
        
        /// <summary>
        /// Counts accepted assignments to Uri, including repeated equal values and assignments on
        /// the fast path. Assignments blocked by the read-only gate are not counted. Validate
        /// treats zero as "never supplied".
        /// </summary>
        private int _countSetUri;
        
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("Uri", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Unknown, false)]
        public string Uri
        {
            get 
            { 
                return this._uri;
            }
            set 
            {
                // On a read-only node the assignment is silently dropped, unless the global
                // override flag is on.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (IsAstNodeReadOnly != true)))
                {
                    // The count is taken before the fast-path branch, so Validate sees the
                    // assignment even when no events are raised.
                    this._countSetUri++;
                    // With the change infrastructure disabled globally, the value is stored
                    // without events and without setting the first-set flag. The next normal
                    // assignment then still counts as a first set and notifies.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._uri = value;
                        return;
                    }
                    // String != compares by content, so assigning an equal string after the first
                    // set changes nothing and raises nothing.
                    if (((this._uri != value) || (this.__isNotFirstSet__uri == false)))
                    {
                        this.__isNotFirstSet__uri = true;
                        // The old value is captured before the overwrite so the change event can
                        // report both the old and the new value.
                        string oldValue = this._uri;
                        this._uri = value;
                        this.VulcanOnPropertyChanged("Uri", oldValue, this._uri);
                        // The notification target is optional; with none attached, only
                        // VulcanOnPropertyChanged runs.
                        if ((null != this.PropertyChangeNotificationTarget))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Uri"));
                        }
                    }
                }
            }
        }
        
        private string _value;
        
        private bool __isNotFirstSet__value;
        
        private int _countSetValue;
        
        /// <summary>
        /// "__self" binds Value to the element's own text rather than to an attribute.
        /// GetReflectionInfoFromXmlParsePath maps the same key back to this property.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("__self", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Default, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Property, false)]
        public string Value
        {
            get 
            { 
                return this._value;
            }
            set 
            {
                // Same gate, counter and notification rules as the Uri setter, applied to _value
                // and _countSetValue.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (IsAstNodeReadOnly != true)))
                {
                    this._countSetValue++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._value = value;
                        return;
                    }
                    if (((this._value != value) || (this.__isNotFirstSet__value == false)))
                    {
                        this.__isNotFirstSet__value = true;
                        string oldValue = this._value;
                        this._value = value;
                        this.VulcanOnPropertyChanged("Value", oldValue, this._value);
                        if ((null != this.PropertyChangeNotificationTarget))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Value"));
                        }
                    }
                }
            }
        }
        #endregion
        
        #region Get Property Value
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names match exactly and case-sensitively; any other name, including "uri", is
            // resolved by the base class.
            if ((propertyName == "Uri"))
            {
                return this.Uri;
            }
            if ((propertyName == "Value"))
            {
                return this.Value;
            }
            return base.GetPropertyValue(propertyName);
        }
        #endregion

        #region CopyFrom
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // The base part is copied first. The two strings are copied only when the source is a
            // Checksum; any other source type gets only the base copy. Because the setters are
            // used, a read-only target keeps its old strings.
            base.CopyFrom(frameworkItem, unboundReferences);
            Checksum source = (frameworkItem as Checksum);
            if ((source != null))
            {
                #pragma warning disable 618
                this.Uri = source.Uri;
                #pragma warning restore 618
                this.Value = source.Value;
            }
        }
        #endregion
        
        #region MergeFrom
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            Checksum source = (frameworkItem as Checksum);
            if ((source != null))
            {
                // Before the copy, an existing Uri attribute on this node's element has its
                // framework-item annotations replaced with this node, so the attribute maps back
                // to the merged node. Only the attribute is re-annotated here; the element text is
                // not.
                System.Xml.Linq.XElement element = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
                System.Xml.Linq.XName name = System.Xml.Linq.XName.Get("Uri");
                if (element != null)
                {
                    System.Xml.Linq.XAttribute attribute = element.Attribute(name);
                    if (attribute != null)
                    {
                        attribute.RemoveAnnotations<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
                        attribute.AddAnnotation(this);
                    }
                }
                #pragma warning disable 618
                this.Uri = source.Uri;
                #pragma warning restore 618
                this.Value = source.Value;
            }
        }
        #endregion

        #region Emit Xml 
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action)
        {
            // Both checks run independently, so a name other than "Uri" or "Value" leads only to
            // the base emission.
            base.EmitXmlForAction(action);
            if ((action.PropertyName == "Uri"))
            {
                this.Uri_EmitSingletonXml();
            }
            if ((action.PropertyName == "Value"))
            {
                this.Value_EmitSingletonXml();
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Same dispatch as EmitXmlForAction, but keyed by a plain property name. The index
            // argument is used only by the base class.
            base.EmitXmlForProperty(propertyName, index);
            if ((propertyName == "Uri"))
            {
                this.Uri_EmitSingletonXml();
            }
            if ((propertyName == "Value"))
            {
                this.Value_EmitSingletonXml();
            }
        }

        /// <summary>
        /// Writes Uri to the mapped element: null removes the attribute and any other value sets
        /// it. Nothing happens when the node has no mapped XElement.
        /// </summary>
        private void Uri_EmitSingletonXml()
        {
            System.Xml.Linq.XElement element = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
            if ((element != null))
            {
                #pragma warning disable 618
                if ((this.Uri == null))
                {
                    System.Xml.Linq.XAttribute uriAttribute = element.Attribute(System.Xml.Linq.XName.Get("Uri"));
                    if ((uriAttribute != null))
                    {
                        uriAttribute.Remove();
                    }
                }
                else
                {
                    System.Xml.Linq.XName uriName = System.Xml.Linq.XName.Get("Uri");
                    element.SetAttributeValue(uriName, (this.Uri == null) ? string.Empty : this.Uri.ToString());
                }
                #pragma warning restore 618
            }
        }

        /// <summary>
        /// Writes Value as the element's content. Setting XElement.Value, or calling SetValue with
        /// a string, replaces all child nodes with one text node, so any child elements under the
        /// mapped element are removed. Null becomes empty content rather than removing the element.
        /// </summary>
        private void Value_EmitSingletonXml()
        {
            System.Xml.Linq.XElement element = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
            if ((element != null))
            {
                if ((this.Value == null))
                {
                    element.Value = string.Empty;
                }
                else
                {
                    element.SetValue((this.Value == null) ? string.Empty : this.Value.ToString());
                }
            }
        }
        #endregion
        #region Support Methods

        private void InitializeAstNode()
        {
        }
        #endregion
        #region Validation
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void Validate(Ixvatro.Flow.FlowFramework.Validation.ValidationReporter validationReporter)
        {
            // One error is reported for each property whose counter is zero. For example, parsing
            // <Checksum>abc</Checksum> with no Uri attribute sets Value through ParseSelf, so its
            // count is 1, while the Uri count stays 0; this yields a single
            // AstRequiredPropertyNotSet error for Uri.
            base.Validate(validationReporter);
            #pragma warning disable 618
            if ((this._countSetUri < 1))
            {
                validationReporter.Report(this, "Uri", Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.AstRequiredPropertyNotSet, "Required property \'Uri\' was not supplied for \'" + this.ItemLabel + "\'.", "Supply a value for \'Uri\'.");
            }
            #pragma warning restore 618
            #pragma warning disable 618
            if ((this._countSetValue < 1))
            {
                validationReporter.Report(this, "Value", Ixvatro.Flow.FlowFramework.Severity.Error, Ixvatro.Flow.FlowFramework.Validation.ValidationCode.AstRequiredPropertyNotSet, "Required property \'Value\' was not supplied for \'" + this.ItemLabel + "\'.", "Supply a value for \'Value\'.");
            }
            #pragma warning restore 618
        }
        #endregion

        public override string GetSchemaLocalName()
        {
            // The fixed name "Checksum" applies only when the node sits under a DacOriginChecksums
            // and is mapped to its Checksums property. Any other placement defers to the base
            // name.
            if (((this.ParentItem is DacOriginChecksums) 
                        && (this.XmlMapping.PropertyName == "Checksums")))
            {
                return "Checksum";
            }
            return base.GetSchemaLocalName();
        }

        #region Binding Scope Boundary

        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // The node's binding scope is exactly its own ScopeBoundary, returned as a one-item
            // list.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() {
                    this.ScopeBoundary};
        }
        #endregion
        #region Duplication
        /// <summary>
        /// The Duplicate overloads all funnel into the four-argument form, defaulting to the
        /// current parent and a fresh mapping dictionary.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // This call must leave an entry for this node in duplicateMapping. The Dictionary
            // indexer below throws KeyNotFoundException if the entry is absent. The duplicate's
            // properties are then filled by DuplicateInto.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            #pragma warning disable 612, 618
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            #pragma warning restore 612, 618
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The base copy runs before the type check. A null target, or a target that is not a
            // Checksum or a subclass, then throws ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(Checksum).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            Checksum target = ((Checksum)(targetItem));
            #pragma warning disable 618
            target.Uri = this.Uri;
            #pragma warning restore 618
            target.Value = this.Value;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Builds an empty node under the given parent that carries only the XML mapping's
            // property name. That is enough for GetSchemaLocalName to resolve the same way. Uri
            // and Value are left unset and are filled later by DuplicateInto.
            return new Checksum(parentItem) {
                    XmlMapping = {
                            PropertyName = this.XmlMapping.PropertyName}};
        }
        #endregion
        #region JSON Serialization

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base members are written first. includeLeadingComma is threaded by ref, so each
            // written member sets it and the next member is prefixed with a comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            #pragma warning disable 618
            // A null Uri is skipped unless includeNullValues is set, in which case a bare null
            // literal is written. For example, with Uri "a", Value null, no null values, no camel
            // case and no comma pending, the output is "Uri": "a" and the comma flag becomes true.
            if (((this.Uri != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "uri" : "Uri"), (this.Uri == null) ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Uri.ToString()) + "\"")));
                includeLeadingComma = true;
            }
            #pragma warning restore 618
            // Value follows the same rules, using the key "value" or "Value". Non-null text is
            // JSON-escaped and quoted.
            if (((this.Value != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "value" : "Value"), (this.Value == null) ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Value.ToString()) + "\"")));
                includeLeadingComma = true;
            }
        }
        #endregion
        #region XML Parse Path
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths, with no '/', are matched here: "Uri" maps to the Uri
            // property and "__self" maps to Value. Every other path goes to the base lookup.
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0))
            {
                if ((input == "Uri"))
                {
                    return typeof(Checksum).GetProperty("Uri");
                }
                if ((input == "__self"))
                {
                    return typeof(Checksum).GetProperty("Value");
                }
            }
            return NodeModel.AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // DacOriginChecksums.Checksums is the only parent property listed, which matches the
            // placement tested in GetSchemaLocalName.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>() {typeof(DacOriginChecksums).GetProperty("Checksums")};
        }
        #endregion
        #region Structure Comparison
        public override bool StructureEquals(object value)
        {
            // A value that is not a Checksum is never structurally equal to this node.
            Checksum element = (value as Checksum);
            if ((element != null))
            {
                return this.StructureEquals(element);
            }
            return false;
        }

        private bool StructureEquals(Checksum value)
        {
            // The base structure must match first. Both strings are then compared by content, so
            // two nulls count as equal.
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.Uri != value.Uri))
            {
                return false;
            }
            if ((this.Value != value.Value))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Parse
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "Checksum";
            }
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
        /// XAttribute.Name compared with a string matches only an attribute named Uri with no
        /// namespace. A match is stored through the setter and annotated with both this node and
        /// the property name. Every other attribute goes to the base parser.
        /// </summary>
        protected override void ParseAttribute(System.Xml.Linq.XAttribute attribute, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            if ((attribute.Name == "Uri"))
            {
                #pragma warning disable 618
                this.Uri = attribute.Value;
                #pragma warning restore 618
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Uri");
            }
            else
            {
                base.ParseAttribute(attribute, context);
            }
        }

        protected override void ParseSelf(System.Xml.Linq.XElement selfElement, Ixvatro.Flow.FlowFramework.Engine.ParserContext context)
        {
            // Concatenates only the element's direct text nodes, which include CDATA because
            // XCData derives from XText. Comments and the text inside child elements are skipped;
            // for example, ab<!--c-->cd gives "abcd". Value is assigned even when the result is
            // empty, so it always counts as set after parsing unless the node is read-only.
            string newValue = string.Join(string.Empty, selfElement.Nodes().OfType<System.Xml.Linq.XText>().Select(i => i.Value).ToArray());
            this.Value = newValue;
            selfElement.AddAnnotation(this);
            selfElement.AddAnnotation("Value");
            // Child elements are handled after Value is set and are passed one by one to
            // ParseChild.
            foreach (var child in selfElement.Elements())
            {
                this.ParseChild(child, context);
            }
        }
        #endregion
        /// <summary>
        /// Both properties default to null, which matches a fresh node before parsing.
        /// </summary>
        public static string UriDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static string ValueDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static object GetDefaultValue(string propertyName)
        {
            // Names are matched exactly; any other name uses the base static defaults.
            if ((propertyName == "Uri"))
            {
                return UriDefaultValue;
            }
            if ((propertyName == "Value"))
            {
                return ValueDefaultValue;
            }
            return NodeModel.AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // Both defaults here are null, so for "Uri" or "Value" T must be a reference or
            // nullable type for the cast to succeed.
            return ((T)(GetDefaultValue(propertyName)));
        }

        #region Biml Fragment
        
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string elementName = this.GetSchemaLocalName();
            // Writes the opening tag, then the attributes, then optionally a default xmlns. It
            // then either self-closes or writes the text content and a closing tag. For example,
            // Uri "u" and Value "v" give <Checksum Uri="u">v</Checksum> followed by a line break.
            builder.Append(indentCount, "<{0}", elementName);
            
            this.GetBimlAttributeFragment(builder);
            
            if ((includeDefaultNamespace == true))
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.Append(">");
                this.GetBimlChildFragment(builder, (indentCount + 1));
                // The closing tag is appended straight after the text content, so a value is
                // written inline with no added indentation.
                builder.AppendLine("</{0}>", elementName);
            }
        }
        
        public override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Uri is always written, and null is written as Uri="". This differs from the XML
            // emission, which removes the attribute when Uri is null.
            builder.Append(" Uri=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((this.Uri == null) ? string.Empty : this.Uri.ToString()));
        }
        
        public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            base.GetBimlChildFragment(builder, indentCount);
            bool valueEmitted = true;
            // A null Value is written as empty escaped text. The method returns true whether or
            // not the text is empty.
            builder.Append(Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText((this.Value == null) ? string.Empty : this.Value.ToString()));
            return valueEmitted;
        }
        
        public override bool HasAnyBimlChildNodes()
        {
            // Any non-null Value, including an empty string, counts as child content. A Value of
            // "" therefore produces an opening and a closing tag rather than a self-closing tag.
            return ((this.Value != null) 
                        || base.HasAnyBimlChildNodes());
        }
        #endregion
    }
}
