/*
 * Models a named item that carries three optional string attributes, ExternalSource, Type and
 * Disambiguator, and keeps them in step with a mapped XML element. ParseAttribute fills the
 * properties from XML attributes through the same setters a caller uses. Each setter records that
 * its value changed and raises change notifications. The emit methods push the current values back
 * onto the element held by XmlMapping. Copy, merge and duplicate paths move the three values
 * between items, and GetJson, GetBimlFragment and StructureEquals read them for serialization and
 * comparison.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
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
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Online;

    /// <summary>
    /// Under the References property of an Entry this item is written with the tag name
    /// "Reference". GetPotentialParentProperties names that property as its only parent slot.
    /// </summary>
    public class ReferencesType : NamedItem
    {
        /// <summary>
        /// Backing value for ExternalSource. It starts as null, which matches
        /// ExternalSourceDefaultValue, so an untouched item writes no attribute.
        /// </summary>
        private string _externalSource;
        /// <summary>
        /// Becomes true the first time a setter call actually changes the value, and no shown code
        /// sets it back to false. ExternalSource_EmitSingletonXml writes the attribute only while
        /// this is true.
        /// </summary>
        private bool _isExternalSourceExplicitlySet;
        /// <summary>
        /// Incremented on every setter call that gets past the read-only guard, including calls
        /// that assign the value already held.
        /// </summary>
        private int _countSetExternalSource;

        /// <summary>
        /// Backing value, explicit-set flag and set counter for Type, kept by the same rules as the
        /// ExternalSource fields.
        /// </summary>
        private string _type;
        private bool _isTypeExplicitlySet;
        private int _countSetType;

        /// <summary>
        /// Backing value, explicit-set flag and set counter for Disambiguator, kept by the same
        /// rules as the ExternalSource fields.
        /// </summary>
        private string _disambiguator;
        private bool _isDisambiguatorExplicitlySet;
        private int _countSetDisambiguator;

        public ReferencesType(IFrameworkItem parentItem)
            : base(parentItem)
        {
            this.InitializeAstNode();
        }

        [AstXNameBinding("ExternalSource", PropertyRole.Default, SchemaType.Default, false)]
        public string ExternalSource
        {
            get { return this._externalSource; }
            set
            {
                // On a read-only node the write is dropped without an error unless the global
                // override flag is on. A dropped write also leaves the counter and the flag
                // untouched.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false && IsAstNodeReadOnly == true)
                    return;

                this._countSetExternalSource++;

                // When the global event infrastructure is off, the value is stored without any
                // notification. The flag is still raised only on a real change: setting "db" over
                // null marks it, while setting null over null does not.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_externalSource != value)
                    {
                        this._isExternalSourceExplicitlySet = true;
                    }
                    this._externalSource = value;
                    return;
                }

                // Assigning an equal value (ordinal string equality, with null equal to null)
                // raises no event and leaves the flag as it was.
                if (this._externalSource != value)
                {
                    // The old value is captured before the field is overwritten, so
                    // VulcanOnPropertyChanged receives both the old and the new value.
                    string oldValue = this.ExternalSource;
                    this._externalSource = value;
                    this._isExternalSourceExplicitlySet = true;
                    VulcanOnPropertyChanged("ExternalSource", oldValue, this._externalSource);
                    // The singleton notification goes only to a target that has been attached;
                    // with none attached, only VulcanOnPropertyChanged runs.
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ExternalSource"));
                }
            }
        }
        /// <summary>
        /// Same guard, counting, flag and notification sequence as ExternalSource, applied to the
        /// Type field.
        /// </summary>
        [AstXNameBinding("Type", PropertyRole.Default, SchemaType.Default, false)]
        public string Type
        {
            get { return this._type; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false && IsAstNodeReadOnly == true)
                    return;

                this._countSetType++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_type != value)
                    {
                        this._isTypeExplicitlySet = true;
                    }
                    this._type = value;
                    return;
                }

                if (this._type != value)
                {
                    string oldValue = this.Type;
                    this._type = value;
                    this._isTypeExplicitlySet = true;
                    VulcanOnPropertyChanged("Type", oldValue, this._type);
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                }
            }
        }
        /// <summary>
        /// Same guard, counting, flag and notification sequence as ExternalSource, applied to the
        /// Disambiguator field.
        /// </summary>
        [AstXNameBinding("Disambiguator", PropertyRole.Default, SchemaType.Default, false)]
        public string Disambiguator
        {
            get { return this._disambiguator; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems == false && IsAstNodeReadOnly == true)
                    return;

                this._countSetDisambiguator++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                {
                    if (_disambiguator != value)
                    {
                        this._isDisambiguatorExplicitlySet = true;
                    }
                    this._disambiguator = value;
                    return;
                }

                if (this._disambiguator != value)
                {
                    string oldValue = this.Disambiguator;
                    this._disambiguator = value;
                    this._isDisambiguatorExplicitlySet = true;
                    VulcanOnPropertyChanged("Disambiguator", oldValue, this._disambiguator);
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Disambiguator"));
                }
            }
        }
        /// <summary>
        /// Resolves a property by its exact, case-sensitive name. Any name other than the three
        /// handled here is passed to the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {

            if (propertyName == "ExternalSource")
            {
                return this.ExternalSource;
            }
            if (propertyName == "Type")
            {
                return this.Type;
            }
            if (propertyName == "Disambiguator")
            {
                return this.Disambiguator;
            }

            return base.GetPropertyValue(propertyName);
        }


        /// <summary>
        /// The base state is copied first. If the source is not a ReferencesType, only that base
        /// copy happens. The values go through the setters, so the read-only guard and change
        /// notifications apply to them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);

            ReferencesType item = frameworkItem as ReferencesType;
            if (item == null) return;
            this.ExternalSource = item.ExternalSource;
            this.Type = item.Type;
            this.Disambiguator = item.Disambiguator;
        }
        /// <summary>
        /// For each of the three attributes, an attribute already on this item's own element is
        /// re-pointed at this item before the source's value is taken. The values themselves are
        /// copied even when they are null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            ReferencesType item = frameworkItem as ReferencesType;

            if (item == null) return;
            XName name;
            // When this item has no mapped element, the annotation steps are skipped and only the
            // property values are copied.
            XElement xElement = this.XmlMapping.GetXObject() as XElement;
        name = XName.Get("ExternalSource");
        if (xElement != null) 
        { 
        XAttribute xa = xElement.Attribute(name);
            if (xa != null)
            {
                // Clears every IFrameworkItem annotation from the attribute before adding this
                // item, so the attribute ends up annotated with a single item.
                xa.RemoveAnnotations(typeof(IFrameworkItem));
                xa.AddAnnotation(this);
            }
        }        this.ExternalSource = item.ExternalSource;
        name = XName.Get("Type");
        if (xElement != null) 
        { 
        XAttribute xa = xElement.Attribute(name);
            if (xa != null)
            {
                xa.RemoveAnnotations(typeof(IFrameworkItem));
                xa.AddAnnotation(this);
            }
        }        this.Type = item.Type;
        name = XName.Get("Disambiguator");
        if (xElement != null) 
        { 
        XAttribute xa = xElement.Attribute(name);
            if (xa != null)
            {
                xa.RemoveAnnotations(typeof(IFrameworkItem));
                xa.AddAnnotation(this);
            }
        }        this.Disambiguator = item.Disambiguator;
        }

        /// <summary>
        /// The base handling runs first; then only the emitter for the named property runs. An
        /// action for any other property does base work only.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
        base.EmitXmlForAction(action);
            if(action.PropertyName == "ExternalSource")
            {
                this.ExternalSource_EmitSingletonXml();
            }
            if(action.PropertyName == "Type")
            {
                this.Type_EmitSingletonXml();
            }
            if(action.PropertyName == "Disambiguator")
            {
                this.Disambiguator_EmitSingletonXml();
            }
        }
        /// <summary>
        /// Routes by property name to the same single-value emitters used by EmitXmlForAction,
        /// after the base handling.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
        base.EmitXmlForProperty(propertyName, index);
            if(propertyName == "ExternalSource")
            {
                this.ExternalSource_EmitSingletonXml();
            }
            if(propertyName == "Type")
            {
                this.Type_EmitSingletonXml();
            }
            if(propertyName == "Disambiguator")
            {
                this.Disambiguator_EmitSingletonXml();
            }
        }
            
        /// <summary>
        /// Writes ExternalSource onto the mapped element. A null value removes any existing
        /// attribute, while a non-null value is written only when the explicit-set flag is true.
        /// For example, after setting "db" the element gains ExternalSource="db", and after setting
        /// null again the attribute is removed.
        /// </summary>
        private void ExternalSource_EmitSingletonXml()
        {
            XElement xObject = this.XmlMapping.GetXObject() as XElement;
            // Without a mapped XElement there is nothing to update, so emitting is a no-op.
            if (xObject == null)
            {
                return;
            }


            if (this.ExternalSource == null)
            {
                XAttribute existingAttribute = xObject.Attribute(XName.Get("ExternalSource"));
                if (existingAttribute != null)
                {
                    existingAttribute.Remove();

                }
                return;
            }

            XName name;
            name = XName.Get("ExternalSource");
        if(_isExternalSourceExplicitlySet)
        {
            xObject.SetAttributeValue(name, this.ExternalSource == null ? string.Empty : this.ExternalSource.ToString());
        }
        }
        /// <summary>
        /// Mirror of ExternalSource_EmitSingletonXml for the Type attribute and its flag.
        /// </summary>
        private void Type_EmitSingletonXml()
        {
            XElement xObject = this.XmlMapping.GetXObject() as XElement;
            if (xObject == null)
            {
                return;
            }


            if (this.Type == null)
            {
                XAttribute existingAttribute = xObject.Attribute(XName.Get("Type"));
                if (existingAttribute != null)
                {
                    existingAttribute.Remove();

                }
                return;
            }

            XName name;
            name = XName.Get("Type");
        if(_isTypeExplicitlySet)
        {
            xObject.SetAttributeValue(name, this.Type == null ? string.Empty : this.Type.ToString());
        }
        }
        /// <summary>
        /// Mirror of ExternalSource_EmitSingletonXml for the Disambiguator attribute and its flag.
        /// </summary>
        private void Disambiguator_EmitSingletonXml()
        {
            XElement xObject = this.XmlMapping.GetXObject() as XElement;
            if (xObject == null)
            {
                return;
            }


            if (this.Disambiguator == null)
            {
                XAttribute existingAttribute = xObject.Attribute(XName.Get("Disambiguator"));
                if (existingAttribute != null)
                {
                    existingAttribute.Remove();

                }
                return;
            }

            XName name;
            name = XName.Get("Disambiguator");
        if(_isDisambiguatorExplicitlySet)
        {
            xObject.SetAttributeValue(name, this.Disambiguator == null ? string.Empty : this.Disambiguator.ToString());
        }
        }

        private void InitializeAstNode()
        {
            }

        /// <summary>
        /// Both conditions must hold for the "Reference" tag: the parent must be an Entry and the
        /// mapping must be the References property. Any other placement falls back to the base
        /// name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (this.ParentItem is Entry && this.XmlMapping.PropertyName == "References")
                return "Reference";

            return base.GetSchemaLocalName();
        
        }

        /// <summary>
        /// Binding resolution sees exactly one boundary, this item's own ScopeBoundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { this.ScopeBoundary };
        }

        /// <summary>
        /// The parameterless overload keeps the current parent; every Duplicate overload ends in
        /// the two-argument version below.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(this.ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping is started here, so separate calls share no source-to-copy entries.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // SymbolTable fills duplicateMapping with source-to-copy entries, and the next line
            // relies on an entry for this item being present. DuplicateInto then copies the values
            // into that entry, which is returned.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The base copy has already run when a null or wrongly typed target raises
            // ArgumentException. Any subclass of ReferencesType is accepted as a target.
            if (targetItem == null || !typeof(ReferencesType).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            ReferencesType componentTarget = (ReferencesType)targetItem;

            componentTarget.ExternalSource = this.ExternalSource;
            componentTarget.Type = this.Type;
            componentTarget.Disambiguator = this.Disambiguator;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty item under the given parent that keeps only the mapping's property
            // name. This lets the copy resolve the same schema name, such as "Reference" under
            // Entry.References.
            return new ReferencesType(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName } };
        }

        /// <summary>
        /// Appends "name": value pairs after the base fields. The comma flag is passed by ref, so
        /// each writer tells the next whether a separator is needed. For example, with
        /// includeLeadingComma true, camelCaseNames true, ExternalSource "db", Type null and
        /// includeNullValues false, it appends ,"externalSource": "db" and writes nothing for type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        { 

            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if ((this.ExternalSource != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "externalSource" : "ExternalSource", (this.ExternalSource == null ? "null" : "\"" + this.ExternalSource.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if ((this.Type != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "type" : "Type", (this.Type == null ? "null" : "\"" + this.Type.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if ((this.Disambiguator != null) || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "disambiguator" : "Disambiguator", (this.Disambiguator == null ? "null" : "\"" + this.Disambiguator.ToString().JsonEscape() + "\""));
                includeLeadingComma = true;
            }
        }
        /// <summary>
        /// A name without "/" is matched exactly against the three properties; any path containing
        /// "/", and any unmatched name, goes to NamedItem. A null input throws
        /// NullReferenceException at the IndexOf call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "ExternalSource")
                {
                    return typeof(ReferencesType).GetProperty("ExternalSource");
                }
                if (input == "Type")
                {
                    return typeof(ReferencesType).GetProperty("Type");
                }
                if (input == "Disambiguator")
                {
                    return typeof(ReferencesType).GetProperty("Disambiguator");
                }

            }
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <summary>
        /// Lists Entry.References as the one property that can hold this item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>
            {
                typeof(Entry).GetProperty("References")            };
        }

        /// <summary>
        /// Returns false for null or for any object that is not a ReferencesType, before any field
        /// is compared.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            ReferencesType item = value as ReferencesType;
            return item != null && StructureEquals(item);
        }

        /// <summary>
        /// Base structure is compared first. The three strings are then compared with ordinal
        /// equality, where null equals null but null never equals an empty string.
        /// </summary>
        private bool StructureEquals(ReferencesType value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.ExternalSource != value.ExternalSource)
            {
                return false;
            }
            if (this.Type != value.Type)
            {
                return false;
            }
            if (this.Disambiguator != value.Disambiguator)
            {
                return false;
            }
            return true;
        }

        public static string FriendlyTypeNameStatic
        {
            get { return "ReferencesType"; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Attribute names are matched with no namespace. Each match sets the property through its
        /// setter, so the read-only guard applies. It then annotates the attribute with this item
        /// and the property name, which MergeFrom later re-points. Unmatched attributes go to the
        /// base parser.
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if (attribute.Name == (XName)"Disambiguator")
            {
                this.Disambiguator = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Disambiguator");
                return;
            }
            if (attribute.Name == (XName)"ExternalSource")
            {
                this.ExternalSource = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("ExternalSource");
                return;
            }
            if (attribute.Name == (XName)"Type")
            {
                this.Type = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Type");
                return;
            }
            base.ParseAttribute(attribute, context);
        }

        /// <summary>
        /// All three defaults are null, the same value the JSON and Biml writers treat as absent.
        /// </summary>
        public static string ExternalSourceDefaultValue
        {
            get { return null; }
        }

        public static string TypeDefaultValue
        {
            get { return null; }
        }

        public static string DisambiguatorDefaultValue
        {
            get { return null; }
        }
        /// <summary>
        /// Uses the same exact-name routing as GetPropertyValue and falls back to NamedItem for
        /// other names.
        /// </summary>
        public static object GetDefaultValue(string propertyName) 
        {
            if (propertyName == "ExternalSource")
            {
                return ExternalSourceDefaultValue;
            }
            if (propertyName == "Type")
            {
                return TypeDefaultValue;
            }
            if (propertyName == "Disambiguator")
            {
                return DisambiguatorDefaultValue;
            }
            return NamedItem.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Casts the boxed default to T. For the three properties here that value is null, so T
        /// must accept null.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// Writes the opening tag with its attributes, then an xmlns attribute when asked. It
        /// closes with " /&gt;" when there are no child nodes and otherwise writes the children one
        /// indent deeper. For example, under Entry.References with ExternalSource "db" and Type "T"
        /// and no children, it writes &lt;Reference ExternalSource="db" Type="T" /&gt;.
        /// </summary>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string tagName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", tagName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", tagName);
        }

        /// <summary>
        /// Appends the attributes after the base ones in a fixed order: ExternalSource, Type, then
        /// Disambiguator. Null values are omitted, and each value is escaped for use inside double
        /// quotes.
        /// </summary>
        public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            if (this.ExternalSource != null)
            {
                builder.Append(" ExternalSource=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.ExternalSource == null ? string.Empty : this.ExternalSource.ToString()));
            }
            if (this.Type != null)
            {
                builder.Append(" Type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Type == null ? string.Empty : this.Type.ToString()));
            }
            if (this.Disambiguator != null)
            {
                builder.Append(" Disambiguator=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Disambiguator == null ? string.Empty : this.Disambiguator.ToString()));
            }
        }
    }
}
