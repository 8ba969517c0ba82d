using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model {
    #region AstNode

    [AstDoNotEmitXmlSchemaType]
    public abstract class AstNode : VulcanNotifyPropertyChanged, IBindableItem, IXObjectMappingProvider, IFrameworkItem, INotifyPropertyChanged, IValidationInfo, IDataErrorInfo, IVulcanCollectionParent, IVulcanNotifyPropertyChanged, IPropertyChangeNotificationTarget {
        #region Constructors

        /// <summary>
        /// Default Constructor used by derived objects
        /// </summary>
        /// <param name="parentItem">Argument that provides references to the object that owns this object.</param>
        protected AstNode(IFrameworkItem parentItem) {
            // Must run first: the ParentItem assignment below raises change notifications and
            // recomputes ScopeBoundary, and those see a node whose Guid and UserDefinedItems
            // already exist.
            InitializeAstNode();

            // Every node starts with a mapping to no XObject at index -1. InstantiateForMerge may
            // later clear its XPath.
            XmlMapping = new XmlMapping(this, null, -1);

            // IsScopeImported is still false at this point, so the scope boundary is always
            // derived from the parent during construction.
            ParentItem = parentItem;

            // A node built without a parent has no BimlFile until one is assigned. A parented node
            // starts in its parent's file.
            if(parentItem != null) {
                BimlFile = parentItem.BimlFile;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Notification provided by the binding engine that allows an object to prepare for merge.
        /// </summary> 
        public void PreviewRebindReplacementToCollection(IEnumerable<IFrameworkItem> newItems) { }

        /// <summary>
        /// Notification provided by the binding engine that allows an object to respond to a merge.
        /// </summary> 
        public void RebindReplacementToCollection(IEnumerable<IFrameworkItem> newItems) { }

        /// <summary>
        /// Notification provided by the binding engine that allows an object to respond to beginning a local merge.
        /// e.g. When 2 Biml files are combined when using <MetadataBimlFile />
        /// </summary> 
        /// <param name="addToHeadOfCollections"></param>
        public void TransformerNotifyLocalMerging(bool addToHeadOfCollections, bool automaticallyCreatePaths) { }

        /// <summary>
        /// Notification provided by the binding engine that allows an object to respond to completing a local merge.
        /// e.g. When 2 Biml files are combined when using <MetadataBimlFile />
        /// </summary>
        /// <param name="transformerPath">The transformer path that was merged.</param>
        /// <param name="addToHeadOfCollections"></param>
        public void TransformerNotifyLocalMerged(string transformerPath, bool addToHeadOfCollections, bool automaticallyCreatePaths) { }

        /// <summary>
        /// Notification to ensure that necessary objects are populated.
        /// </summary> 
        public void EnsureUserDefinedItemsArePopulatedForDuplication(IFrameworkItem currentDefinedNode) {
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual object GetPropertyValue(string propertyName)
        {
            return (null);
        }

        /// <summary>
        /// Notification handler for when the PropertyChanged event is triggered by a singleton type.
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="e">The PropertyChangedEventArgs that contains the event information.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void NotifySingletonPropertyChanged(object sender,PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Notification handler for when CollectionChanged is triggered.
        /// </summary> 
        /// <param name="sender">The VulcanCollection that triggered the event.</param>
        /// <param name="propertyName">The name of the Collection property.</param>
        /// <param name="e">The ColectionChanged event arguments that contains the event information.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Copies the FrameworkItem into this object
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
        }

        /// <summary>
        /// Merges the FrameworkItem into this FrameworkItem
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            HashSet<BindingItem> set = unboundReferences[frameworkItem];

            // Bound XObjects are merged first; then every pending binding recorded for the source
            // item is redirected to this node. A frameworkItem with no entry in unboundReferences
            // depends on that indexer's behaviour.
            if (mergeBoundXObjects) {
                Ixvatro.Flow.FlowFramework.Engine.Utility.MergeBoundXObjects(frameworkItem, this);
            }

            foreach (BindingItem bindingItem in set) {
                bindingItem.ParentItem = this;
            }
        }

        /// <summary> 
        /// Emits the specified XmlActionNode to produce properly structured XML nodes. 
        /// </summary> 
        /// <param name="action">Action to execute</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void EmitXmlForAction(AstEnginePropertyAction action) { }

        /// <summary>
        /// Emits the specified Element current at the specified propertyName and index.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">The index.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void EmitXmlForProperty(string propertyName, int index) { }

        private void InitializeAstNode() {
            UserDefinedItems = new List<IFrameworkItem>();
            Guid = Guid.NewGuid();
        }

        /// <summary>
        /// Called by the engine to instantiate an instance of the specified node type and assign it to the specified parent item.  This method should rarely be used by user code.
        /// </summary>
        /// <param name="type">The Type of AST object to instantiate.</param>
        /// <param name="parentItem">The parent AST object, if any.</param>
        /// <returns>A new AST node</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static AstNode Instantiate(Type type, IFrameworkItem parentItem) {
            if (type == typeof(ElementType)) {
                return new ElementType(parentItem);
            }
            if (type == typeof(PropertyType)) {
                return new PropertyType(parentItem);
            }
            if (type == typeof(AnnotationType)) {
                return new AnnotationType(parentItem);
            }
            if (type == typeof(AnnotationReferenceType)) {
                return new AnnotationReferenceType(parentItem);
            }
            if (type == typeof(RelationshipType)) {
                return new RelationshipType(parentItem);
            }
            if (type == typeof(ReferencesType)) {
                return new ReferencesType(parentItem);
            }
            if (type == typeof(Metadata)) {
                return new Metadata(parentItem);
            }
            if (type == typeof(DataSchemaModel)) {
                return new DataSchemaModel(parentItem);
            }
            if (type == typeof(PositionType)) {
                return new PositionType(parentItem);
            }
            if (type == typeof(Entry)) {
                return new Entry(parentItem);
            }
            if (type == typeof(Value)) {
                return new Value(parentItem);
            }
            if (type == typeof(CustomData)) {
                return new CustomData(parentItem);
            }
            if (type == typeof(HeaderType)) {
                return new HeaderType(parentItem);
            }
            if (type == typeof(Unattached)) {
                return new Unattached(parentItem);
            }
            if (type == typeof(ModelType)) {
                return new ModelType(parentItem);
            }
            if (type == typeof(DacOriginPackageProperties)) {
                return new DacOriginPackageProperties(parentItem);
            }
            if (type == typeof(DacOriginOperation)) {
                return new DacOriginOperation(parentItem);
            }
            if (type == typeof(DacOriginServer)) {
                return new DacOriginServer(parentItem);
            }
            if (type == typeof(ObjectCounts)) {
                return new ObjectCounts(parentItem);
            }
            if (type == typeof(DacOriginExportStatistics)) {
                return new DacOriginExportStatistics(parentItem);
            }
            if (type == typeof(DacOriginChecksums)) {
                return new DacOriginChecksums(parentItem);
            }
            if (type == typeof(Checksum)) {
                return new Checksum(parentItem);
            }
            if (type == typeof(DacOrigin)) {
                return new DacOrigin(parentItem);
            }
            if (type == typeof(OperationTypeProperty)) {
                return new OperationTypeProperty(parentItem);
            }
            if (type == typeof(OperationType)) {
                return new OperationType(parentItem);
            }
            if (type == typeof(OperationsType)) {
                return new OperationsType(parentItem);
            }
            if (type == typeof(DacType)) {
                return new DacType(parentItem);
            }

            // Fallback for types not listed above. GetConstructor finds only a public instance
            // constructor taking exactly one IFrameworkItem. If there is none, null is returned
            // rather than thrown, so callers must check for it. A type that has such a constructor
            // but does not derive from AstNode fails the cast with InvalidCastException.
            ConstructorInfo constructor = type.GetConstructor(new[] { typeof(IFrameworkItem) });
            if (constructor != null) {
                return (AstNode)constructor.Invoke(new object[] { parentItem });
            }

            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected static AstNode InstantiateForMerge(Type type, IFrameworkItem parentItem, BimlFile bimlFile, bool forceDisableIncrementalChangeTracking) {
            // Instantiate can return null for an unknown type. Every setting below is then skipped
            // and null is returned to the caller.
            AstNode node = Instantiate(type, parentItem);

            if (node != null) {
                node.ForceDisableIncrementalChangeTracking = forceDisableIncrementalChangeTracking;

                if (bimlFile != null) {
                    // When the file cannot emit XML incrementally, the XPath is cleared so the new
                    // node keeps no path into the source document.
                    if (!bimlFile.SupportIncrementalXmlEmission) {
                        node.XmlMapping.XPath = null;
                    }

                    node.BimlFile = bimlFile;

                    var emittableNode = node as IEmittableAstNode;
                    if (emittableNode != null) {
                        // As in UpdateEmittableNode, a file whose EmitType is Unknown clears the
                        // Emit flag.
                        switch (bimlFile.EmitType) {
                            case XmlIRDocumentType.ConnectionManager:
                                emittableNode.Emit = true;
                                break;
                            case XmlIRDocumentType.Unknown:
                            case XmlIRDocumentType.ConfigurationMetadata:
                                emittableNode.Emit = false;
                                break;
                            case XmlIRDocumentType.Project:
                                emittableNode.Emit = false;
                                break;
                            default:
                                throw new NotImplementedException(string.Format(CultureInfo.InvariantCulture, "Document Type {0} is not supported.", bimlFile.EmitType));
                        }
                    }
                }
            }

            return node;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void Validate(ValidationReporter validationReporter) {
        }

        /// <summary>
        /// Returns a collection of all IFrameworkItems that this object has created that aren't expressly created thru Merging or Retargeting.
        /// Items returned by this method are considered internal to this object.
        /// </summary>
        /// <returns>A collection of all IFrameworkItems that were defined with this element, but not thru Merging or Retargeting.</returns>
        public virtual VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            // Returns a fresh collection on each call, so changing the result never alters
            // UserDefinedItems.
            VulcanCollection<IFrameworkItem> definedItems = new VulcanCollection<IFrameworkItem>();
            foreach (IFrameworkItem frameworkItem in UserDefinedItems) {
                definedItems.Add(frameworkItem);
            }

            return definedItems;
        }

        /// <summary>
        /// Returns the LocalName of the XML Schema object associated with this AST node.
        /// </summary>
        /// <returns>LocalName of the XML Schema object</returns>
        public virtual string GetSchemaLocalName() {
            return "AstNode";
        }

        /// <summary>
        /// Gets a collection of IScopeBoundaries that need to be bound to for BindReference() to succeed.
        /// </summary>
        /// <returns>An IEnumerable containing the ScopeBoundary of this element.</returns>
        public virtual IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            // Base nodes bind only within their own scope boundary. If ScopeBoundary is null, the
            // list holds a single null entry.
            return (new List<IScopeBoundary> { ScopeBoundary });
        }

        /// <summary>
        /// Abstract convenience method that Duplicates this element.
        /// </summary>
        /// <returns>The duplicated element with no parent.</returns>
        /// <exception cref="T:System.NotSupportedException">Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "This exception should not be converted to a validation error")]
        public virtual IFrameworkItem Duplicate() {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Abstract convenience method that Duplicates this element.
        /// </summary>
        /// <returns>The duplicated element with no parent.</returns>
        /// <exception cref="T:System.NotSupportedException">Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "This exception should not be converted to a validation error")]
        public virtual IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "This exception should not be converted to a validation error")]
        public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Abstract convenience method that Duplicates this element.
        /// </summary>
        /// <returns>The duplicated element with no parent.</returns>
        /// <exception cref="T:System.NotSupportedException">Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "This exception should not be converted to a validation error")]
        public virtual IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Abstract convenience method that Duplicates this element into a existing target node.
        /// </summary>
        /// <exception cref="T:System.ArgumentException">targetItem</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "FxCop doesn't use VulcanValidateArgument, so this will fire validation warnings.")]
        public virtual void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // Only AstNode targets are accepted, and a null target is reported as
            // ArgumentException as well. The target is detached from any BimlFile so the copy does
            // not count as part of the source file.
            if ((targetItem == null) || !typeof(AstNode).IsAssignableFrom(targetItem.GetType())) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            
            ((AstNode)targetItem).BimlFile = null;
        }


        /// <summary>
        /// Abstract convenience method that makes a shell copy of this item and sets the parent.  
        /// </summary>
        /// <returns>The duplicated element with no parent.</returns>
        /// <exception cref="T:System.NotSupportedException">Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.</exception>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }

        /// <summary>
        /// Produces a JSON-serialized representation of the current instance with default formatting.
        /// </summary>
        /// <returns>A JSON-serialized representation of the instance.</returns>
        public string GetJson() {
            return GetJson(false, false, false, false, false);
        }

        /// <summary>
        /// Produces a JSON-serialized representation of the current instance with default formatting for external consumption.
        /// </summary>
        /// <returns>A JSON-serialized representation of the instance.</returns>
        public string GetExternalJson() {
            StringBuilder builder = new StringBuilder();
            bool x = false;
            // External form: camelCase names, object type included, but no Guid and no scoped
            // names. The leading-comma flag starts false so the first member has no comma.
            GetJson(builder, ref x, false, false, true, false, false, false, false);
            return builder.ToString();
        }

        /// <summary>
        /// Produces a JSON-serialized representation of the current instance with formatting based on the provided boolean flags.
        /// </summary>
        /// <param name="camelCaseNames">If true, names will be serialized in camelCase.</param>
        /// <param name="includeObjectType">If true, the object type will be serialized as a property.</param>
        /// <param name="includeDefaultValues">If true, will serialize values that have not been explicity set.</param>
        /// <param name="includeNullValues">If true, will serialize properties that are set to the default Null value.</param>
        /// <param name="includeEmptyCollections">If true, will serialize properties on classes that are are set to an empty collection.</param>
        /// <returns>A JSON-serialized representation of the instance.</returns>
        public string GetJson(bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            StringBuilder builder = new StringBuilder();
            bool x = false;
            GetJson(builder, ref x, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            return builder.ToString();
        }

        /// <summary>
        /// Produces a JSON-serialized representation of the current instance with formatting based on the provided boolean flags.
        /// </summary>
        /// <param name="builder">The StringBuilder instance to serialize to.</param>
        /// <param name="includeLeadingComma">If true, will serialize items in the current context with a preceding comma.</param>
        /// <param name="camelCaseNames">If true, names will be serialized in camelCase.</param>
        /// <param name="includeObjectType">If true, the object type will be serialized as a property.</param>
        /// <param name="includeDefaultValues">If true, will serialize values that have not been explicity set.</param>
        /// <param name="includeNullValues">If true, will serialize properties that are set to the default Null value.</param>
        /// <param name="includeEmptyCollections">If true, will serialize properties on classes that are are set to an empty collection.</param>
        /// <returns>A JSON-serialized representation of the instance.</returns>
        public string GetJson(StringBuilder builder, ref bool includeLeadingComma, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            bool includeGuid = true;
            bool includeScopedName = true;
            // Guid and scoped names are always included by this overload. The return value is the
            // whole builder, including anything the caller wrote before.
            GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            return builder.ToString();
        }

        /// <summary>
        /// Produces a JSON-serialized representation of the current instance with formatting based on the provided boolean flags.
        /// </summary>
        /// <param name="builder">The StringBuilder instance to serialize to.</param>
        /// <param name="includeLeadingComma">If true, will serialize items in the current context with a preceding comma.</param>
        /// <param name="includeGuid">If true, will serialize a class' Guid.</param>
        /// <param name="includeScopedName">If true, will serialize properties that return a ScopedName value.</param>
        /// <param name="camelCaseNames">If true, names will be serialized in camelCase.</param>
        /// <param name="includeObjectType">If true, the object type will be serialized as a property.</param>
        /// <param name="includeDefaultValues">If true, will serialize values that have not been explicity set.</param>
        /// <param name="includeNullValues">If true, will serialize properties that are set to the default Null value.</param>
        /// <param name="includeEmptyCollections">If true, will serialize properties on classes that are are set to an empty collection.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            if (includeObjectType) {
                string objectType = (camelCaseNames ? "bimlObjectType" : "BimlObjectType");
                // A leading comma is written only when the incoming flag is set. The flag is then
                // set so later members prepend one. For example, with camelCase and both flags on, the
                // output is "bimlObjectType": "Entry", "guid": "..."; the GetType().Name value is
                // inserted without escaping.
                builder.AppendFormat("{0}\"{1}\": \"{2}\"", (includeLeadingComma ? ", " : string.Empty), objectType, GetType().Name);
                includeLeadingComma = true;
            }

            if (includeGuid) {
                string guidName = (camelCaseNames ? "guid" : "Guid");
                // The comma depends on the incoming flag, so a caller that already wrote members
                // must pass true to keep the JSON well formed.
                builder.AppendFormat("{0} \"{1}\": \"{2}\"", (includeLeadingComma ? "," : string.Empty), guidName, Guid);
                includeLeadingComma = true;
            }
        }

        #region Static Property Info Retrieval Methods

        /// <summary>
        /// Gets PropertyInfo from XmlParsePath values.
        /// </summary>
        /// <param name="input">XML Parse Path.</param>
        /// <returns>An ICustomAttributeProvider that provides information about the underlying Property or Type.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            int pathEnd = input.IndexOf("/", StringComparison.Ordinal);

            return null;
        }

        /// <summary>
        /// Gets a collection of PropertyInfo for all AST Properties that could be a parent for this type.
        /// </summary>
        /// <returns>A collection of PropertyInfo that describes the PropertyInfo.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            return (new List<PropertyInfo> {});
        }

        #endregion

        public virtual bool StructureEquals(object value) {
            // Returns false for null or for anything that is not an AstNode. Any two AstNodes are
            // equal at this level, so derived types add their own comparison.
            AstNode node = value as AstNode;
            return node != null && StructureEquals(node);
        }

        private bool StructureEquals(AstNode value) {
            return true;
        }

        #region Events

        /// <summary>
        /// Notification provided when the ScopeBoundary property has changed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event EventHandler<VulcanPropertyChangedEventArgs> ScopeBoundaryChanged;

        #endregion

        #region Fields

        private Dictionary<string, Dictionary<Severity, int>> _errorDictionary;
        private int _errorCount;
        private int _warningCount;
        private int _messageCount;
        private Dictionary<string, object> _objectTag;
        protected bool IsScopeImported;
        private object _errorDictionaryLockObject;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the property change notification target.
        /// </summary>
        /// <value>
        /// The property change notification target.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IPropertyChangeNotificationTarget PropertyChangeNotificationTarget { get; set; }

        /// <summary>
        /// Indicates whether this node cannot be edited because of the state of its Biml file.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override bool IsAstNodeReadOnly {
            get {
                // A node with no file, or with an in-memory-only file, is always editable.
                // Otherwise it is read-only when the file cannot be parsed, has a parse pending,
                // or comes from a template.
                return BimlFile != null && !BimlFile.IsInMemoryOnly && (!BimlFile.IsParseable || BimlFile.IsParsePending || BimlFile.HasTemplate);
            }
        }
        #endregion

        #region User implemented Validation

        /// <summary>
        /// Notification call to user implemented validation logic.  Exceptions are caught by the ValidationEngine.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void CustomValidate(ValidationReporter validationReporter) {
        }
        #endregion

        /// <summary>
        /// Gets a dictionary provided for the explicit use of setting custom properties to this instance at any time by compile-time execution.
        /// </summary>
        public Dictionary<string, object> ObjectTag {
            get {
                // Created on first access and never replaced, so every caller shares one
                // dictionary per node.
                if (_objectTag == null) {
                    _objectTag = new Dictionary<string, object>();
                }

                return _objectTag;
            }
        }

        #region Properties

        private BimlFile _bimlFile = null;
        /// <summary>
        /// Reference to the BimlFile object for this element.
        /// </summary>
        [Browsable(false)]
        public BimlFile BimlFile {
            get { return _bimlFile; }

            set {
                // Compared by reference; assigning the current file again raises no notification.
                if (_bimlFile != value) {
                    var old = _bimlFile;
                    _bimlFile = value;
                    VulcanOnPropertyChanged("BimlFile", old, _bimlFile);
                }
            }
        }

        /// <summary>
        /// Unique identifier of this instance
        /// </summary>
        public Guid Guid { get; private set; }

        /// <summary>
        /// Returns a human readable label for the item.
        /// </summary>
        [Browsable(false)]
        public string ItemLabel {
            get {
                StringBuilder label = new StringBuilder();

                IFrameworkItem frameworkItem = this;

                // Walks upward until the first ancestor with a non-empty ScopedName, which becomes
                // the prefix. For example, an unnamed Value under an unnamed Entry under an item
                // named "T" gives "T.<Unnamed Entry>.<Unnamed Value>". If no ancestor is named,
                // the result is the unnamed labels alone, root first.
                while (frameworkItem != null) {
                    IReferenceableItem referenceableItem = (frameworkItem as IReferenceableItem);
                    if (referenceableItem != null && !string.IsNullOrEmpty(referenceableItem.ScopedName)) {
                        if (label.Length > 0) {
                            // A named node ends the walk at once. If this node itself is named,
                            // its ScopedName alone is returned.
                            return referenceableItem.ScopedName + "." + label.ToString();
                        } else {
                            return referenceableItem.ScopedName;
                        }
                    } else {
                        if (label.Length > 0) {
                            label.Insert(0, '.');
                        }

                        label.Insert(0, string.Format(CultureInfo.InvariantCulture, "<Unnamed {0}>", frameworkItem.FriendlyTypeName));
                    }

                    frameworkItem = frameworkItem.ParentItem;
                }

                return label.ToString();
            }
        }

        /// <summary>
        /// The XML to Object mapping to the XML node that was used to create this object.
        /// Can be null if the node is emitted only items such as Metadata, On<Event>Element, and Scripts.
        /// </summary>
        [Browsable(false)]
        [AstUndoIneligibleProperty]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public XmlMapping XmlMapping { get; set; }

        /// <summary>
        /// A token that is used to force disabling of incremental change tracking.
        /// </summary>
        [Browsable(false)]
        [AstUndoIneligibleProperty]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ForceDisableIncrementalChangeTracking { get; set; }

        /// <summary>
        /// A list of IFrameworkItems that were defined (not transformed) within this context.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IList<IFrameworkItem> UserDefinedItems { get; private set; }

        /// <summary>
        /// Reference to the parent item of this object if the object was not directly under the root node.
        /// </summary>
        [Browsable(false)]
        public IXObjectMappingProvider ParentXObjectMappingProvider {
            get { return ParentItem; }
        }

        /// <summary>
        /// Returns reference to the BimlFile object for this element.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Ixvatro.Utility.Files.IFlowFile FlowFile {
            get {
                return BimlFile;
            }
        }

        private IFrameworkItem _parentItem = null;
        /// <summary>
        /// Reference to the parent object of this object.
        /// </summary>
        [Browsable(false)]
        public IFrameworkItem ParentItem {
            get { return _parentItem; }

            set {
                // Compared by reference; assigning the same parent again neither notifies nor
                // recomputes the scope boundary.
                if (_parentItem != value) {
                    var old = _parentItem;
                    _parentItem = value;
                    VulcanOnPropertyChanged("ParentItem", old, _parentItem);

                    // When the scope has been imported, reparenting keeps the current
                    // ScopeBoundary. Otherwise the boundary is recomputed as the nearest
                    // IScopeBoundary strictly above this node, which may become null.
                    if (!IsScopeImported) {
                        ScopeBoundary = this.FirstParent<IScopeBoundary>();
                    }
                }
            }
        }

        private IScopeBoundary _scopeBoundary = null;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual IScopeBoundary ScopeBoundary {
            get { return _scopeBoundary; }

            protected set {
                if (_scopeBoundary != value) {
                    var old = _scopeBoundary;
                    _scopeBoundary = value;
                    VulcanOnPropertyChanged("ScopeBoundary", old, _scopeBoundary);
                    // The generic property-changed notification is raised before the dedicated
                    // ScopeBoundaryChanged event, and both carry the same old and new values.
                    OnScopeBoundaryChanged(old, _scopeBoundary);
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ISymbolTableProvider SymbolTableProvider {
            get {
                return this.FirstThisOrParent<ISymbolTableProvider>();
            }
        }

        /// <summary>
        /// Recursively finds the first occurrence of the specified AST node type.
        /// </summary>
        /// <typeparam name="TAstNode">The type of AST node to expect and accept.</typeparam>
        /// <returns>The desired node, if any exists above it in the hierarchy.</returns>
        public TAstNode FirstParent<TAstNode>() where TAstNode : class {
            // Starts from the parent, so this node itself is never returned. A parentless node
            // always yields null.
            return ((ParentItem != null) ? (ParentItem.FirstThisOrParent<TAstNode>()) : (default(TAstNode)));
        }

        public TAstNode FirstParent<TAstNode>(Type attributeType) where TAstNode : class {
            return ((ParentItem != null) ? (ParentItem.FirstThisOrParent<TAstNode>(attributeType)) : (default(TAstNode)));
        }

        /// <summary>
        /// Recursively finds the first occurrence of the specified AST node type.
        /// </summary>
        /// <typeparam name="TAstNode">The type of AST node to expect and accept.</typeparam>
        /// <returns>The desired node, if any exists in this object or above it in the hierarchy.</returns>
        public TAstNode FirstThisOrParent<TAstNode>() where TAstNode : class {
            return FirstThisOrParent<TAstNode>(null);
        }

        /// <summary>
        /// Provides an estimation of the number of edges on the tree this node belongs to.
        /// </summary>
        /// <returns>The TreeDepth.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public int TreeDepth {
            get {
                int depth = 0;
                IFrameworkItem parentItem = this;
                // Counts nodes, not edges, and includes this node. A root gives 1, its child 2,
                // and so on.
                while (parentItem != null) {
                    depth++;
                    parentItem = parentItem.ParentItem;
                }
                return depth;
            }
        }

        /// <summary>
        /// Determines if a provided ancestor is a direct ancestor of this node based on reference comaprison
        /// of all nodes in the hierarchy.
        /// </summary>
        public bool IsDirectAncestor(IFrameworkItem ancestor) {
            IFrameworkItem node = this;

            while (node != null) {
                // Comparison is by reference. Every node counts as its own ancestor.
                if (node == ancestor) {
                    return true;
                }
                node = node.ParentItem;
            }

            return false;
        }

        /// <summary>
        /// Distance from this node to the provided node.  Will return 0 if the nodes are the same.
        /// </summary>
        public int AncestorDistance(IFrameworkItem relative) {
            int ancestorDistance = 0;
            
            // Both chains are first lifted to the same depth, then stepped upward together until
            // they meet. The count is the steps taken after levelling. For example, with this at
            // depth 5 and a sibling of its parent at depth 4, this is lifted once and one more
            // shared step reaches the common parent, giving 1. A relative that is an ancestor of
            // this node, or this node itself, gives 0. For nodes in separate trees both chains
            // reach null together, so the count equals the levelled depth. A null relative throws.
            int thisDepth = TreeDepth;
            int relativeDepth = relative.TreeDepth;

            IFrameworkItem thisAdvanceNode = this;
            IFrameworkItem relativeAdvanceNode = relative;

            while (thisDepth > relativeDepth) {
                thisDepth--;
                thisAdvanceNode = thisAdvanceNode.ParentItem;
            }

            while (relativeDepth > thisDepth) {
                relativeDepth--;
                relativeAdvanceNode = relativeAdvanceNode.ParentItem;
            }

            while (thisAdvanceNode != relativeAdvanceNode) {
                ancestorDistance++;
                thisAdvanceNode = thisAdvanceNode.ParentItem;
                relativeAdvanceNode = relativeAdvanceNode.ParentItem;
            }

            return ancestorDistance;
        }

        public TAstNode FirstThisOrParent<TAstNode>(Type attributeType) where TAstNode : class {
            IFrameworkItem e = this;

            while (e != null) {
                var node = e as TAstNode;
                if (node != null) {
                    // With an attribute type, a node of the right type is returned only if
                    // CommonUtility.HasProperty accepts its runtime type for that attribute type;
                    // otherwise the search continues upward.
                    if (attributeType == null || CommonUtility.HasProperty(node.GetType(), attributeType)) {
                        return node;
                    }
                }
                e = e.ParentItem;
            }
            return default(TAstNode);
        }

        /// <summary>
        /// Recursively finds all the child objects and their children in a tree structure.
        /// </summary>
        /// <returns>An IEnumerable that contains this node and all of its children.</returns>
        public IEnumerable<IFrameworkItem> AllDefinedSuccessors() {
            return AllDefinedSuccessors(true);
        }
        /// <summary>
        /// Recursively finds all the child objects and their children in a tree structure.
        /// </summary>
        /// <param name="includeCurrentNode">Determines whether or not to include the current node in the scan.</param>
        /// <returns>An IEnumerable that contains all of the children.</returns>
        public IEnumerable<IFrameworkItem> AllDefinedSuccessors(bool includeCurrentNode) {
            // Depth-first walk over DefinedAstNodes, so items added only through merging or
            // retargeting are visited only if a derived type reports them there.
            return new GraphEnumerable<IFrameworkItem, IFrameworkItem>(this, GraphSearchAlgorithm.DepthFirst, item => item.DefinedAstNodes(), includeCurrentNode);
        }

        /// <summary>
        /// Gets a Biml string that represents all the Biml that this ASTNode is responsible for emitting.
        /// </summary>
        /// <returns>A Biml string node that represents all of the data produced by this ASTNode and its children.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string EmitAllXml() {
            CulturedStringBuilder allXmlBuilder = new CulturedStringBuilder();
            // Emission starts at indent 0 and carries no default namespace.
            GetBimlFragment(allXmlBuilder, 0, false);
            return allXmlBuilder.ToString();
        }

        #region Notification Event Raisers

        protected void OnNotificationTargetPropertyChanged(string propertyName) {
            // Does nothing when no notification target is set.
            if (PropertyChangeNotificationTarget != null) {
                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the ScopeBoundaryChanged event.
        /// </summary>
        /// <param name="oldValue">Old IScopeBoundary value.</param>
        /// <param name="newValue">New IScopeBoundary value.</param>
        protected void OnScopeBoundaryChanged(IScopeBoundary oldValue, IScopeBoundary newValue) {
            if (ScopeBoundaryChanged != null) {
                ScopeBoundaryChanged(this, new VulcanPropertyChangedEventArgs("ScopeBoundary", oldValue, newValue));
            }
        }

        public virtual bool IsInBrokenLiveBimlScript { get { return false; } set { } }

        #endregion

        #region Notification Event Wrappers

        protected void AddParseableChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler) {
            // When the changed-event infrastructure is disabled, nothing is subscribed or
            // recorded, and the matching Remove call is likewise a no-op.
            if (!DisableAllChangedEventInfrastructure) {
                if (_parseableChangedListeners == null) {
                    _parseableChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>>();
                }

                // The listener is weak, and it is kept in a local list so the matching Remove call
                // can find the same instance to pass to the event manager.
                var listener = new Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>(source, handler);
                _parseableChangedListeners.Add(listener);
                Ixvatro.Flow.FlowFramework.EventManager.ParseableChangedEventManager.AddListener(source, listener);
            }
        }

        protected void RemoveParseableChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_parseableChangedListeners != null) {
                    // Matches both the source and the handler and takes the most recent
                    // registration. Registering the same pair twice needs two removals, and a pair
                    // never added is ignored.
                    var listener = _parseableChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
                    if (listener != null) {
                        _parseableChangedListeners.Remove(listener);
                        Ixvatro.Flow.FlowFramework.EventManager.ParseableChangedEventManager.RemoveListener(source, listener);
                    }
                }
            }
        }

        protected void AddScopeBoundaryChangedEventListener(IFrameworkItem source, EventHandler<VulcanPropertyChangedEventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_scopeBoundaryChangedListeners == null) {
                    _scopeBoundaryChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs>>();
                }

                // Same scheme as the parseable listeners: a weak listener recorded locally so
                // removal can find the exact instance.
                var listener = new Ixvatro.Utility.EventListener.WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs>(source, handler);
                _scopeBoundaryChangedListeners.Add(listener);
                Ixvatro.Flow.FlowFramework.EventManager.ScopeBoundaryChangedEventManager.AddListener(source, listener);
            }
        }

        protected void RemoveScopeBoundaryChangedEventListener(IFrameworkItem source, EventHandler<VulcanPropertyChangedEventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_scopeBoundaryChangedListeners != null) {
                    // Removes only the latest matching registration for this source and handler.
                    var listener = _scopeBoundaryChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
                    if (listener != null) {
                        _scopeBoundaryChangedListeners.Remove(listener);
                        Ixvatro.Flow.FlowFramework.EventManager.ScopeBoundaryChangedEventManager.RemoveListener(source, listener);
                    }
                }
            }
        }

        protected void AddParsePendingChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_parsePendingChangedListeners == null) {
                    _parsePendingChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>>();
                }

                // Same scheme as the other listeners: a weak listener kept in a local list for
                // exact removal.
                var listener = new Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>(source, handler);
                _parsePendingChangedListeners.Add(listener);
                Ixvatro.Flow.FlowFramework.EventManager.ParsePendingChangedEventManager.AddListener(source, listener);
            }
        }

        protected void RemoveParsePendingChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_parsePendingChangedListeners != null) {
                    // Removes only the latest matching registration for this source and handler.
                    var listener = _parsePendingChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
                    if (listener != null) {
                        _parsePendingChangedListeners.Remove(listener);
                        Ixvatro.Flow.FlowFramework.EventManager.ParsePendingChangedEventManager.RemoveListener(source, listener);
                    }
                }
            }
        }

        protected void AddFromTemplateChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_fromTemplateChangedListeners == null) {
                    _fromTemplateChangedListeners = new List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>>();
                }

                // Same scheme as the other listeners: a weak listener kept in a local list for
                // exact removal.
                var listener = new Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>(source, handler);
                _fromTemplateChangedListeners.Add(listener);
                Ixvatro.Flow.FlowFramework.EventManager.FromTemplateChangedEventManager.AddListener(source, listener);
            }
        }

        protected void RemoveFromTemplateChangedEventListener(IFlowFileChanged source, EventHandler<EventArgs> handler) {
            if (!DisableAllChangedEventInfrastructure) {
                if (_fromTemplateChangedListeners != null) {
                    // Removes only the latest matching registration for this source and handler.
                    var listener = _fromTemplateChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
                    if (listener != null) {
                        _fromTemplateChangedListeners.Remove(listener);
                        Ixvatro.Flow.FlowFramework.EventManager.FromTemplateChangedEventManager.RemoveListener(source, listener);
                    }
                }
            }
        }
        #endregion

        private List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>> _parseableChangedListeners = null;
        private List<Ixvatro.Utility.EventListener.WeakEventListener<IFrameworkItem, VulcanPropertyChangedEventArgs>> _scopeBoundaryChangedListeners = null;
        private List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>> _parsePendingChangedListeners = null;
        private List<Ixvatro.Utility.EventListener.WeakEventListener<IFlowFileChanged, EventArgs>> _fromTemplateChangedListeners = null;
        #endregion

        #region Validation Methods

        /// <summary>
        /// Increments the count of validation errors at the specific severity level.
        /// </summary>
        /// <param name="propertyName">The name of the property where the count should be tracked.</param>
        /// <param name="severity">The severity to be incremented.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void IncrementValidationSeverityCount(string propertyName, Severity severity) {
            // An empty or null property name is ignored, so counts are always tracked against a
            // named property.
            if (string.IsNullOrEmpty(propertyName)) {
                return;
            }

            if (_errorDictionaryLockObject == null) {
                _errorDictionaryLockObject = new object();
            }

            lock (_errorDictionaryLockObject) {
                if (_errorDictionary == null) {
                    _errorDictionary = new Dictionary<string, Dictionary<Severity, int>>();
                }

                // A new property gets a bucket seeded with zero for Error, Warning and Message.
                // TryCleanupDictionary relies on all three keys being present.
                if (!_errorDictionary.ContainsKey(propertyName)) {
                    Dictionary<Severity, int> dictionaryValues = new Dictionary<Severity, int> {
                        { Severity.Error, 0 },
                        { Severity.Warning, 0 },
                        { Severity.Message, 0 }
                    };

                    _errorDictionary.Add(propertyName, dictionaryValues);
                }

                // A severity outside the three seeded keys is ignored, so neither the bucket nor
                // any total changes for it.
                if (_errorDictionary[propertyName].ContainsKey(severity)) {
                    int currentValue = _errorDictionary[propertyName][severity];

                    _errorDictionary[propertyName][severity]++;

                    switch (severity) {
                        case Severity.Error:
                            ErrorCount++;
                            break;
                        case Severity.Warning:
                            WarningCount++;
                            break;
                        case Severity.Message:
                            MessageCount++;
                            break;
                    }

                    // Notification fires only on the first count for this property and severity (0
                    // to 1). Later increments change only the totals. The old and new values
                    // passed are the same object, so listeners must re-read the indexer rather
                    // than compare values.
                    if (currentValue == 0) {
                        var value = GetPropertyValue(propertyName);
                        VulcanOnPropertyChanged(propertyName, value, value);
                        OnNotificationTargetPropertyChanged(propertyName);
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void DecrementValidationSeverityCount(string propertyName, Severity severity) {
            if (_errorDictionaryLockObject == null) {
                _errorDictionaryLockObject = new object();
            }

            lock (_errorDictionaryLockObject) {
                // Decrementing a property or severity that was never incremented is a no-op and
                // never creates entries. An empty name or a missing dictionary are also no-ops.
                if ((_errorDictionary != null) && !string.IsNullOrEmpty(propertyName) && _errorDictionary.ContainsKey(propertyName) && _errorDictionary[propertyName].ContainsKey(severity)) {
                    int currentValue = _errorDictionary[propertyName][severity];

                    _errorDictionary[propertyName][severity]--;

                    switch (severity) {
                        case Severity.Error:
                            ErrorCount--;
                            break;
                        case Severity.Warning:
                            WarningCount--;
                            break;
                        case Severity.Message:
                            MessageCount--;
                            break;
                    }

                    // Mirror of the increment rule: notification fires only when this severity
                    // drops from 1 to 0 for the property, which is when the indexer result can
                    // change.
                    if (currentValue == 1) {
                        var value = GetPropertyValue(propertyName);
                        VulcanOnPropertyChanged(propertyName, value, value);
                        OnNotificationTargetPropertyChanged(propertyName);
                    }

                    // Runs after the notification, so listeners re-reading the indexer still see
                    // the entry. The entry is removed only when all three severities are zero.
                    TryCleanupDictionary(propertyName);
                }
            }
        }

        private void TryCleanupDictionary(string propertyName)
        {
            if (_errorDictionary[propertyName][Severity.Error] == 0 &&
                _errorDictionary[propertyName][Severity.Warning] == 0 &&
                _errorDictionary[propertyName][Severity.Message] == 0)
            { 
                _errorDictionary.Remove(propertyName);
                
                // The dictionary is set back to null once the last property is removed. Every
                // reader here treats null the same as empty.
                if (_errorDictionary.Count == 0)
                {
                    _errorDictionary = null;
                }
            }
        }

        #endregion

        #region Validation Properties

        /// <summary>
        /// Gets the count of errors.
        /// </summary>
        /// <value>
        /// The count of errors.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int ErrorCount {
            get {
                return _errorCount;
            }
            protected set {
                if (_errorCount != value) {
                    var old = _errorCount;
                    _errorCount = value;
                    // While incremental change tracking is forced off, the count still updates but
                    // no change notification is raised.
                    if (!ForceDisableIncrementalChangeTracking) {
                        VulcanOnPropertyChanged("ErrorCount", old, _errorCount);
                        OnNotificationTargetPropertyChanged("ErrorCount");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the count of warnings.
        /// </summary>
        /// <value>
        /// The count of warnings.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int WarningCount {
            get {
                return _warningCount;
            }
            protected set {
                if (_warningCount != value) {
                    var old = _warningCount;
                    _warningCount = value;
                    if (!ForceDisableIncrementalChangeTracking) {
                        VulcanOnPropertyChanged("WarningCount", old, _warningCount);
                        OnNotificationTargetPropertyChanged("WarningCount");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the count of messages.
        /// </summary>
        /// <value>
        /// The count of messages.
        /// </value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int MessageCount {
            get {
                return _messageCount;
            }
            protected set {
                if (_messageCount != value) {
                    var old = _messageCount;
                    _messageCount = value;
                    if (!ForceDisableIncrementalChangeTracking) {
                        VulcanOnPropertyChanged("MessageCount", old, _messageCount);
                        OnNotificationTargetPropertyChanged("MessageCount");
                    }
                }
            }
        }
        #endregion

        #region Data Binding Properties

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string this[string propertyName] {
            get {
                // The lock object is created on the first increment or decrement. If it is still
                // null nothing was ever recorded, so the lock and lookup are skipped and an empty
                // string is returned.
                if (!ForceDisableIncrementalChangeTracking && !string.IsNullOrEmpty(propertyName) && _errorDictionaryLockObject != null) {
                    lock (_errorDictionaryLockObject) {
                        if ((_errorDictionary != null) && _errorDictionary.ContainsKey(propertyName)) {
                            // Error takes precedence over Warning. A property with only Message
                            // counts reports an empty string, like one with no entries.
                            if (_errorDictionary[propertyName][Severity.Error] > 0) {
                                return Enum.GetName(typeof(Severity), Severity.Error);
                            } else if (_errorDictionary[propertyName][Severity.Warning] > 0) {
                                return Enum.GetName(typeof(Severity), Severity.Warning);
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string Error {
            get { return string.Empty; }
        }
        #endregion

        #region Metadata Properties and Methods

        public static string FriendlyTypeNameStatic {
            get { return "AstNode"; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual string FriendlyTypeName {
            // Derived types override this to report their own friendly name, which ItemLabel uses
            // for unnamed nodes.
            get { return FriendlyTypeNameStatic; }
        }

        public virtual IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            return new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        }
        #endregion

        #region Parsing Methods

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal void Parse(XElement element, ParserContext context) {
            // Order matters: the Emit flag is set from the file first, then the name-value mapping
            // is read so that ParseSelf can use it. Attributes come before ParseSelf, and child
            // elements are parsed last.
            UpdateEmittableNode();
            ParseNameValueMapping(element);

            foreach (XAttribute attribute in element.Attributes()) {
                ParseAttribute(attribute, context);
            }

            ParseSelf(element, context);

            foreach (XElement child in element.Elements()) {
                ParseChild(child, context);
            }
        }

        /// <summary>
        /// Parses an existing IFrameworkItem into the current item.
        /// </summary>
        /// <param name="context">The context that contains the item that should be parsed into, if it is indeed this item.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ParseInto(ParserContext context) {
            // Quietly does nothing unless the context targets this exact instance, so parsing is
            // never applied to the wrong node.
            if (context.FrameworkItem != this) {
                return;
            }

            Parse(context.XElement, context);
        }

        #endregion

        #region Binding Methods
        /// <summary>
        /// Handler that requests that a property on an object be bound to a referencable item.
        /// </summary>
        /// <param name="symbolTable">The symbol table containing referencable items.</param>
        /// <param name="bindingItem">The item that needs to be bound.</param>
        public bool BindReference(SymbolTable symbolTable, BindingItem bindingItem){
            // Unpacks the binding item so derived types only override the protected overload. The
            // base overload always reports failure by returning false.
            return BindReference(symbolTable, bindingItem.PropertyName, bindingItem.AddToHeadOfCollectionByDefault, bindingItem.XValue, bindingItem.CollectionIndex, bindingItem.DisableXObjectRebinding);
        }
        #endregion

        #region Protected Virtual Parsing and Binding Methods
        private void UpdateEmittableNode() {
            if (BimlFile != null) {
                var emittableNode = this as IEmittableAstNode;
                if (emittableNode != null) {
                    // Only ConnectionManager files mark nodes as emitted. Unknown,
                    // ConfigurationMetadata and Project files clear the flag, and any other
                    // document type throws.
                    switch (emittableNode.BimlFile.EmitType) {
                        case XmlIRDocumentType.ConnectionManager:
                            emittableNode.Emit = true;
                            break;
                        case XmlIRDocumentType.Unknown:
                        case XmlIRDocumentType.ConfigurationMetadata:
                        case XmlIRDocumentType.Project:
                            emittableNode.Emit = false;
                            break;
                        default:
                            throw new NotImplementedException("Unknown Emit Type");
                    }
                }
            }
        }

        /// <summary> 
        /// Handler that allows parsing of an XML attribute.
        /// </summary> 
        /// <param name="attribute">Attribute node to parse.</param>
        /// <param name="context">The parse context.</param>
        protected virtual void ParseAttribute(XAttribute attribute, ParserContext context) {
        }

        /// <summary>
        /// Handler that persists a referencable item.  All properties on an item should be parsed during ParseSelf.
        /// </summary>
        /// <param name="selfElement">Element to parse. Usually an XAttribute, but can return XElements or text.</param>
        /// <param name="context">The parse context.</param>
        protected virtual void ParseSelf(XElement selfElement, ParserContext context) {
        }

        /// <summary>
        /// Handler that allows self element value to be parsed.
        /// </summary>
        /// <param name="child">Child element to persist.</param>
        /// <param name="context">The parse context.</param>
        protected virtual void ParseChild(XElement child, ParserContext context) {
        }

        /// <summary>
        /// Parses the name value mapping attribute and stores it in a local Dictionary
        /// for consumption by a call to ParseElement (a/k/a ParseSelf).
        /// </summary>
        /// <param name="element"></param>
        protected virtual void ParseNameValueMapping(XElement element) {
        }

        /// <summary>
        /// Handler that requests that a property on an object be bound to a referencable item.
        /// </summary>
        /// <param name="symbolTable">The symbol table containing referencable items.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="addToHeadOfCollectionByDefault">Indicates if the default behaviour should be to add to the head of the collection.</param>
        /// <param name="value">The value of object.</param>
        /// <param name="index">Index of the item.</param>
        /// <param name="disableXObjectRebinding">Indicates that XObject rebind should be disabled.</param>
        protected virtual bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding) {
            return false;
        }
        public virtual void ForceNull(string propertyName, int collectionIndex) {
        }
        #endregion

        #region Static Methods
        public static object GetDefaultValue(string propertyName) {
            return null;
        }

        public static T GetDefaultValue<T>(string propertyName) {
            // The base default is always null. For a value-type T the unboxing cast throws
            // NullReferenceException, so only reference or nullable types are usable unless a
            // derived lookup supplies a value.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion

        #region Biml Serialization Methods

        /// <summary> 
        /// This method gets the XML representation of the item that this AstNode represents. 
        /// </summary> 
        /// <param name="builder"></param> 
        /// <param name="indentCount">Number of times to tab, if appropriate</param>
        /// <param name="includeDefaultNamespace"></param> 
        public virtual void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string typeName = GetSchemaLocalName();

            // Without child nodes the element is self-closed. Otherwise children are written one
            // indentation level deeper and a matching closing tag is added at the original indent.
            builder.Append(indentCount, "<{0}", typeName);
            GetBimlAttributeFragment(builder);
            // The namespace attribute is written only when asked. EmitAllXml never asks, so its
            // fragment carries no default namespace.
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            if (!HasAnyBimlChildNodes()) {
                builder.AppendLine(" />");
            } else {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", typeName);
            }
        }

        /// <summary>
        /// Serializes properties as XML attributes for this AST node to the provided StringBuilder.
        /// </summary>
        /// <param name="builder">The StringBuilder instance to serialize provided properties to.</param>
        public virtual void GetBimlAttributeFragment(CulturedStringBuilder builder) {
        }

        /// <summary>
        /// Serializes initial portions of the XML body for this AST node to the provided StringBuilder.
        /// </summary>
        /// <param name="builder">The StringBuilder instance to serialize properties to.</param>
        /// <param name="indentCount">The number of nesting indentations to put before this tag.</param>
        [SuppressMessage("Microsoft.Design", "CA1801", Justification = "Some nodes don't need this, but right now all still rely on it.")]
        public virtual bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
            return false;
        }

        /// <summary>
        /// Base nodes report no children, so GetBimlFragment self-closes them.
        /// </summary>
        public virtual bool HasAnyBimlChildNodes() { return false; }

        #endregion

        #region IFrameworkItem Support
        void IFrameworkItem.ForceNotifyPropertyChanged(string propertyName) {
            // Forwards the explicit interface call to the base notifier so this member does not
            // appear on the public surface of the class.
            base.ForceNotifyPropertyChanged(propertyName);
        }
        #endregion
    }

    #endregion
}
