/*
 * Models a dataset node in the Biml syntax tree that adds one reference, LinkedService, to a
 * linked-service node on top of the relational dataset base. Parsing records the LinkedServiceName
 * attribute as an unbound binding, and BindReference later resolves it through a scoped
 * symbol-table search. The resolved node is then assigned through the property setter, which keeps
 * Reference/Unreference calls on the target paired. XML mapping updates and the Biml fragment
 * write the reference by its least qualified name, while the JSON output writes its Guid. Copy,
 * merge, duplication, structural equality and validation each handle this one property after
 * delegating to the base class.
 */
namespace Ixvatro.Languages.Biml.DataFactory {
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Design;
    using Ixvatro.Flow.FlowFramework.Design.Collections;
    using Ixvatro.Flow.FlowFramework.Design.Serialization;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Native;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;
    public class AstAdfMagnetoDatasetNode : AstAdfRelationalDatasetBaseNode {
        /// <summary>
        /// Backing field for LinkedService; only the setter assigns it, so every change also moves
        /// this node's reference registration from the old target to the new one.
        /// </summary>
        AstAdfMagnetoLinkedServiceNode _linkedService;

        public AstAdfMagnetoDatasetNode(IFrameworkItem parentItem) : 
                base(parentItem) {
            InitializeAstNode();
        }

