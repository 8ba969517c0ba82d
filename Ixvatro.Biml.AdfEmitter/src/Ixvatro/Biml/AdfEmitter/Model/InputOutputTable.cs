/*
 * Models an input or output table entry of an activity as a named node with two string attributes,
 * ReferenceName and Type, and an optional nested Parameters child. The property setters ignore
 * writes while the node is read-only, unless the global override flag is set. Otherwise they
 * record whether a value was explicitly set and raise change notifications. The node serializes
 * itself to Biml XML and to JSON, and chooses its element name from the parent property that holds
 * it. Duplication first asks the SymbolTable for a source-to-copy mapping, then fills the mapped
 * copy field by field and recurses into Parameters when that child has its own mapping.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Data;
using Ixvatro.Utility.Logging;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Text;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Expressions;
using Ixvatro.Flow.FlowFramework.Engine.Expressions.Extensions;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Constraints;
using Ixvatro.Flow.FlowFramework.Model.Error;
using Ixvatro.Flow.FlowFramework.Model.Exceptions;
using Ixvatro.Flow.FlowFramework.Model.ExecutionTree;
using Ixvatro.Biml.AdfEmitter;

#pragma warning disable 168, 109

#region Class InputOutputTable
namespace Ixvatro.Biml.AdfEmitter.Model {
    /// <summary>
    /// A node with a reference name, a type string and an optional Parameters child, kept under an
    /// activity's Inputs or Outputs collection.
    /// </summary>
    public class InputOutputTable : NamedItem {
        #region Constructor
        public InputOutputTable(IFrameworkItem parentItem) : base(parentItem) { InitializeAstNode(); }
        #endregion

        #region Property Backing Variables

        private string _referenceName;

        /// <summary>
        /// Becomes true only when a write actually changes the stored value, so assigning the
        /// current value again leaves it false.
        /// </summary>
        private bool _isReferenceNameExplicitlySet;

        /// <summary>
        /// Counts every accepted write, including writes that keep the same value; writes rejected
        /// by the read-only check are not counted.
        /// </summary>
        private int _countSetReferenceName;

        private string _type;

        private bool _isTypeExplicitlySet;

        private int _countSetType;

        /// <summary>
        /// Child node that DefinedAstNodes, duplication, JSON and Biml output all traverse, and
        /// only when it is non-null.
        /// </summary>
        private NestedTypeProperty _parameters;

        #endregion

        #region Properties

        #region Public Properties

        #region Mutable
        [AstXNameBindingAttribute("referenceName", PropertyRole.XmlAttribute, SchemaType.String, false)]
        public string ReferenceName {
            get {
                return _referenceName;
            }
            set {
                // Writes to a read-only node are dropped silently, with no exception, unless the
                // global override flag is set.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
                    // The counter is incremented before the value is compared, so setting "a" when
                    // it is already "a" still raises the count.
                    _countSetReferenceName++;
                    
                        // With the event infrastructure disabled the value is stored directly, and
                        // the explicit-set flag is still updated when the value differs.
                        if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            if(_referenceName != value) _isReferenceNameExplicitlySet = true;
                            _referenceName = value;
                            // Prevent the use of the standard event infrastructure, if it is disabled
                            return;
                        }
                        
                    // String inequality compares values, so only a real change raises
                    // notifications; for example, null to "x" fires both events, while "x" to "x"
                    // fires neither.
                    if(_referenceName != value) {
                        var oldValue = _referenceName;
                        _referenceName = value;
                        _isReferenceNameExplicitlySet = true;

                        // The framework hook is called first with the old and new values, then the
                        // optional singleton target gets a standard PropertyChangedEventArgs.
                        VulcanOnPropertyChanged("ReferenceName", oldValue, _referenceName);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ReferenceName"));
                    }
                }
            }
        }
        [AstXNameBindingAttribute("type", PropertyRole.XmlAttribute, SchemaType.String, false)]
        public string Type {
            get {
                return _type;
            }
            set {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
                    // Counted and gated exactly like ReferenceName, including the disabled-events
                    // fast path.
                    _countSetType++;
                    
                        if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            if(_type != value) _isTypeExplicitlySet = true;
                            _type = value;
                            // Prevent the use of the standard event infrastructure, if it is disabled
                            return;
                        }
                        
                    if(_type != value) {
                        var oldValue = _type;
                        _type = value;
                        _isTypeExplicitlySet = true;

                        VulcanOnPropertyChanged("Type", oldValue, _type);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                    }
                }
            }
        }
        [AstXNameBindingAttribute("parameters", PropertyRole.XmlAttribute, SchemaType.None, false)]
        public NestedTypeProperty Parameters {
            get {
                return _parameters;
            }
            set {
                // Unlike the string properties, Parameters keeps no explicit-set flag and no write
                // counter.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
                    
                        if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                        {
                            // On this fast path the assigned child does not get its
                            // XmlMapping.PropertyName stamped.
                            _parameters = value;
                            // Prevent the use of the standard event infrastructure, if it is disabled
                            return;
                        }
                        
                    if (_parameters != value) {
                        var oldValue = _parameters;
                        _parameters = value;
                        // Stamping PropertyName lets the child report its role during
                        // serialization; a null assignment just clears the reference.
                        if (_parameters != null) {
                            // Set the XmlMapping because the property was explicitly defined in the model
                            _parameters.XmlMapping.PropertyName = "Parameters";
                        }

                        VulcanOnPropertyChanged("Parameters", oldValue, _parameters);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Parameters"));
                    }
                }
            }
        }
        #endregion

        #endregion

        #endregion

        #region Methods

        #region Public Methods

        #region DuplicateOperations

        public override IFrameworkItem Duplicate() {
            // Duplicates under the same parent the source has.
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return Duplicate(ParentItem, duplicateMapping);
        }

        #endregion

        #region VulcanProperty interface implementation(s)

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Names are matched exactly and case-sensitively; any other name, including
            // camel-cased XML names, is resolved by the base class.
            if (propertyName == "ReferenceName") return ReferenceName;
            if (propertyName == "Type") return Type;
            if (propertyName == "Parameters") return Parameters;
            return base.GetPropertyValue(propertyName);
        }

        #endregion

        #region ICopyFrom interface implementation(s)

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            // This type does not support copying, so every call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        #endregion

        #region IMergable interface implementation(s)
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        #endregion
		
		#region InitializeAstNode implementation(s)
		private void InitializeAstNode() {
		}
        #endregion

        #region FrameworkItem Nodes
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            var retVal = new VulcanCollection<IFrameworkItem>();
            // Base nodes come first, followed by Parameters when it is set.
            retVal.AddRange(base.DefinedAstNodes());
            if (_parameters != null) {
                retVal.Add(_parameters);
            }

            return retVal;
        }
        #endregion
		#region IScopedXmlSerializable Members
		public override string GetSchemaLocalName() {
            
            // The element name follows the Activity property holding this node, as listed by
            // GetPotentialParentProperties; a node held anywhere else uses the base class name.
            if (XmlMapping.PropertyName == "Inputs") return "inputs";
            if (XmlMapping.PropertyName == "Outputs") return "outputs";
            return base.GetSchemaLocalName();
		}
        #endregion

        #region IBindingScope Members
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // A new single-element list is built on every call.
            return new List<IScopeBoundary> {ScopeBoundary};
        }
        #endregion

        #region IFrameworkItem Members
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
			// A fresh mapping means no items are shared with an earlier duplication.
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
		#endregion

        #region IXDuplicatable Members

        /// <summary>
        /// Duplicates the object using a mapping of all duplicated items for AstIdReferences
        /// </summary>
        /// <param name="duplicateMapping">Mapping of original items to their duplicates</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The SymbolTable call must leave an entry for this node in duplicateMapping, because
            // the next two lines index it directly and would throw KeyNotFoundException otherwise.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>
        /// Duplicates the object into the provided target item using a mapping of all duplicated items for AstIdReferences
        /// </summary>
        /// <param name="targetItem">The node into which the duplicate will be placed</param>
        /// <param name="duplicateMapping">Mapping of original items to their duplicates</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The target must be this type or a subclass, and null is rejected; the check runs
            // after the base class has already copied inherited state.
            if (targetItem == null || !typeof(InputOutputTable).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");
            var typedTargetItem = (InputOutputTable)targetItem;

            // Values go through the public setters, so the target's read-only gate and change
            // notifications apply to these copies.
            typedTargetItem.ReferenceName = ReferenceName;
            typedTargetItem.Type = Type;
            if(Parameters == null) {
                typedTargetItem.Parameters = null;
            } else {
                // When Parameters has a mapped duplicate, the target gets that copy and it is
                // filled recursively; otherwise the target shares the source's own Parameters
                // instance.
                if (duplicateMapping.ContainsKey(Parameters)) {
                    typedTargetItem.Parameters = (NestedTypeProperty)duplicateMapping[Parameters];
                    Parameters.DuplicateInto(duplicateMapping[Parameters], duplicateMapping);
                } else
                    typedTargetItem.Parameters = Parameters;
            }

        }

        /// <summary>
        /// Duplicates the object to include only the components that are necessary for the AstIdReference to resolve.
        /// </summary>
        /// <returns>An IFrameworkItem object that can be used for the creation of AstIdReferences</returns>
        /// <param name="parentItem">The parent item.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // The husk carries only the XML mapping names that reference resolution needs, and
            // ReferenceName, Type and Parameters stay null.
            var husk = new InputOutputTable(parentItem);

            // Ensure that PropertyName is set in this new object
            husk.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            husk.XmlMapping.XmlElementName = this.XmlMapping.XmlElementName;
        
            return husk;
        }
        #endregion

        #region IJsonFragment Members

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // Each member written sets includeLeadingComma so the next member is prefixed with a
            // comma; for example, after the base writes something, ReferenceName "src" with
            // camelCaseNames gives ,"referenceName": "src".
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if(((ReferenceName != null) || includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "referenceName" : "ReferenceName", (ReferenceName == null) ? "null" : "\"" + ReferenceName.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            // A null Type is skipped unless includeNullValues is set, in which case it is written
            // as a bare null.
            if(((Type != null) || includeNullValues)) {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "type" : "Type", (Type == null) ? "null" : "\"" + Type.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

            if(Parameters == null) {
                if(includeNullValues) {
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty,
                        camelCaseNames ? "parameters" : "Parameters");
                    includeLeadingComma = true;
                }
            }
            else {
                // Parameters is written as a nested object; its own comma flag starts false so its
                // first member has no leading comma, and overrideProperties is not passed down.
                builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "parameters" : "Parameters");
                var innerIncludeLeadingComma = false;
                Parameters.GetJson(builder, null, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // AppendLine puts a line break after the closing brace, so the JSON spans several
                // lines.
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }

        }

        #endregion
		#region XmlFromBimlAttributes


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Paths are split at the first slash, searched ordinally; a bare name is an XML
            // attribute of this node, and a prefix names a child element.
            var pathSeparator = input.IndexOf("/", StringComparison.Ordinal);
            if (pathSeparator < 0) {
                var xmlAttributeName = input;
                if (xmlAttributeName == "referenceName") return typeof(InputOutputTable).GetProperty("ReferenceName");
                if (xmlAttributeName == "type") return typeof(InputOutputTable).GetProperty("Type");
                if (xmlAttributeName == "parameters") return typeof(InputOutputTable).GetProperty("Parameters");
            } else {
                var xmlElementName = input.Substring(0, pathSeparator);
                var nextPath = input.Substring(pathSeparator + 1);
                
                // For example, "parameters/x" hands "x" to NestedTypeProperty; an unknown prefix
                // falls through to NamedItem with the full path.
                if (xmlElementName == "parameters") return NestedTypeProperty.GetReflectionInfoFromXmlParsePath(nextPath);
            }

            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // These two properties match the "inputs" and "outputs" names chosen by
            // GetSchemaLocalName.
            return new List<PropertyInfo> {typeof(Activity).GetProperty("Inputs"), typeof(Activity).GetProperty("Outputs")};
        }

        public override bool StructureEquals(object value) {
            // Null or any other type compares unequal.
            var typedValue = value as InputOutputTable;
            if(typedValue == null) return false;
            return StructureEquals(typedValue);

        }

        private bool StructureEquals(InputOutputTable value) {
            if(!base.StructureEquals(value)) return false;
            // Strings compare by value, so two null reference names count as equal.
            if(ReferenceName != value.ReferenceName) return false;
            if(Type != value.Type) return false;
            // Two identical references, including both null, pass; a null here against a non-null
            // value fails, and otherwise the children are compared structurally.
            if(Parameters != value.Parameters) {
                if(Parameters == null) return false;
                if(!Parameters.StructureEquals(value.Parameters)) return false;
            }

            return true;
        }
        #endregion

		#region FriendlyTypeName methods

        /// <summary>
        /// Returns the same literal that the instance FriendlyTypeName property reports.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "InputOutputTable"; } }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        #endregion
        
        #region AllItemsReferencedByDefinedSuccessors support
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            var retVal = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            retVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            // References made by the Parameters subtree are added after those collected by the
            // base class.
            if(Parameters != null) retVal.AddRange(Parameters.GetAllItemsReferencedByDefinedSuccessors());
            return retVal;
        }
        #endregion

        #region DefaultValue methods
		/// <summary>
		/// Both string attributes default to null, which is also why the Biml writer omits them
		/// when unset.
		/// </summary>
		public static string ReferenceNameDefaultValue {
            get {
                return null;
            }
        }
		public static string TypeDefaultValue {
            get {
                return null;
            }
        }
        /// <summary>
        /// Parameters has no entry here, so asking for it falls through to NamedItem.
        /// </summary>
        public static new Object GetDefaultValue(string propertyName) {
            if (propertyName == "ReferenceName") return ReferenceNameDefaultValue;
            if (propertyName == "Type") return TypeDefaultValue;
            return NamedItem.GetDefaultValue(propertyName);
        }
        public static new T GetDefaultValue<T>(string propertyName) {
            // The result is cast directly, so T must accept the stored value; a null default
            // cannot be unboxed to a non-nullable value type.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion

        #region IBimlXmlSerializable Members

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // The element name depends on the parent property, so the same node renders as inputs
            // or outputs.
            var schemaElementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new object[] {schemaElementName});
            this.GetBimlAttributeFragment(builder);
            // The namespace declaration is added only on request; the Parameters child is always
            // rendered with false.
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // A node with no children becomes self-closing, for example <inputs referenceName="a"
            // />; otherwise children are written one indent level deeper before the closing tag.
            if (!this.HasAnyBimlChildNodes()) {
                builder.AppendLine(" />");
            } else {
                builder.AppendLine(">");
                this.GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", new object[] {schemaElementName});
            }
        }


        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
            base.GetBimlAttributeFragment(builder);
            if (ReferenceName != null) {
                // Values are XML-escaped, and null attributes are left out entirely.
                builder.Append(" referenceName=\"{0}\"", new object[] { UnencodedXml.EscapeXmlAttribute(ReferenceName == null ? String.Empty : ReferenceName.ToString()) });
            }
            if (Type != null) {
                builder.Append(" type=\"{0}\"", new object[] { UnencodedXml.EscapeXmlAttribute(Type == null ? String.Empty : Type.ToString()) });
            }

        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
            // The result is true when either the base class or Parameters wrote something;
            // Parameters is written at the indent level the caller passes in.
            var ret = base.GetBimlChildFragment(builder, indentCount);
            if (Parameters != null) {
                ret = true;
                Parameters.GetBimlFragment(builder, indentCount, false);
            }

            return ret;
        }
        protected override bool HasAnyBimlChildNodes() {
            // This must agree with GetBimlChildFragment, or an element with children could be
            // self-closed or an empty element could get an open and close tag.
            return Parameters != null  || base.HasAnyBimlChildNodes();
        }

        #endregion
        #endregion
        #endregion
    }
}
#endregion

#pragma warning restore
