/*
 * Models a named item with a single string property, Disambiguator, which is stored in an XML
 * attribute of the same name on the item's mapped element. Every assignment goes through the
 * setter, which counts assignments and raises change notifications; Validate relies on that count
 * to report a required value that was never supplied. ParseAttribute reads the value from markup.
 * The emit methods, GetBimlFragment and GetJson write it back out. Duplicate builds a copy through
 * a definition mapping and then copies the value with DuplicateInto. When the item sits in the
 * AttachedAnnotations property of ElementType, Entry or ModelType, its element name becomes
 * AttachedAnnotation.
 */
using System.ComponentModel;
using Ixvatro.Utility.ComponentModel;

using System;
using System.Collections.Generic;
using System.IO.Compression;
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

namespace Ixvatro.Biml.DacpacEmitter.Model {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO.Compression;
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

    /// <summary>
    /// Optional Disambiguator for AnnotationReferenceType
    /// </summary>
    public class AnnotationReferenceType : NamedItem {
        
        /// <summary>
        /// Backing field for Disambiguator; it starts as null, matching DisambiguatorDefaultValue.
        /// </summary>
        private string _disambiguator;
        /// <summary>
        /// Set on the first notifying assignment, so that assignment raises a change event even
        /// when the new value equals the current one, for example assigning null to a fresh node.
        /// </summary>
        private bool __isNotFirstSet__disambiguator;
        
        /// <summary>
        /// Counts every accepted assignment, including repeats of the same value and assignments
        /// made while notifications are disabled. Validate reads it, so assigning null still counts
        /// as supplying a value.
        /// </summary>
        private int _countSetDisambiguator = 0;
        
