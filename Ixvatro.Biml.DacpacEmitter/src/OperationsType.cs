/*
 * Represents an Operations element from the package serialization namespace as a Biml AST node
 * with three properties: a list of Operation child nodes, an optional nested Operations node and a
 * Version attribute string. ParseAttribute and ParseChild fill these from XML and bind each new
 * node to its source element. The setters and the collection-change handler raise change
 * notifications, and EmitXmlForAction and EmitXmlForProperty rewrite the bound XElement in place
 * to match a change. CopyFrom shares the source's nodes, MergeFrom reconciles them by position
 * while keeping existing instances where the types match, and DuplicateInto rebuilds them from a
 * mapping the symbol table fills beforehand. GetBimlFragment and GetJson render the node as Biml
 * text or JSON, and StructureEquals compares two trees by value.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Engine;

    /// <summary>
    /// The OperationChildren list is created once in the constructor and has no setter, so every
    /// caller edits it in place. Operations is a single nested node and Version a plain attribute
    /// value. Each of the three is handled in turn by every override below, usually in that same
    /// order.
    /// </summary>
    public class OperationsType : AstNode {
        /// <summary>
        /// InitializeAstNode runs inside the constructor, so the OperationChildren list already
        /// exists when parsing, merging, copying, duplicating or rendering first touches it.
        /// </summary>
        public OperationsType(IFrameworkItem parentItem) : 
                base(parentItem)  {
            this.InitializeAstNode();
        }

        /// <summary>
        /// Backing list for OperationChildren. Only InitializeAstNode assigns it, so this one
        /// instance lives as long as the node, and items are added, removed, moved or replaced
        /// within it.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<OperationType> _operationChildren;

        private string _version;

        /// <summary>
        /// Becomes true only when an accepted Version assignment actually changes the stored value.
        /// Version_EmitSingletonXml writes a non-null attribute only once this is set. Assigning
        /// the value already held leaves the flag as it was.
        /// </summary>
        private bool _isVersionExplicitlySet;

        /// <summary>
        /// Counts every Version assignment that passes the read-only check, whether or not the
        /// value changed; assigning the same string twice raises it by two.
        /// </summary>
        private int _countSetVersion;

        /// <summary>
        /// Single nested node for an Operations child element, separate from the Operation items
        /// kept in _operationChildren; null when no such element has been parsed or assigned.
        /// </summary>
        private OperationType _operations;

        /// <summary>
        /// Each Operation child element maps to one item of this list. Because there is no setter,
        /// merge, copy and duplicate code all fill the existing list instead of replacing it.
        /// </summary>
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding(@"Operation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Node, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<OperationType> OperationChildren {
            get {
                return this._operationChildren;
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding(@"Version", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public string Version {
            get {
                return this._version;
            }
            set
            {
                // Assignments are dropped silently while the node is read-only, unless the global
                // override flag is on.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
                {
                    this._countSetVersion = (this._countSetVersion + 1);
                    // With change infrastructure disabled, the value is stored and a real change
                    // still marks it explicitly set, but no event or notification is raised.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                    {
                        if ((this._version != value)) {
                            this._isVersionExplicitlySet = true;
                        }
                        this._version = value;
                        return;
                    }
                    // An unchanged value raises nothing. A changed one raises
                    // VulcanOnPropertyChanged with the old and new values and then tells the
                    // optional notification target.
                    if ((this._version != value))
                    {
                        string oldValue = this._version;
                        this._version = value;
                        this._isVersionExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Version", oldValue, this._version);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Version"));
                        }
                    }
                }
            }
        }

        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBinding(@"Operations", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.None, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Element, false)]
        public OperationType Operations {
            get {
                return this._operations;
            }
            set
            {
                // Same read-only gating as Version, but Operations assignments are neither counted
                // nor marked as explicitly set.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (this.IsAstNodeReadOnly == false)))
                {
                    // In this path the new node keeps whatever XmlMapping.PropertyName it already
                    // had, because the name is stamped only in the notifying path below.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true)
                    {
                        this._operations = value;
                        return;
                    }
                    if ((this._operations != value))
                    {
                        OperationType oldValue = this._operations;
                        this._operations = value;
                        // Stamps the incoming node's mapping with Operations so it reports the
                        // property it fills. A null assignment skips the stamp but still raises
                        // the change.
                        if ((this._operations != null)) {
                            this._operations.XmlMapping.PropertyName = "Operations";
                        }
                        base.VulcanOnPropertyChanged("Operations", oldValue, this._operations);
                        if ((this.PropertyChangeNotificationTarget != null)) {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Operations"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a property by exact, case-sensitive name for the three members declared here.
        /// Any other name, camel-case variants included, goes to the base class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            if ((propertyName == "OperationChildren")) {
                return this.OperationChildren;
            }
            if ((propertyName == "Version")) {
                return this.Version;
            }
            if ((propertyName == "Operations")) {
                return this.Operations;
            }
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Only OperationChildren changes get local handling. Every change, that one included, is
        /// still passed to the base afterwards.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            if ((propertyName == "OperationChildren")) {
                this._operationChildren_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        private void _operationChildren_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // Only Add and Replace bring in new items. Remove and Reset carry a null NewItems, so
            // skipping them here avoids enumerating null; those actions go straight to the
            // notifications.
            if (((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) || (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)))
            {
                System.Collections.IEnumerator enumerator = e.NewItems.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        IFrameworkItem addedItem = ((IFrameworkItem)(enumerator.Current));
                        // Each incoming item is tagged with the property it now belongs to, even
                        // if it came from another collection or property.
                        addedItem.XmlMapping.PropertyName = "OperationChildren";
                    }
                }
                finally
                {
                    System.IDisposable disposable = (enumerator as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
            }
            // Notifications are raised after stamping, so handlers already see the new property
            // name on added items.
            base.VulcanOnCollectionPropertyChanged("OperationChildren", e);
            if ((this.PropertyChangeNotificationTarget != null)) {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "OperationChildren", e);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences) {
            // Base state is copied first; if the source is not an OperationsType, that base copy
            // is all that happens.
            base.CopyFrom(frameworkItem, unboundReferences);
            OperationsType transformedItem = (frameworkItem as OperationsType);
            if ((transformedItem != null))
            {
                // The source's child nodes themselves, not copies, are reparented here and
                // appended after any children already present. Copying three children into a node
                // that has two leaves five.
                System.Collections.IEnumerator enumerator = transformedItem.OperationChildren.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        OperationType operationChildrenItem = ((OperationType)(enumerator.Current));
                        operationChildrenItem.ParentItem = this;
                        this.OperationChildren.Add(operationChildrenItem);
                    }
                }
                finally
                {
                    System.IDisposable disposable = (enumerator as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
                // Version goes through the setter, so a changed value is marked as explicitly set
                // and raises a change notification.
                this.Version = transformedItem.Version;
                // The source's Operations node is shared rather than cloned. It is assigned here
                // and then reparented to this node, so both nodes hold the same instance.
                this.Operations = transformedItem.Operations;
                if ((transformedItem.Operations != null)) {
                    transformedItem.Operations.ParentItem = this;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            /// <h2>
            ///     Merges all of the properties of the specified source item onto this data item while preserving
            ///     XAttribute and XElement values of bound properties assigned to this data item (if applicable).
            ///     The merge operation is performed in a true sense of merging an incoming item into this item.
            ///     Any collection objects (like AstAnnotationCollection, AstExpressionCollection etc.) that are members
            ///     of this class will be merged with corresponding members of the specified source item. In merge mode,
            ///     the incoming item will not be assigned or cloned - meaning that all of this item's current collection
            ///     members will be preserved and updated with members of the source item. Also, members of the source item's
            ///     collection properties that are not members of this item's collection properties will be added to the
            ///     corresponding property on this item.
            /// </h2>
            /// <p Style="color: red;">
            ///     NOTE: This method is marked advanced to hide it from the syntax completion UI in
            ///     Visual Studio (it can still be accessed and used but the user will need to scroll
            ///     past to visible methods as this method is intended for use by the Biml engine).
            /// </p>
            /// <param name="frameworkItem">The source framework item that is to be merged into this one.</param>
            /// <param name="unboundReferences">Empty instance to hold any references that weren't found.</param>
            /// <param name="mergeBoundXObjects">True to merge bound XObjects, false to preserve them (for use when loading from file).</param>
            /// <seealso cref="CopyFrom">AstNode.CopyFrom</seealso>
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            // A source of another type leaves only the base merge applied.
            OperationsType typedSourceItem = (frameworkItem as OperationsType);
            if ((typedSourceItem != null))
            {
                // Children are merged first, by position;
                // OperationChildren_MergeCollectionProperty inserts or removes nodes until the
                // counts agree.
                this.OperationChildren_MergeCollectionProperty(typedSourceItem.OperationChildren, unboundReferences, mergeBoundXObjects);
                // If this node's element already carries a Version attribute, its IFrameworkItem
                // annotation, the one ParseAttribute adds, is swapped for this node. The attribute
                // then stays linked here after the merge, while the string annotation is kept.
                System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
                System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get(@"Version", @"");
                if ((xElement != null))
                {
                    System.Xml.Linq.XAttribute xAttribute = xElement.Attribute(xName);
                    if ((xAttribute != null))
                    {
                        xAttribute.RemoveAnnotations<IFrameworkItem>();
                        xAttribute.AddAnnotation(this);
                    }
                }
                // Version is taken from the source unconditionally, so a null source Version
                // clears this one.
                this.Version = typedSourceItem.Version;
                if ((typedSourceItem.Operations == null))
                {
                    this.Operations = null;
                } else
                {
                    // A fresh node of the source's runtime type is built only when there is none
                    // here or the runtime types differ. Otherwise the existing instance is merged
                    // in place, keeping its identity and XML binding.
                    if (((this.Operations == null) 
                                || (this.Operations.GetType() != typedSourceItem.Operations.GetType())))
                    {
                        this.Operations = ((OperationType)(AstNode.InstantiateForMerge(typedSourceItem.Operations.GetType(), this, this.BimlFile, this.ForceDisableIncrementalChangeTracking)));
                        this.Operations.MergeFrom(typedSourceItem.Operations, unboundReferences, mergeBoundXObjects);
                    }
                    else
                    {
                        this.Operations.MergeFrom(typedSourceItem.Operations, unboundReferences, mergeBoundXObjects);
                    }
                }
            }
        }

        private void OperationChildren_MergeCollectionProperty(Ixvatro.Utility.Collections.VulcanCollection<OperationType> sourceList, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // i is the count difference. A positive value means new nodes must be inserted, a
            // negative value means target items must go. For a source of 4 and a target of 2, i =
            // 2: the first two source items each insert a new node, at positions 0 and 1, and the
            // last two merge into the original items, now at 2 and 3.
            int i = (sourceList.Count - this.OperationChildren.Count);
            int count = 0;
            System.Collections.IEnumerator enumerator = sourceList.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    OperationType sourceItem = ((OperationType)(enumerator.Current));
                    if ((i > 0))
                    {
                        // The inserted node has the source item's runtime type and is created with
                        // a null Biml file, unlike the Operations node in MergeFrom.
                        this.OperationChildren.Insert(count, ((OperationType)(AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                        i = (i - 1);
                    }
                    else
                    {
                        // When the target is longer, the whole surplus is removed from the first
                        // position on the first pass. With a target of 5 and a source of 3, i =
                        // -2, so the first two items are dropped and the remaining three merge
                        // with the source in order.
                        while ((i < 0))
                        {
                            this.OperationChildren.RemoveAt(count);
                            i = (i + 1);
                        }
                    }
                    // Nodes of the same runtime type merge in place. A node of a different type is
                    // swapped for a fresh instance of the source's type before merging, so
                    // afterwards each target item has its source counterpart's type.
                    if ((this.OperationChildren[count].GetType() == sourceItem.GetType()))
                    {
                        this.OperationChildren[count].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                    }
                    else
                    {
                        this.OperationChildren.RemoveAt(count);
                        this.OperationChildren.Insert(count, ((OperationType)(AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                        this.OperationChildren[count].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                    }
                    count = (count + 1);
                }
            }
            finally
            {
                System.IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
            // i can still be negative here only when the source was empty, since otherwise the
            // first pass used it up. A target of 2 against an empty source removes both items.
            for (; (i < 0); i = (i + 1))
            {
                this.OperationChildren.RemoveAt(count);
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action) {
            // Base handling runs first, then each property name is tested. An OperationChildren
            // action is cast to AstEngineCollectionAction, so it must be of that type.
            base.EmitXmlForAction(action);
            if ((action.PropertyName == "OperationChildren"))
            {
                this.OperationChildren_EmitCollectionXml(((Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction)(action)));
            }
            if ((action.PropertyName == "Version"))
            {
                this.Version_EmitSingletonXml();
            }
            if ((action.PropertyName == "Operations"))
            {
                this.Operations_EmitSingletonXml();
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            // Rewrites one known position. For OperationChildren, the element at index is replaced
            // from the current item; for Version and Operations, index is ignored and the whole
            // value is written again.
            base.EmitXmlForProperty(propertyName, index);
            if ((propertyName == "OperationChildren"))
            {
                this.OperationChildren_EmitCollectionReplaceXml(index);
            }
            if ((propertyName == "Version"))
            {
                this.Version_EmitSingletonXml();
            }
            if ((propertyName == "Operations"))
            {
                this.Operations_EmitSingletonXml();
            }
        }

        /// <summary>
        /// A Remove action deletes each old entry by its original offset. The Operation entries sit
        /// directly in this node's element, as ParseChild reads them.
        /// </summary>
        private void OperationChildren_EmitCollectionXml(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            // The added items must already sit in the collection at NewStartingIndex onward, since
            // each one is read back by index when its element is built.
            if ((action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.Add))
            {
                this.OperationChildren_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if ((action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.Remove))
            {
                // Walks from the last removed item back to the first, so each removal leaves the
                // positions of those still to remove unchanged. With OldStartingIndex 2 and three
                // removed items, the elements at 4, 3 and 2 go in that order.
                for (int i = (action.OldItems.Count - 1); (i >= 0); i = (i - 1))
                {
                    this.OperationChildren_EmitCollectionRemoveXml(i, action);
                }
                // Once the list is empty, a wrapper element named OperationChildren is also
                // removed if one exists.
                if ((this.OperationChildren.Count == 0))
                {
                    this.RemoveCollectionXmlElement("OperationChildren");
                }
            }
            if ((action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.Clear))
            {
                this.OperationChildren_EmitCollectionClearXml();
            }
            if ((action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.Move))
            {
                // Only the two indexes are passed; the element is looked up by its old position in
                // the XML.
                this.OperationChildren_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if ((action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.Replace))
            {
                // Only the single item at NewStartingIndex is rewritten.
                this.OperationChildren_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        private void OperationChildren_EmitCollectionAddXml(int index) {
            System.Xml.Linq.XElement siblingElement = null;
            // The collection must already hold the item at index. The item is reparented here
            // before its element is built, so rendering sees this node as its parent.
            OperationType addedItem = this.OperationChildren[index];
            System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Operation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            addedItem.ParentItem = this;
            System.Xml.Linq.XObject generatedXmlDocument = null;
            // An item already bound to XML keeps its own element, renamed to Operation in the
            // package namespace. An unbound item is rendered to Biml text at indent 0 without an
            // xmlns declaration and parsed into a new element.
            if ((addedItem.XmlMapping.XPath != null))
            {
                generatedXmlDocument = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(addedItem.XmlMapping.GetXObject(), xName);
            }
            else
            {
                Ixvatro.Utility.Common.CulturedStringBuilder tempDocumentStringBuilder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                addedItem.GetBimlFragment(tempDocumentStringBuilder, 0, false);
                // XElement.Parse throws an XmlException if the rendered fragment is not
                // well-formed XML, and nothing has been written to this node's element at that
                // point.
                System.Xml.Linq.XElement parsedElement = System.Xml.Linq.XElement.Parse(tempDocumentStringBuilder.ToString());
                // Parsed fragments without a namespace are moved into the package
                // namespace so that they match the element family this node emits.
                if (string.IsNullOrWhiteSpace(parsedElement.Name.NamespaceName))
                {
                    parsedElement.Name = System.Xml.Linq.XName.Get(parsedElement.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                generatedXmlDocument = parsedElement;
            }
            // The generated element is added as the last child of this node's element when this
            // node has an XPath binding.
            if (((siblingElement == null) 
                        && (this.XmlMapping.XPath != null))) {
                ((System.Xml.Linq.XElement)(this.XmlMapping.GetXObject())).Add(generatedXmlDocument);
            } 
            else if ((siblingElement != null))
            {
                if ((index == 0))
                {
                    siblingElement.AddBeforeSelf(generatedXmlDocument);
                }
                else
                {
                    System.Xml.Linq.XText tempText = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(siblingElement, 0, true);
                    if ((tempText != null))
                    {
                        System.Xml.Linq.XElement tempXElement = (generatedXmlDocument as System.Xml.Linq.XElement);
                        if (((tempXElement != null) 
                                    && tempXElement.HasElements))
                        {
                            System.Xml.Linq.XText leftPadding = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(siblingElement, 0, false);
                            System.Collections.Generic.IEnumerator<System.Xml.Linq.XElement> enumerator = tempXElement.Descendants().GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    System.Xml.Linq.XElement tempXElementDescendant = enumerator.Current;
                                    tempXElementDescendant.AddBeforeSelf(leftPadding);
                                }
                            }
                            finally
                            {
                                System.IDisposable disposable = (enumerator as System.IDisposable);
                                if ((disposable != null)) {
                                    disposable.Dispose();
                                }
                            }
                            tempXElement.LastNode.AddAfterSelf(leftPadding);
                            siblingElement.AddAfterSelf(tempText, tempXElement);
                        }
                        else
                        {
                            siblingElement.AddAfterSelf(tempText, generatedXmlDocument);
                        }
                    }
                    else
                    {
                        siblingElement.AddAfterSelf(new System.Xml.Linq.XText(System.Environment.NewLine), generatedXmlDocument);
                    }
                }
            }
            // The item is rebound to the generated element under the OperationChildren property
            // name, so later edits to the item write into this node's document.
            addedItem.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(generatedXmlDocument, "OperationChildren", this.BimlFile);
        }

        private void OperationChildren_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            // Positions are handled in ascending order: startingIndex 3 with count 2 adds the
            // elements for items 3 and then 4.
            for (int index = 0; (index < count); index = (index + 1))
            {
                this.OperationChildren_EmitCollectionAddXml((startingIndex + index));
            }
        }

        private void OperationChildren_EmitCollectionRemoveXml(int index, Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            // Does nothing unless this node has both an XML mapping and a Biml file.
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
                if ((xElement != null))
                {
                    System.Xml.Linq.XElement xCollectionElement = xElement;
                    if ((xCollectionElement != null))
                    {
                        // The element's position is the action's old starting offset plus the
                        // item's offset within the removed block.
                        System.Xml.Linq.XElement xElementToRemove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(xCollectionElement, (action.OldStartingIndex + index), true);
                        if ((xElementToRemove != null))
                        {
                            // Whitespace-only text nodes directly before the element are removed
                            // with it, so no blank line remains. The walk stops at the first node
                            // that is not text or at text with visible characters.
                            System.Xml.Linq.XText previousNodeAsText = (xElementToRemove.PreviousNode as System.Xml.Linq.XText);
                            while (((previousNodeAsText != null) 
                                        && (previousNodeAsText.ToString().Trim().Length == 0)))
                            {
                                previousNodeAsText.Remove();
                                previousNodeAsText = (previousNodeAsText.PreviousNode as System.Xml.Linq.XText);
                            }
                            xElementToRemove.Remove();
                        }
                    }
                }
            }
        }

        private void OperationChildren_EmitCollectionClearXml() {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
            }
        }

        private void OperationChildren_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            // Requires both an XML mapping and a Biml file, like the other collection emitters.
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
                if ((xElement != null))
                {
                    System.Xml.Linq.XElement xCollectionElement = xElement;
                    // Nothing moves for a list of one item or when both indexes are equal.
                    if (((xCollectionElement != null) 
                                && ((this.OperationChildren.Count > 1) 
                                && (oldIndex != newIndex))))
                    {
                        System.Xml.Linq.XElement xElementToMove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(xCollectionElement, oldIndex, true);
                        // After this removal the element list is one shorter, which is why the
                        // last-position case anchors on newIndex - 1.
                        xElementToMove.Remove();
                        // Moving to the end: with four items moved from 0 to 3, the three
                        // remaining elements sit at 0 to 2 and the moved one goes after the
                        // element at 2. Otherwise it goes before the element now at newIndex, so
                        // moving 0 to 2 in A0, A1, A2, A3 gives A1, A2, A0, A3.
                        if ((newIndex == (this.OperationChildren.Count - 1)))
                        {
                            System.Xml.Linq.XElement lastTargetXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(xCollectionElement, (newIndex - 1), true);
                            lastTargetXElement.AddAfterSelf(xElementToMove);
                        }
                        else
                        {
                            System.Xml.Linq.XElement newTargetXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(xCollectionElement, newIndex, true);
                            newTargetXElement.AddBeforeSelf(xElementToMove);
                        }
                    }
                }
            }
        }

        private void OperationChildren_EmitCollectionReplaceXml(int index) {
            // Requires both an XML mapping and a Biml file.
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
                if ((xElement != null))
                {
                    System.Xml.Linq.XElement xCollectionElement = xElement;
                    if ((xCollectionElement != null))
                    {
                        // The new item must already hold an XML object. That object is renamed to
                        // Operation in the package namespace, bound to this node's file under
                        // OperationChildren, and put in place of the element at the same position.
                        System.Xml.Linq.XElement xElementToReplace = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(xCollectionElement, index, true);
                        OperationType newItem = this.OperationChildren[index];
                        System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Operation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        newItem.ParentItem = this;
                        System.Xml.Linq.XObject newXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(newItem.XmlMapping.GetXObject(), xName);
                        newItem.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newXObject, "OperationChildren", this.BimlFile);
                        xElementToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }

        private void Version_EmitSingletonXml() {
            // Assumes XmlMapping is set; nothing happens when it does not resolve to an element.
            System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
            if ((xElement != null))
            {
                // A null Version deletes the attribute. A non-null one is written only after the
                // setter has marked it as explicitly set; until then an existing attribute keeps
                // its text.
                if ((this.Version == null))
                {
                    System.Xml.Linq.XAttribute xAttribute = xElement.Attribute(System.Xml.Linq.XName.Get("Version", ""));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                }
                else
                {
                    System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Version", "");
                    if (this._isVersionExplicitlySet) {
                        xElement.SetAttributeValue(xName, (this.Version == null) ? string.Empty : this.Version);
                    }
                }
            }
        }

        private void Operations_EmitSingletonXml() {
            // Assumes XmlMapping is set; nothing happens when it does not resolve to an element.
            System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
            if ((xElement != null))
            {
                // A null Operations removes the nested element together with every text node
                // directly before it, whitespace or not.
                if ((this.Operations == null))
                {
                    System.Xml.Linq.XElement propertyElementToRemove = xElement.Element(System.Xml.Linq.XName.Get("Operations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((propertyElementToRemove != null))
                    {
                        System.Xml.Linq.XText previousNodeAsText = (propertyElementToRemove.PreviousNode as System.Xml.Linq.XText);
                        while ((previousNodeAsText != null))
                        {
                            System.Xml.Linq.XText previousPreviousNodeAsText = (previousNodeAsText.PreviousNode as System.Xml.Linq.XText);
                            previousNodeAsText.Remove();
                            previousNodeAsText = previousPreviousNodeAsText;
                        }
                        propertyElementToRemove.Remove();
                        // If that leaves no child elements and only whitespace text, the remaining
                        // nodes are cleared, so the element has no content and LINQ to XML
                        // serializes it as self-closing.
                        if (((xElement.HasElements == false) 
                                    && Ixvatro.Utility.Extensions.StringChecker.IsNullOrWhiteSpace(xElement.Value)))
                        {
                            xElement.RemoveNodes();
                        }
                    }
                } 
                else
                {
                    System.Xml.Linq.XName xName = System.Xml.Linq.XName.Get("Operations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    // The node is reparented before its element is built, and its mapping is
                    // rebound to the resulting element on both branches below.
                    this.Operations.ParentItem = this;
                    System.Xml.Linq.XObject newItemXObject = null;
                    // A bound node keeps its own element, renamed to Operations in the package
                    // namespace; an unbound one gets a new empty element.
                    if ((this.Operations.XmlMapping.XPath != null))
                    {
                        newItemXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(this.Operations.XmlMapping.GetXObject(), xName);
                    }
                    else
                    {
                        newItemXObject = new System.Xml.Linq.XElement(xName);
                    }
                    System.Xml.Linq.XElement currentPropertyXElement = xElement.Element(System.Xml.Linq.XName.Get("Operations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((currentPropertyXElement != null))
                    {
                        // This replaces the existing nested element, rebinds the mapping and
                        // returns early.
                        currentPropertyXElement.ReplaceWith(newItemXObject);
                        this.Operations.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newItemXObject, "Operations", this.BimlFile);
                        return;
                    }
                    else
                    {
                        bool usesTabSpacing = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.UsesTabSpacing(xElement);
                        // The text before the child is a single tab when the element already has
                        // nodes, otherwise GetLeftPadding at depth 1. The text after comes from
                        // GetLeftPadding at depth 0.
                        System.Xml.Linq.XText beforePropertyText = ((System.Linq.Enumerable.Count(xElement.Nodes()) > 0) 
                                    ? new System.Xml.Linq.XText("\t") : Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(xElement, 1, true, usesTabSpacing));
                        System.Xml.Linq.XText afterPropertyText = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetLeftPadding(xElement, 0, true, usesTabSpacing);
                        // Both padding texts must be non-null to be used; if either is missing,
                        // the child is added with no padding at all.
                        if (((beforePropertyText != null) 
                                    && (afterPropertyText != null)))
                        {
                            xElement.Add(beforePropertyText, newItemXObject, afterPropertyText);
                        }
                        else
                        {
                            xElement.Add(newItemXObject);
                        }
                    }
                    // Binds the node to its newly appended element under the Operations property
                    // name.
                    this.Operations.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(newItemXObject, "Operations", this.BimlFile);
                }
            }
        }

        /// <summary>
        /// Removes the named collection wrapper element, looked up in the package namespace,
        /// together with the text nodes before it. It then empties the parent if the parent holds
        /// only whitespace.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName) {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                System.Xml.Linq.XElement xElement = (this.XmlMapping.GetXObject() as System.Xml.Linq.XElement);
                if ((xElement != null))
                {
                    System.Xml.Linq.XElement xCollectionElement = xElement.Element(System.Xml.Linq.XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((xCollectionElement != null))
                    {
                        System.Xml.Linq.XText previousNodeAsText = (xCollectionElement.PreviousNode as System.Xml.Linq.XText);
                        while ((previousNodeAsText != null))
                        {
                            System.Xml.Linq.XText previousPreviousNodeAsText = (previousNodeAsText.PreviousNode as System.Xml.Linq.XText);
                            previousNodeAsText.Remove();
                            previousNodeAsText = previousPreviousNodeAsText;
                        }
                        xCollectionElement.Remove();
                    }
                    // This check runs even when no wrapper was found, so an element holding only
                    // whitespace is still cleared.
                    if (((xElement.HasElements == false) 
                                && Ixvatro.Utility.Extensions.StringChecker.IsNullOrWhiteSpace(xElement.Value)))
                    {
                        // RemoveNodes leaves the element with no content, which LINQ to XML
                        // serializes as a self-closing tag.
                        xElement.RemoveNodes();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the list's parent and property name, so items and change events from it carry
        /// OperationChildren, the name the notification, merge and emit methods test for.
        /// </summary>
        private void InitializeAstNode() {
            this._operationChildren = new Ixvatro.Utility.Collections.VulcanCollection<OperationType>();
            this._operationChildren.ParentItem = this;
            this._operationChildren.PropertyName = "OperationChildren";
        }

        /// <summary>
        /// Returns base nodes, then each child in list order, then Operations last when it is set.
        /// The returned list is new on every call.
        /// </summary>
        public override Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> subNodes = new Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem>();
            subNodes.AddRange(base.DefinedAstNodes());
            if ((this._operationChildren != null))
            {
                System.Collections.IEnumerator enumerator = this._operationChildren.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        OperationType operationChildrenListItem = ((OperationType)(enumerator.Current));
                        subNodes.Add(operationChildrenListItem);
                    }
                }
                finally
                {
                    System.IDisposable disposable = (enumerator as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
            }
            if ((this._operations != null)) {
                subNodes.Add(this._operations);
            }
            return subNodes;
        }

        /// <summary>
        /// The node is its own only scope boundary: the list holds just this node's ScopeBoundary.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            return new System.Collections.Generic.List<IScopeBoundary>() { this.ScopeBoundary };
        }

        /// <summary>
        /// The shorter overloads fill in defaults, namely the current parent or a new empty
        /// mapping, and all end in the four-argument overload.
        /// </summary>
        public override IFrameworkItem Duplicate() {
            return this.Duplicate(this.ParentItem);
        }

        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            // The symbol table fills duplicateMapping from each source node to its new
            // counterpart. This node must be among the keys, since the dictionary indexer below
            // throws KeyNotFoundException otherwise.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The base copy has already run when a null target, or one whose type does not derive
            // from OperationsType, triggers the ArgumentException.
            if (((targetItem == null) 
                        || (typeof(OperationsType).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            OperationsType typedTargetItem = ((OperationsType)(targetItem));
            System.Collections.IEnumerator enumerator = this.OperationChildren.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    OperationType node = ((OperationType)(enumerator.Current));
                    // Each child's duplicate comes from the mapping, so every child must have been
                    // mapped. It is appended to the target first and then filled recursively.
                    OperationType duplicateNode = ((OperationType)(duplicateMapping[node]));
                    typedTargetItem.OperationChildren.Add(duplicateNode);
                    node.DuplicateInto(duplicateNode, duplicateMapping);
                }
            }
            finally
            {
                System.IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
            // Version goes through the target's setter, so a changed value there is marked as
            // explicitly set.
            typedTargetItem.Version = this.Version;
            if ((this.Operations == null))
            {
                typedTargetItem.Operations = null;
            } else
            {
                // An Operations node missing from the mapping is not copied; the target is given
                // this same instance.
                if (duplicateMapping.ContainsKey(this.Operations))
                {
                    typedTargetItem.Operations = ((OperationType)(duplicateMapping[this.Operations]));
                    this.Operations.DuplicateInto(duplicateMapping[this.Operations], duplicateMapping);
                }
                else
                {
                    typedTargetItem.Operations = this.Operations;
                }
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            // A husk is an empty node under parentItem that keeps only this node's mapping
            // property name. Children, Version and Operations are left for DuplicateInto to fill.
            return new OperationsType(parentItem) {
                    XmlMapping = {
                        PropertyName = XmlMapping.PropertyName}};
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // includeLeadingComma is shared with the base and the caller. It records whether a
            // property has already been written at this level, so each property writes a comma
            // first when it is set and sets it afterwards.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The array is left out for an empty list unless includeEmptyCollections is set.
            if ((includeEmptyCollections || (this.OperationChildren.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "operationChildren" : "OperationChildren"));
                builder.AppendLine();
                includeLeadingComma = true;
                bool newModelFirstTime = true;
                System.Collections.IEnumerator enumerator = this.OperationChildren.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        OperationType operationChildrenItem = ((OperationType)(enumerator.Current));
                        // Objects after the first are preceded by a comma, so two children come
                        // out as two braced objects joined by a comma.
                        builder.AppendFormat("{0}{{ ", (newModelFirstTime ? string.Empty : ","));
                        // Each child starts its own object with the flag false, so its first
                        // property gets no leading comma.
                        bool operationChildrenIncludeLeadingComma = false;
                        operationChildrenItem.GetJson(builder, ref operationChildrenIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                        builder.Append(" }");
                        newModelFirstTime = false;
                    }
                }
                finally
                {
                    System.IDisposable disposable = (enumerator as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
                builder.AppendLine("]");
            }
            // With camelCaseNames, a Version of 2.0 written after an earlier property comes out as
            // a comma, then "version": "2.0". A null Version is written as the null literal only
            // when includeNullValues is set.
            if (((this.Version != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "version" : "Version"), ((this.Version == null) ? "null" : ("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(this.Version) + "\""))));
                includeLeadingComma = true;
            }
            // A null Operations is written as null only when includeNullValues is set; otherwise
            // the nested node's JSON is wrapped in braces with its own comma flag starting false.
            if ((this.Operations == null))
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "operations" : "Operations"));
                    includeLeadingComma = true;
                }
            } else
            {
                builder.AppendFormat("{0}\"{1}\": {{ ", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "operations" : "Operations"));
                bool operationsIncludeLeadingComma = false;
                this.Operations.GetJson(builder, ref operationsIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
        }

        /// <p Style="color: red;">
        ///     NOTE: This method is marked advanced to hide it from the syntax completion UI in
        ///     Visual Studio (it can still be accessed and used but the user will need to scroll
        ///     past to visible methods as this method is intended for use by the Biml engine).
        /// </p>
        /// <param name="input">Valid Xml Parse Path.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Splits at the first slash only. A bare name matches one of the three properties, and
            // Operations/rest hands rest to OperationType, so Operations/Name is resolved as Name
            // on that type. Any other prefix, OperationChildren included, and any unmatched bare
            // name fall through to AstNode.
            int indexOfSlash = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((indexOfSlash < 0))
            {
                if ((input == "OperationChildren"))
                {
                    return typeof(OperationsType).GetProperty("OperationChildren");
                }
                if ((input == "Version"))
                {
                    return typeof(OperationsType).GetProperty("Version");
                }
                if ((input == "Operations"))
                {
                    return typeof(OperationsType).GetProperty("Operations");
                }
            } 
            else {
                string leftString = input.Substring(0, indexOfSlash);
                string rightString = input.Substring((indexOfSlash + 1));
                if ((leftString == "Operations")) {
                    return OperationType.GetReflectionInfoFromXmlParsePath(rightString);
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <p Style="color: red;">
        ///     NOTE: This method is marked advanced to hide it from the syntax completion UI in
        ///     Visual Studio (it can still be accessed and used but the user will need to scroll
        ///     past to visible methods as this method is intended for use by the Biml engine).
        /// </p>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties() {
            // Always returns an empty list, so no parent property is listed for this type.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }
        
        public override bool StructureEquals(object value) {
            OperationsType asOperationsType = (value as OperationsType);
            // False for null or for any object that is not an OperationsType.
            return ((asOperationsType != null) 
                        && this.StructureEquals(asOperationsType));
        }
        
        private bool StructureEquals(OperationsType value) {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // Lists of different length are unequal before any item is compared.
            if ((this.OperationChildren.Count != value.OperationChildren.Count))
            {
                return false;
            }
            // Children are compared pairwise by position. The same reference, two nulls included,
            // passes; otherwise a null on this side fails, and non-null items must be structurally
            // equal.
            for (int operationChildrenIter = 0; (operationChildrenIter < this.OperationChildren.Count); operationChildrenIter++)
            {
                if (((this.OperationChildren[operationChildrenIter] != value.OperationChildren[operationChildrenIter]) 
                            && ((this.OperationChildren[operationChildrenIter] == null) 
                            || (this.OperationChildren[operationChildrenIter].StructureEquals(value.OperationChildren[operationChildrenIter]) == false))))
                {
                    return false;
                }
            }
            // Version uses C# string equality, which is ordinal and case-sensitive, and null
            // equals only null.
            if ((this.Version != value.Version))
            {
                return false;
            }
            // Operations follows the child rule: the same instance or both null pass, and
            // otherwise this side must be non-null and structurally equal.
            if (((this.Operations != value.Operations) 
                        && ((this.Operations == null) 
                        || (this.Operations.StructureEquals(value.Operations) == false))))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The same fixed name FriendlyTypeName returns, available without an instance.
        /// </summary>
        public static string FriendlyTypeNameStatic {
            get {
                return "OperationsType";
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName {
            get {
                return OperationsType.FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Element name written by GetBimlFragment. It matches the name ParseChild accepts for the
        /// nested Operations node.
        /// </summary>
        public override string GetSchemaLocalName() {
            return "Operations";
        }
        
        /// <summary>
        /// Gathers referenced items from the base, then from each child in list order, then from
        /// Operations when it is set, into one new list.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> items = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            System.Collections.IEnumerator enumerator = this.OperationChildren.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    OperationType operationChildrenItem = ((OperationType)(enumerator.Current));
                    items.AddRange(operationChildrenItem.GetAllItemsReferencedByDefinedSuccessors());
                }
            }
            finally
            {
                System.IDisposable disposable = (enumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
            if ((this.Operations != null)) {
                items.AddRange(this.Operations.GetAllItemsReferencedByDefinedSuccessors());
            }
            return items;
        }

        protected override void ParseAttribute(System.Xml.Linq.XAttribute attribute, ParserContext context) {
            // Matches only a Version attribute with no namespace. The value goes through the
            // setter, so a parsed non-null value is marked as explicitly set and raises a change.
            // The IFrameworkItem annotation added here is the one MergeFrom later swaps.
            if ((attribute.Name == ((System.Xml.Linq.XName)("Version"))))
            {
                this.Version = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Version");
            } else {
                base.ParseAttribute(attribute, context);
            }
        }

        protected override void ParseChild(System.Xml.Linq.XElement child, ParserContext context) {
            // Child names are compared in the context's default XML namespace. A child named
            // Operation joins the list, and one named Operations becomes the single nested node.
            if ((child.Name == System.Xml.Linq.XName.Get("Operation", context.LanguageSettings.DefaultXmlNamespace)))
            {
                OperationType astNode = new OperationType(this);
                astNode.BimlFile = context.BimlFile;
                // With XObject rebinding disabled, the mapping keeps whatever object the fresh
                // node's own mapping already holds, or null, instead of binding to child.
                astNode.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(context.DisableXObjectRebinding ? ((astNode.XmlMapping == null) 
                                ? null : astNode.XmlMapping.GetXObject()) : child, "OperationChildren", context.BimlFile);
                astNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                // The Biml file, mapping and change-tracking flag are set before ParseInto, so the
                // nested parse sees them; the node is attached only after its own content is
                // parsed.
                ParserContext subContext = context.CreateSubContext(child, astNode);
                astNode.ParseInto(subContext);
                this.OperationChildren.Add(astNode);
            } else if ((child.Name == System.Xml.Linq.XName.Get("Operations", context.LanguageSettings.DefaultXmlNamespace)))
            {
                OperationType astNode = new OperationType(this);
                astNode.BimlFile = context.BimlFile;
                astNode.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(context.DisableXObjectRebinding ? ((astNode.XmlMapping == null) 
                                ? null : astNode.XmlMapping.GetXObject()) : child, "Operations", context.BimlFile);
                astNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext subContext = context.CreateSubContext(child, astNode);
                astNode.ParseInto(subContext);
                // Each Operations element is assigned through the setter, so when several appear
                // the last one parsed wins.
                this.Operations = astNode;
            } else {
                // Any other element name is left to the base parser.
                base.ParseChild(child, context);
            }
        }


        /// <summary>
        /// Version defaults to null, which means no attribute is written.
        /// </summary>
        public static string VersionDefaultValue {
            get {
                return default(string);
            }
        }


        /// <summary>
        /// Only Version has a default declared here; any other name is looked up on AstNode.
        /// </summary>
        public static object GetDefaultValue(string propertyName) {
            if ((propertyName == "Version")) {
                return OperationsType.VersionDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName) {
            // Casts the boxed result to T, so T must match the type that is actually returned.
            return ((T)(OperationsType.GetDefaultValue(propertyName)));
        }

        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string localName = this.GetSchemaLocalName();
            // A Version of 1.0 with no children comes out as a self-closing Operations element
            // carrying Version="1.0" at the given indent.
            builder.Append(indentCount, "<{0}", localName);
            this.GetBimlAttributeFragment(builder);
            // Only this element gets the xmlns declaration; children are rendered without one and
            // inherit it.
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            // If the element has no child nodes, output it as self-closing and return
            if (!this.HasAnyBimlChildNodes()) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Otherwise, process the child nodes
            this.GetBimlChildFragment(builder, indentCount+1);
            // Output the closing tag
            builder.AppendLine(indentCount, "</{0}>", localName);
        }

        public override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder) {
            // Version is written only when non-null, with XML attribute escaping; a null value
            // leaves the attribute out instead of writing it empty.
            base.GetBimlAttributeFragment(builder);
            if ((this.Version != null)) {
                builder.Append(" Version=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((this.Version == null) ? string.Empty : this.Version));
            }
        }

        public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            // Children are rendered in list order, then Operations, all at the indent passed in,
            // and the result is always true.
            base.GetBimlChildFragment(builder, indentCount);
            if ((this.OperationChildren.Count > 0)) {
                System.Collections.IEnumerator enumerator = this.OperationChildren.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        ((OperationType)(enumerator.Current)).GetBimlFragment(builder, indentCount, false);
                    }
                }
                finally {
                    System.IDisposable disposable = (enumerator as System.IDisposable);
                    if ((disposable != null)) {
                        disposable.Dispose();
                    }
                }
            }
            if ((this.Operations != null)) {
                this.Operations.GetBimlFragment(builder, indentCount, false);
            }
            return true;
        }

        public override bool HasAnyBimlChildNodes() {
            // True when there is any child, a nested Operations node or base child content;
            // GetBimlFragment uses this to choose a self-closing element.
            return ((this.OperationChildren.Count > 0) 
                        || ((this.Operations != null) 
                        || base.HasAnyBimlChildNodes()));
        }
    }
}