        /// <summary>
        /// Maps the singleton property to the LinkedServiceName attribute in markup.
        /// </summary>
        [AstXNameBinding("LinkedServiceName", PropertyRole.Singleton, SchemaType.Attribute, false)]
        public AstAdfMagnetoLinkedServiceNode LinkedService {
            get {
                return this._linkedService;
            }

            set {
                // When the node is read-only and the global override flag is off, the assignment
                // is silently ignored.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false))) {
                    // With the change-event infrastructure disabled, the value is swapped and
                    // reference bookkeeping adjusted, but no property-changed notification is
                    // raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        bool different = (this._linkedService != value);
                        if ((different && (this._linkedService != null))) {
                            // Assigning the same instance skips both Unreference and Reference, so
                            // the target's referrer list never gets a duplicate or a premature
                            // removal.
                            this._linkedService.Unreference(this, "LinkedService");
                        }

                        this._linkedService = value;
                        if ((different && (this._linkedService != null))) {
                            this._linkedService.Reference(this, "LinkedService");
                        }

                    }
                    else {
                        if ((this._linkedService != value)) {
                            if ((this._linkedService != null)) {
                                this._linkedService.Unreference(this, "LinkedService");
                            }

                            // The old value is kept so the change event can carry both the
                            // previous and the new reference.
                            AstAdfMagnetoLinkedServiceNode oldValue = this._linkedService;
                            this._linkedService = value;
                            if ((this._linkedService != null)) {
                                this._linkedService.Reference(this, "LinkedService");
                            }

                            // The base change event fires first, then the optional notification
                            // target is told a singleton property changed.
                            base.VulcanOnPropertyChanged("LinkedService", oldValue, this._linkedService);
                            if ((this.PropertyChangeNotificationTarget != null)) {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LinkedService"));
                            }

                        }

                        ;
                    }

                    ;
                }

            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Only LinkedService is answered here; every other name falls through the base chain.
            if ((propertyName == "LinkedService")) {
                return this.LinkedService;
            }

            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            base.CopyFrom(frameworkItem, unboundReferences);
            // When the source is of another type, only base properties are copied and
            // LinkedService keeps its current value.
            AstAdfMagnetoDatasetNode typedOther = (frameworkItem as AstAdfMagnetoDatasetNode);
            if ((typedOther != null)) {
                this.LinkedService = typedOther.LinkedService;
            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // The source's pending bindings are read first; below they decide whether a null
            // LinkedService means "cleared" or "not yet bound".
            HashSet<BindingItem> bindingItems = unboundReferences[frameworkItem];
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            AstAdfMagnetoDatasetNode typedOther = (frameworkItem as AstAdfMagnetoDatasetNode);
            if ((typedOther != null)) {
                // A null source value clears this node only when no LinkedService binding is
                // pending for the source. For example, a source parsed with
                // LinkedServiceName="Svc1" but not yet bound has a null value and a pending item,
                // so this node keeps its own reference.
                if ((typedOther.LinkedService == null)) {
                    if ((bindingItems.Any(delegate (BindingItem item) {
                                return (item.PropertyName == "LinkedService");
                            }) == false)) {
                        this.LinkedService = null;
                    }

                }
                else {
                    this.LinkedService = typedOther.LinkedService;
                }

            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            // Nothing is written until the XML mapping is complete; the base emits its own
            // properties first, and only an action on LinkedService rewrites the attribute.
            if (this.XmlMapping.IsMappingComplete) {
                base.EmitXmlForAction(action);
                if ((action.PropertyName == "LinkedService")) {
                    this.LinkedService_EmitSingletonXml();
                }

            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            if (this.XmlMapping.IsMappingComplete) {
                base.EmitXmlForProperty(propertyName, index);
                if ((propertyName == "LinkedService")) {
                    this.LinkedService_EmitSingletonXml();
                }

            }

        }

        /// <summary>
        /// Synchronises the LinkedServiceName attribute on the mapped element: removed when the
        /// reference is null, otherwise set to the linked service's least qualified name relative
        /// to this node. If the mapped object is not an element, nothing changes.
        /// </summary>
        private void LinkedService_EmitSingletonXml() {
            XElement element = (this.XmlMapping.GetXObject() as XElement);
            if ((element != null)) {
                if ((this.LinkedService == null)) {
                    XAttribute attribute = element.Attribute(XName.Get("LinkedServiceName"));
                    if ((attribute != null)) {
                        attribute.Remove();
                    }

                }
                else {
                    XName name = XName.Get("LinkedServiceName");
                    element.SetAttributeValue(name, ((this.LinkedService == null) ? string.Empty : XmlEmitter.GetLeastQualifiedName(this.LinkedService, this)));
                }

            }

        }

        private void InitializeAstNode() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter) {
            base.Validate(validationReporter);
            // A missing reference is reported as MissingRequiredAttribute unless a
            // PropertyNotCompletedProperly error for this same node and property already exists,
            // so one problem yields one error.
            if (((this.LinkedService == null) 
                        && validationReporter.Errors.Any(delegate (ValidationItem error) {
                            return ((error.ValidationCode == ValidationCode.PropertyNotCompletedProperly) 
                                        && (error.InvalidItem == this)) 
                                        && (error.PropertyName == "LinkedService");
                        }) == false)) {
                validationReporter.Report(this, "LinkedService", "LinkedServiceName", Severity.Error, ValidationCode.MissingRequiredAttribute, "Required property \'LinkedService\' was not supplied for \'" + this.ItemLabel + "\'.", "Supply a value for \'LinkedService\'. In Biml, supply the corresponding \'LinkedServiceName\' attr" +
                            "ibute.");
            }

        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // Bindings from this node are resolved within its own scope boundary only.
            return new List<IScopeBoundary>() {
                        this.ScopeBoundary};
        }

        public override IFrameworkItem Duplicate() {
            // The shorter Duplicate overloads all funnel into the four-argument form, defaulting
            // to the current parent and a fresh mapping.
            return this.Duplicate(this.ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The symbol table fills duplicateMapping with source-to-copy pairs, including one for
            // this node, which DuplicateInto and the return statement both index.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The base copy runs before this check; a null target or one not of this type or a
            // subclass then raises ArgumentException.
            if (((targetItem == null) 
                        || (typeof(AstAdfMagnetoDatasetNode).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            AstAdfMagnetoDatasetNode typedTargetItem = ((AstAdfMagnetoDatasetNode)(targetItem));
            if ((this.LinkedService == null)) {
                typedTargetItem.LinkedService = null;
            }
            else {
                // If the linked service was also duplicated in this operation, the copy points at
                // its duplicate; otherwise it shares the original. Duplicating a whole data
                // factory maps both nodes, while duplicating only the dataset keeps the original
                // service.
                if (duplicateMapping.ContainsKey(this.LinkedService)) {
                    typedTargetItem.LinkedService = ((AstAdfMagnetoLinkedServiceNode)(duplicateMapping[this.LinkedService]));
                }
                else {
                    typedTargetItem.LinkedService = this.LinkedService;
                }

            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // Creates an empty node that carries only the XML mapping names; LinkedService and
            // other values are filled later by DuplicateInto.
            return new AstAdfMagnetoDatasetNode(parentItem) {
                    XmlMapping = {
                            PropertyName = this.XmlMapping.PropertyName,
                            XmlElementName = this.XmlMapping.XmlElementName}};
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null reference is written only when includeNullValues is set; otherwise the linked
            // service's Guid is written as a string. Any output sets includeLeadingComma so the
            // next property is comma-prefixed, e.g. with camelCaseNames and a pending comma:
            // ,"linkedService": "<guid>".
            if ((this.LinkedService == null)) {
                if (includeNullValues) {
                    builder.AppendFormat("{0}\"{1}\": null", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "linkedService" : "LinkedService"));
                    includeLeadingComma = true;
                }

            }
            else {
                builder.AppendFormat("{0}\"{1}\": \"{2}\"", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "linkedService" : "LinkedService"), this.LinkedService.Guid);
                includeLeadingComma = true;
            }

        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Only the exact top-level path LinkedServiceName maps to the LinkedService property;
            // any path containing a slash or any other name goes to the base lookup.
            if (((input.IndexOf("/", System.StringComparison.Ordinal) < 0) 
                        && (input == "LinkedServiceName"))) {
                return typeof(AstAdfMagnetoDatasetNode).GetProperty("LinkedService");
            }

            return AstAdfRelationalDatasetBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // The Datasets collection of AstAdfDataFactoryNode is the only listed parent property
            // for this node type.
            return new List<PropertyInfo>() {
                        typeof(AstAdfDataFactoryNode).GetProperty("Datasets")};
        }

        public override bool StructureEquals(object value) {
            AstAdfMagnetoDatasetNode typedValue = (value as AstAdfMagnetoDatasetNode);
            return ((typedValue != null) 
                        && this.StructureEquals(typedValue));
        }

        private bool StructureEquals(AstAdfMagnetoDatasetNode value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }

            // References are compared by identity, so two datasets pointing at distinct but
            // structurally equal linked services are not equal.
            if ((this.LinkedService != value.LinkedService)) {
                return false;
            }

            return true;
        }

        public static string FriendlyTypeNameStatic {
            get {
                return "AdfMagnetoDataset";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Adds a (this, "LinkedService", target) entry to the base's list when the reference is
        /// set, so callers see this reference together with its property name.
        /// </summary>
        public override IEnumerable<Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            List<Tuple<IFrameworkItem, string, IReferenceableItem>> returnValue = new List<Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if ((this.LinkedService != null)) {
                returnValue.Add(new Tuple<IFrameworkItem, string, IReferenceableItem>(this, "LinkedService", this.LinkedService));
            }

            return returnValue;
        }

        protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
            // The attribute is not resolved here: it becomes a BindingItem in the context's
            // unbound references, bound later once all nodes exist, and returning skips the base
            // parser.
            if ((attribute.Name == "LinkedServiceName")) {
                BindingItem unboundReference = new BindingItem("LinkedService", this.FriendlyTypeName, context.LanguageSettings.AddToHeadOfCollectionByDefault, context.DisableXObjectRebinding, attribute, this, context.BimlFile);
                context.UnboundReferences.Add(unboundReference);
                return;
            }

            base.ParseAttribute(attribute, context);
        }

        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding) {
            if ((propertyName == "LinkedService")) {
                // The name is looked up from this node's scope and accepted only as an
                // AstAdfMagnetoLinkedServiceNode; a miss falls through to the base, whose result
                // is returned.
                AstAdfMagnetoLinkedServiceNode astReferenceItem = (symbolTable.ScopedSearch(value, this, typeof(AstAdfMagnetoLinkedServiceNode), false) as AstAdfMagnetoLinkedServiceNode);
                if ((astReferenceItem != null)) {
                    this.LinkedService = astReferenceItem;
                    return true;
                }

            }

            return base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, value, index, disableXObjectRebinding);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void ForceNull(string propertyName, int collectionIndex) {
            // After clearing LinkedService the base still runs, since it receives every property
            // name.
            if ((propertyName == "LinkedService")) {
                this.LinkedService = null;
            }

            base.ForceNull(propertyName, collectionIndex);
        }

        /// <summary>
        /// No defaults are defined at this level; lookups are answered by the base, and the generic
        /// form casts that result to T.
        /// </summary>
        public new static object GetDefaultValue(string propertyName) {
            return AstAdfRelationalDatasetBaseNode.GetDefaultValue(propertyName);
        }

        public new static T GetDefaultValue<T>(string propertyName) {
            return ((T)(AstAdfMagnetoDatasetNode.GetDefaultValue(propertyName)));
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // Attributes are written inline; with no child nodes the element self-closes,
            // otherwise children go at indentCount + 1 and the closing tag at the original indent.
            string schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
            base.GetBimlAttributeFragment(builder);
            // The attribute is always written; a null reference produces an empty
            // LinkedServiceName value.
            builder.Append(" LinkedServiceName=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.LinkedService == null ? string.Empty : XmlEmitter.GetLeastQualifiedName(this.LinkedService, this)));
        }
    }
}