        public AnnotationReferenceType(IFrameworkItem parentItem) : 
                base(parentItem) {
            
            InitializeAstNode();
        }
        /// <summary>
        /// Element for Optional Disambiguator (string)
        /// </summary>
        [AstXNameBinding("Disambiguator", PropertyRole.ScopedNameElement, SchemaType.String, false)]
        public string Disambiguator {
            get {
                return _disambiguator;
            }
            set {
                // On a read-only node the assignment is silently dropped unless the global
                // override is on; a dropped assignment does not increase the count.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (IsAstNodeReadOnly == false)) {
                    _countSetDisambiguator = (_countSetDisambiguator + 1);
                    // Fast path that stores the value with no events. It leaves the first-set flag
                    // false, so a later assignment of the same value will still notify.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        _disambiguator = value;
                        return;
                    }
                    // Example: on a fresh node, assigning null finds the stored null equal but the
                    // flag false, so it notifies once; a second null assignment does nothing.
                    if (((_disambiguator != value) 
                                || (__isNotFirstSet__disambiguator != true))) {
                        __isNotFirstSet__disambiguator = true;
                        string oldVal = _disambiguator;
                        _disambiguator = value;
                        // The field is updated before notifying, so handlers that read
                        // Disambiguator see the new value while oldVal carries the previous one.
                        this.VulcanOnPropertyChanged("Disambiguator", oldVal, _disambiguator);
                        if ((PropertyChangeNotificationTarget != null)) {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Disambiguator"));
                        }
                    }
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Name-based lookup for the one local property; every other name falls through to
            // NamedItem.
            switch (propertyName) {
                case "Disambiguator":
                    return Disambiguator;
            }
            return base.GetPropertyValue(propertyName);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // The base copy runs first. A source of another type copies only the base state.
            // Assigning through the setter means the copy counts toward validation and is ignored
            // on a read-only target.
            base.CopyFrom(frameworkItem, unboundReferences);
            AnnotationReferenceType typedFrameworkItem = (frameworkItem as AnnotationReferenceType);
            if ((typedFrameworkItem != null)) {
                this.Disambiguator = typedFrameworkItem.Disambiguator;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            AnnotationReferenceType typedFrameworkItem = (frameworkItem as AnnotationReferenceType);
            if ((typedFrameworkItem != null)) {
                // Before taking the value, any existing Disambiguator attribute has its
                // IFrameworkItem annotation replaced with this item, so the attribute maps back to
                // the merge target rather than the source.
                var xobj = (this.XmlMapping.GetXObject() as XElement);
                XName xname = XName.Get("Disambiguator");
                if ((xobj != null)) {
                    XAttribute xattr = xobj.Attribute(xname);
                    if ((xattr != null)) {
                        xattr.RemoveAnnotations(typeof(IFrameworkItem));
                        xattr.AddAnnotation(this);
                    }
                }
                this.Disambiguator = typedFrameworkItem.Disambiguator;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            // The base handles its own properties first; a Disambiguator action then rewrites the
            // attribute from the current value.
            base.EmitXmlForAction(action);
            switch (action.PropertyName) {
                case "Disambiguator":
                    this.Disambiguator_EmitSingletonXml();
                    break;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            // The index is not used here because Disambiguator is a single value, not a
            // collection.
            base.EmitXmlForProperty(propertyName, index);
            switch (propertyName) {
                case "Disambiguator":
                    this.Disambiguator_EmitSingletonXml();
                    break;
            }
        }
        
        /// <summary>
        /// Keeps the mapped element in step with the property: null removes the attribute and any
        /// other value sets it. If there is no mapped element, nothing happens.
        /// </summary>
        private void Disambiguator_EmitSingletonXml() {
            var xobj = (this.XmlMapping.GetXObject() as XElement);
            if ((xobj != null)) {
                if ((Disambiguator == null)) {
                    XAttribute xattr = xobj.Attribute(XName.Get("Disambiguator"));
                    if ((xattr != null)) {
                        xattr.Remove();
                    }
                } else {
                    XName xname = XName.Get("Disambiguator");
                    xobj.SetAttributeValue(xname, (Disambiguator == null) ? string.Empty : Disambiguator.ToString());
                }
            }
        }
        
        private void InitializeAstNode() {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter) {
            base.Validate(validationReporter);
            // A count of zero means the setter never accepted a value, whether from parsing,
            // copying or code. This is reported as an Error with MissingAttributeOrFragment
            // against this item's label.
            if ((this._countSetDisambiguator < 1)) {
                validationReporter.Report(this, "Disambiguator", Severity.Error, ValidationCode.MissingAttributeOrFragment, string.Concat("Required property \'Disambiguator\' was not supplied for \'", this.ItemLabel, "\'."), "Supply a value for \'Disambiguator\'.");
            }
        }
        public override string GetSchemaLocalName() {
            // Each of the three parent types checks the same property name. Any other parent or
            // property keeps the base element name.
            if ((this.ParentItem is ElementType)) {
                if ((this.XmlMapping.PropertyName == "AttachedAnnotations")) {
                    return "AttachedAnnotation";
                }
            }
            if ((this.ParentItem is Entry)) {
                if ((this.XmlMapping.PropertyName == "AttachedAnnotations")) {
                    return "AttachedAnnotation";
                }
            }
            if ((this.ParentItem is ModelType)) {
                if ((this.XmlMapping.PropertyName == "AttachedAnnotations")) {
                    return "AttachedAnnotation";
                }
            }
            return base.GetSchemaLocalName();
        }
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // The item binds only within its own scope boundary.
            var scopeBoundaries = new List<IScopeBoundary>();
            scopeBoundaries.Add(ScopeBoundary);
            return scopeBoundaries;
        }
        public override IFrameworkItem Duplicate() {
            // All Duplicate overloads funnel into the four-argument form. With no parent given,
            // the copy keeps the same parent, and a fresh mapping dictionary is started when none
            // is passed.
            return this.Duplicate(ParentItem);
        }
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(ParentItem, duplicateMapping);
        }
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // This call must leave an entry for this item in duplicateMapping, because the next
            // two lines index it directly and a missing key would throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The base copy has already run when the check happens. A null target or one that is
            // not an AnnotationReferenceType or subclass throws ArgumentException.
            if (((targetItem == null) 
                        || (typeof(AnnotationReferenceType).IsAssignableFrom(targetItem.GetType()) != true))) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            ((AnnotationReferenceType)(targetItem)).Disambiguator = this.Disambiguator;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Creates an empty node with the same PropertyName, so GetSchemaLocalName resolves to
            // the same element name. Its Disambiguator is unset, so its count is zero until
            // DuplicateInto assigns it.
            AnnotationReferenceType annotationReferenceType = new AnnotationReferenceType(parentItem);
            annotationReferenceType.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            return annotationReferenceType;
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The property is written when non-null, or when includeNullValues asks for nulls.
            // Example: value X, includeLeadingComma true, camelCaseNames false gives
            // ,"Disambiguator": "X", and the flag is then set so the next property is preceded by
            // a comma.
            if (((Disambiguator != null) 
                        || includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "disambiguator" : "Disambiguator"), (Disambiguator == null) ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Disambiguator.ToString()) + "\"")));
                includeLeadingComma = true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static  System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only the exact path Disambiguator, with no slash, resolves here; nested paths and
            // other names go to NamedItem.
            if ((((input.IndexOf("/", System.StringComparison.Ordinal) < 0) 
                        && (input == "Disambiguator")) 
                        == true)) {
                return typeof(AnnotationReferenceType).GetProperty("Disambiguator");
            }
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static  IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            // Lists the three collection properties that can hold this type, in the same order as
            // the GetSchemaLocalName checks.
            List<System.Reflection.PropertyInfo> properties = new List<System.Reflection.PropertyInfo>();
            properties.Add(typeof(ElementType).GetProperty("AttachedAnnotations"));
            properties.Add(typeof(Entry).GetProperty("AttachedAnnotations"));
            properties.Add(typeof(ModelType).GetProperty("AttachedAnnotations"));
            return properties;
        }
        public override bool StructureEquals(object value) {
            // Null or any object of another type compares as not equal.
            AnnotationReferenceType asAnnotationReferenceType = (value as AnnotationReferenceType);
            if ((asAnnotationReferenceType != null)) {
                return StructureEquals(asAnnotationReferenceType);
            }
            return false;
        }
        
        private bool StructureEquals(AnnotationReferenceType value) {
            if ((base.StructureEquals(value) != true)) {
                return false;
            }
            // Uses string equality, which is ordinal and case-sensitive; two nulls are equal.
            if ((Disambiguator != value.Disambiguator)) {
                return false;
            }
            return true;
        }
        #region IAstFriendlyInfo
        /// <summary>
        /// A static form of the friendly name, usable without an instance; the instance property
        /// returns the same text.
        /// </summary>
        public static string FriendlyTypeNameStatic {
            get {
                return "AnnotationReferenceType";
            }
        }
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return FriendlyTypeNameStatic;
            }
        }
        #endregion
        #region ITypeSystemBackedItem
        protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
            // The value goes through the setter, so parsing counts as supplying it. The two
            // annotations tie the attribute back to this item and to the property name. Returning
            // early keeps the base from treating the attribute as unknown.
            if ((attribute.Name == "Disambiguator")) {
                this.Disambiguator = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Disambiguator");
                return;
            }
            base.ParseAttribute(attribute, context);
        }
        /// <summary>
        /// Default value for AnnotationReferenceType.Disambiguator property (string)
        /// </summary>
        public static string DisambiguatorDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Disambiguator defaults to null; other names are resolved by NamedItem.
        /// </summary>
        public static object GetDefaultValue(string propertyName) {
            switch (propertyName) {
                case "Disambiguator":
                    return DisambiguatorDefaultValue;
            }
            return NamedItem.GetDefaultValue(propertyName);
        }
        public static T GetDefaultValue<T>(string propertyName) {
            // Because the Disambiguator default is null, T must be a reference or nullable type;
            // unboxing null to a non-nullable value type throws.
            return ((T)(GetDefaultValue(propertyName)));
        }
        #endregion
        #region IFragmentSerializable
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // Writes the opening tag with all attributes and, if requested, the DAC serialization
            // default namespace. With no child nodes the tag self-closes. Otherwise children are
            // written one indent level deeper, followed by a closing tag.
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {
                builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");
            }
            if ((HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }
        public override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
            base.GetBimlAttributeFragment(builder);
            // The attribute is always written, and null becomes an empty string. A null
            // Disambiguator is therefore written as Disambiguator="" and parses back as an empty
            // string, not null.
            builder.Append(@" Disambiguator=""{0}""", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((Disambiguator == null) ? string.Empty : Disambiguator.ToString()));
        }
        #endregion
    }
}
