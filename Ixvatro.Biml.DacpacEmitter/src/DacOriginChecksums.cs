/*
 * Models a node that holds an ordered list of Checksum children and keeps that list in step with
 * its backing XML element. Parsing fills the list through ParseChild. Each change to the list then
 * arrives at NotifyCollectionPropertyChanged, which tags the new items and passes the change on.
 * The engine later calls EmitXmlForAction or EmitXmlForProperty, which send each add, remove, move
 * or replace to a helper that edits the XElement tree directly. The same list also drives copy,
 * merge, duplication, structural comparison, JSON output and Biml text output. The collection must
 * be created in the constructor before any of these members can run.
 */
#pragma warning disable CS1591

namespace Ixvatro.Biml.DacpacEmitter.Model {
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Markup;
    using System.ComponentModel;
    using Ixvatro.Utility.Common;
    using System.Xml.Linq;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Extensions;
    using System.Text;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System;
    using Ixvatro.Utility.Tuples;
    using System.Reflection;
    using Ixvatro.Utility.Files;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Biml.DacpacEmitter.Model;

    public partial class DacOriginChecksums : AstNode {
        
        /// <summary>
        /// Backing list for Checksums. It is created once in InitializeAstNode, and every other
        /// member reads it through the get-only property.
        /// </summary>
        private VulcanCollection<Checksum> _checksums;
        
        /// <summary>
        /// The constructor builds the empty collection, so Checksums is never null on a constructed
        /// node. DuplicateHusk relies on this.
        /// </summary>
        public DacOriginChecksums(IFrameworkItem parentItem) : 
                base(parentItem) {
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// The binding maps child elements named "Checksum" onto this property. There is no setter,
        /// so callers change the list's contents instead of replacing the list.
        /// </summary>
        [AstXNameBinding("Checksum", PropertyRole.Child, SchemaType.Backing, true)]
        public VulcanCollection<Checksum> Checksums {
            get {
                return this._checksums;
            }
        }
        
        /// <summary>
        /// Looks up a property by name. Only "Checksums" is answered here; every other name goes to
        /// the base lookup.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            if ((propertyName == "Checksums")) {
                return this.Checksums;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// The local handler runs before the base notification, so new items already carry their
        /// property name when the base class sees the change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
            if ((propertyName == "Checksums")) {
                this._checksums_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        /// <summary>
        /// For Add and Replace, each incoming item is tagged with the property name "Checksums" so
        /// that naming and emit code can tell which collection owns it. Remove, Move and Reset
        /// leave the items untouched. The change is then raised on this node and forwarded to the
        /// notification target, if one is set.
        /// </summary>
        private void _checksums_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (((e.Action == NotifyCollectionChangedAction.Add) 
                        || (e.Action == NotifyCollectionChangedAction.Replace))) {
                // Each entry in NewItems is cast to IFrameworkItem, so an entry of any other type
                // throws InvalidCastException here.
                foreach (IFrameworkItem item in e.NewItems) {
                    item.XmlMapping.PropertyName = "Checksums";
                }
            }
            base.VulcanOnCollectionPropertyChanged("Checksums", e);
            if ((this.PropertyChangeNotificationTarget != null)) {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Checksums", e);
            }
        }
        
        /// <summary>
        /// The base copy runs first. When the source is also a DacOriginChecksums, its Checksum
        /// instances themselves, not copies, are re-parented to this node and appended after any
        /// existing items. A source of another type gets only the base copy.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
            base.CopyFrom(frameworkItem, unboundReferences);
            DacOriginChecksums typedItem = (frameworkItem as DacOriginChecksums);
            if ((typedItem != null)) {
                foreach (Checksum item in typedItem.Checksums) {
                    item.ParentItem = this;
                    this.Checksums.Add(item);
                }
            }
        }
        
        /// <summary>
        /// The merge of this node's own list runs only when the source is a DacOriginChecksums;
        /// otherwise only the base merge happens.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            DacOriginChecksums typedItem = (frameworkItem as DacOriginChecksums);
            if ((typedItem != null)) {
                this.Checksums_MergeCollectionProperty(typedItem.Checksums, unboundReferences, mergeBoundXObjects);
            }
        }
        
        /// <summary>
        /// Aligns this list to the source by position. sizeAdjust is the source count minus the
        /// current count. While it is positive, a blank item of the source item's type is inserted
        /// at the current position. Trace with source 3 and this 1: blanks go in at 0 and 1, which
        /// pushes the old item to 2, where it merges with source[2]. With source 1 and this 3, the
        /// inner loop removes index 0 twice, and the old third item merges with source[0].
        /// </summary>
        private void Checksums_MergeCollectionProperty(VulcanCollection<Checksum> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            int sizeAdjust = (sourceList.Count - this.Checksums.Count);
            int i = 0;
            foreach (Checksum item in sourceList) {
                if ((sizeAdjust != 0)) {
                    if ((sizeAdjust > 0)) {
                        this.Checksums.Insert(i, ((Checksum)(AstNode.InstantiateForMerge(item.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                        sizeAdjust = (sizeAdjust - 1);
                    }
                    else {
                        while ((sizeAdjust < 0)) {
                            this.Checksums.RemoveAt(i);
                            sizeAdjust = (sizeAdjust + 1);
                        }
                    }
                }
                // A slot whose runtime type matches the source item is merged in place. Otherwise
                // it is replaced by a new instance of the source's type before merging, so every
                // slot ends up with the source's type.
                if ((this.Checksums[i].GetType() == item.GetType())) {
                    this.Checksums[i].MergeFrom(item, unboundReferences, mergeBoundXObjects);
                }
                else {
                    this.Checksums.RemoveAt(i);
                    this.Checksums.Insert(i, ((Checksum)(AstNode.InstantiateForMerge(item.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                    this.Checksums[i].MergeFrom(item, unboundReferences, mergeBoundXObjects);
                }
                i = (i + 1);
            }
            // This handles an empty source, where the loop above never runs. For example, with
            // source 0 and this 2, index 0 is removed twice and the list ends empty.
            while ((sizeAdjust < 0)) {
                this.Checksums.RemoveAt(i);
                sizeAdjust = (sizeAdjust + 1);
            }
        }
        
        /// <summary>
        /// Any action for "Checksums" is cast to AstEngineCollectionAction. An action of another
        /// kind with that name throws InvalidCastException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action) {
            base.EmitXmlForAction(action);
            if ((action.PropertyName == "Checksums")) {
                this.Checksums_EmitCollectionXml(((AstEngineCollectionAction)(action)));
            }
        }
        
        /// <summary>
        /// A per-index property update is treated as a replacement of the element at that index.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            base.EmitXmlForProperty(propertyName, index);
            if ((propertyName == "Checksums")) {
                this.Checksums_EmitCollectionReplaceXml(index);
            }
        }
        
        /// <summary>
        /// Sends one collection action to its XML helper. Adds are applied one index at a time,
        /// starting at NewStartingIndex.
        /// </summary>
        private void Checksums_EmitCollectionXml(AstEngineCollectionAction action) {
            if ((action.ActionType == ActionType.Add)) {
                this.Checksums_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if ((action.ActionType == ActionType.Remove)) {
                // Removals run from the last removed item back to the first, so the higher
                // positions go first and the lower ones stay valid. For example, OldStartingIndex
                // 2 with three removed items deletes the elements at 4, 3 and 2.
                for (int i = (action.OldItems.Count - 1); (i >= 0); i = (i - 1)) {
                    this.Checksums_EmitCollectionRemoveXml(i, action);
                }
                // Once the list is empty, the helper also tries to remove a "Checksums" child
                // element and any blank text left in this element.
                if ((this.Checksums.Count == 0)) {
                    this.RemoveCollectionXmlElement("Checksums");
                }
            }
            if ((action.ActionType == ActionType.Clear)) {
                this.Checksums_EmitCollectionClearXml();
            }
            if ((action.ActionType == ActionType.Move)) {
                this.Checksums_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if ((action.ActionType == ActionType.Replace)) {
                this.Checksums_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        
        /// <summary>
        /// Gets the XML for the item at index and attaches it to this node's XML. An item that
        /// already has an XPath reuses its own XObject, renamed to "Checksum" with no namespace. An
        /// item without an XPath is written out as Biml text and parsed back.
        /// </summary>
        private void Checksums_EmitCollectionAddXml(int index) {
            XElement wrapper = null;
            Checksum item = this.Checksums[index];
            XName name = XName.Get("Checksum");
            item.ParentItem = this;
            XObject newObject = null;
            if ((item.XmlMapping.XPath != null)) {
                newObject = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), name);
            }
            else {
                CulturedStringBuilder itemBuilder = new CulturedStringBuilder();
                item.GetBimlFragment(itemBuilder, 0, false);
                // XElement.Parse throws XmlException if the generated fragment is not well formed.
                XElement itemXElement = XElement.Parse(itemBuilder.ToString());
                // Parsed fragments with no namespace are placed in the package namespace, so they
                // match the names the parser expects.
                if (string.IsNullOrWhiteSpace(itemXElement.Name.NamespaceName)) {
                    itemXElement.Name = XName.Get(itemXElement.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newObject = itemXElement;
            }
            // When there is no wrapper and this node is mapped, the new object is appended as the
            // last child of this node's element.
            if (((wrapper == null) 
                        && (this.XmlMapping.XPath != null))) {
                ((XElement)(this.XmlMapping.GetXObject())).Add(newObject);
            }
            else {
                if ((wrapper != null)) {
                    // When a wrapper is present, index 0 goes in before the wrapper. Other indexes
                    // go in after it, with the wrapper's left padding copied onto the new item
                    // and, for an item with child elements, onto each descendant and its end, so
                    // the indentation matches.
                    if ((index == 0)) {
                        wrapper.AddBeforeSelf(newObject);
                    }
                    else {
                        XText leftPadding = XmlEmitter.GetLeftPadding(wrapper, 0, true);
                        if ((leftPadding != null)) {
                            XElement itemXElement = (newObject as XElement);
                            if (((itemXElement != null) 
                                        && itemXElement.HasElements)) {
                                XText itemLeftPadding = XmlEmitter.GetLeftPadding(wrapper, 0, false);
                                foreach (XElement descendant in itemXElement.Descendants()) {
                                    descendant.AddBeforeSelf(itemLeftPadding);
                                }
                                itemXElement.LastNode.AddAfterSelf(itemLeftPadding);
                                wrapper.AddAfterSelf(new object[] {
                                                leftPadding,
                                                itemXElement});
                            }
                            else {
                                wrapper.AddAfterSelf(new object[] {
                                                leftPadding,
                                                newObject});
                            }
                        }
                        else {
                            // If no padding can be found, a plain newline separates the wrapper
                            // from the new object.
                            wrapper.AddAfterSelf(new object[] {
                                            new XText(Environment.NewLine),
                                            newObject});
                        }
                    }
                }
            }
            // The item is rebound to the new XObject, so later replace and remove steps find this
            // exact node.
            item.XmlMapping = new XmlMapping(newObject, "Checksums", this.BimlFile);
        }
        
        /// <summary>
        /// Emits count additions one after another, at startingIndex, startingIndex + 1, and so on.
        /// </summary>
        private void Checksums_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            for (int i = 0; (i < count); i = (i + 1)) {
                this.Checksums_EmitCollectionAddXml((startingIndex + i));
            }
        }
        
        /// <summary>
        /// This runs only when this node has both a mapping and a file. It finds the child at
        /// OldStartingIndex + index and deletes the run of whitespace-only text nodes just before
        /// it, so no blank lines are left behind. The run stops at the first node that is not text
        /// or not blank, and then the element itself is removed.
        /// </summary>
        private void Checksums_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action) {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null))) {
                XElement parent = (this.XmlMapping.GetXObject() as XElement);
                if ((parent != null)) {
                    XElement containerElement = parent;
                    if ((containerElement != null)) {
                        XElement existingElement = XmlEmitter.GetTargetCollectionXElement(containerElement, (action.OldStartingIndex + index), true);
                        if ((existingElement != null)) {
                            XText nextNode = (existingElement.PreviousNode as XText);
                            while (((nextNode != null) 
                                        && (nextNode.ToString().Trim().Length == 0))) {
                                XText temp = (nextNode.PreviousNode as XText);
                                nextNode.Remove();
                                nextNode = temp;
                            }
                            existingElement.Remove();
                        }
                    }
                }
            }
        }
        
        private void Checksums_EmitCollectionClearXml() {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null))) {
                XElement element = (this.XmlMapping.GetXObject() as XElement);
            }
        }
        
        /// <summary>
        /// The XML changes only if there is more than one item and the position really changes. The
        /// list already holds its new order, so the count is unchanged.
        /// </summary>
        private void Checksums_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null))) {
                XElement parent = (this.XmlMapping.GetXObject() as XElement);
                if ((parent != null)) {
                    XElement existingElement = parent;
                    if (((existingElement != null) 
                                && ((this.Checksums.Count > 1) 
                                && (oldIndex != newIndex)))) {
                        // The moved element is taken out first, so the later lookups count
                        // positions among the remaining elements.
                        XElement moved = XmlEmitter.GetTargetCollectionXElement(existingElement, oldIndex, true);
                        moved.Remove();
                        // The last slot has no element at newIndex after the removal, so the move
                        // attaches after the element at newIndex - 1. For example, with three
                        // items, moving 0 to 2 places the element after the one now at 1. Moving 2
                        // to 0 inserts it before the element at 0.
                        if ((newIndex == (this.Checksums.Count - 1))) {
                            XmlEmitter.GetTargetCollectionXElement(existingElement, (newIndex - 1), true).AddAfterSelf(moved);
                        }
                        else {
                            XmlEmitter.GetTargetCollectionXElement(existingElement, newIndex, true).AddBeforeSelf(moved);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Swaps the element at index for the item's own XObject, renamed to "Checksum" in the
        /// package namespace. The item must already have an XML mapping. Its mapping is rebound
        /// before the swap so that it points at the inserted object.
        /// </summary>
        private void Checksums_EmitCollectionReplaceXml(int index) {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null))) {
                XElement parent = (this.XmlMapping.GetXObject() as XElement);
                if ((parent != null)) {
                    XElement element = parent;
                    if ((element != null)) {
                        XElement existingElement = XmlEmitter.GetTargetCollectionXElement(element, index, true);
                        Checksum item = this.Checksums[index];
                        XName name = XName.Get("Checksum", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        item.ParentItem = this;
                        XObject newObject = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), name);
                        item.XmlMapping = new XmlMapping(newObject, "Checksums", this.BimlFile);
                        existingElement.ReplaceWith(newObject);
                    }
                }
            }
        }
        
        /// <summary>
        /// Unlike the per-item removal, the loop here removes every text node that comes just
        /// before the element, whatever its content.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName) {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null))) {
                XElement parent = (this.XmlMapping.GetXObject() as XElement);
                if ((parent != null)) {
                    // This lookup uses the package namespace, while the other helpers work on this
                    // node's own element.
                    XElement removing = parent.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((removing != null)) {
                        XText node = (removing.PreviousNode as XText);
                        while ((node != null)) {
                            XText next = (node.PreviousNode as XText);
                            node.Remove();
                            node = next;
                        }
                        removing.Remove();
                    }
                    // When no child elements are left and only whitespace text remains, the
                    // leftover nodes are cleared so the element does not keep blank indentation.
                    if (((parent.HasElements == false) 
                                && StringChecker.IsNullOrWhiteSpace(parent.Value))) {
                        parent.RemoveNodes();
                    }
                }
            }
        }
        
        /// <summary>
        /// Ties the collection to this node under the name "Checksums", the same string that the
        /// handler, the emitters and the lookups all compare against.
        /// </summary>
        private void InitializeAstNode() {
            this._checksums = new VulcanCollection<Checksum>();
            this._checksums.ParentItem = this;
            this._checksums.PropertyName = "Checksums";
        }
        
        /// <summary>
        /// Returns the base's defined nodes followed by the direct Checksum children only. Their
        /// own descendants are not listed here.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes() {
            VulcanCollection<IFrameworkItem> references = new VulcanCollection<IFrameworkItem>();
            references.AddRange(base.DefinedAstNodes());
            if ((this._checksums != null)) {
                foreach (Checksum val in this._checksums) {
                    references.Add(val);
                }
            }
            return references;
        }
        
        /// <summary>
        /// The element is named "Checksums" only when the parent is a DacOrigin and the mapping
        /// records that property. Any other placement uses the base name. GetBimlFragment uses this
        /// name for its tags.
        /// </summary>
        public override string GetSchemaLocalName() {
            if (((this.ParentItem is DacOrigin) 
                        && (this.XmlMapping.PropertyName == "Checksums"))) {
                return "Checksums";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Returns a new list holding only this node's own scope boundary.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
            return new List<IScopeBoundary>(new IScopeBoundary[] {
                        this.ScopeBoundary});
        }
        
        /// <summary>
        /// Every Duplicate overload leads to the four-argument one. A missing parent defaults to
        /// the current parent, and a missing map to an empty dictionary.
        /// </summary>
        public override IFrameworkItem Duplicate() {
            return this.Duplicate(this.ParentItem);
        }
        
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// SymbolTable must place this node and each of its Checksum children in duplicateMapping.
        /// DuplicateInto and the return then read those entries, and a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(DacOriginChecksums).IsAssignableFrom(targetItem.GetType()) == false))) {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            DacOriginChecksums typedTarget = ((DacOriginChecksums)(targetItem));
            foreach (Checksum val in this.Checksums) {
                IFrameworkItem targetChildItem = duplicateMapping[val];
                typedTarget.Checksums.Add(((Checksum)(targetChildItem)));
                val.DuplicateInto(targetChildItem, duplicateMapping);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
            DacOriginChecksums result = new DacOriginChecksums(parentItem);
            result.XmlMapping.PropertyName = this.XmlMapping.PropertyName;
            return result;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if ((includeEmptyCollections || (0 < this.Checksums.Count))) {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "checksums" : "Checksums"));
                builder.AppendLine();
                includeLeadingComma = true;
                bool includeLeadingInnerComma = true;
                foreach (object item in this.Checksums) {
                    builder.AppendFormat("{0}{{ ", (includeLeadingInnerComma ? string.Empty : ","));
                    bool tempIncludeLeadingInnerComma = false;
                    ((AstNode)(item)).GetJson(builder, ref tempIncludeLeadingInnerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    includeLeadingInnerComma = false;
                }
                builder.AppendLine("]");
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            if (((input.IndexOf("/", StringComparison.Ordinal) < 0) 
                        && (input == "Checksums"))) {
                return typeof(DacOriginChecksums).GetProperty("Checksums");
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>Provides a list of all properties that this type can be a parent of.</summary>
        /// <returns>Returns an IEnumerable of propertyInfo.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            return new List<PropertyInfo>(new PropertyInfo[] {
                        });
        }
        
        /// <summary>
        /// Returns false for null and for values that are not DacOriginChecksums. Otherwise it
        /// compares the two structures.
        /// </summary>
        public override bool StructureEquals(object value) {
            DacOriginChecksums typedValue = (value as DacOriginChecksums);
            return ((typedValue != null) 
                        && this.StructureEquals(typedValue));
        }
        
        /// <summary>
        /// The comparison depends on order. The base state and counts must match, and then each
        /// pair at the same index must be the same reference or structurally equal. A null slot on
        /// this side that faces a different reference counts as unequal.
        /// </summary>
        private bool StructureEquals(DacOriginChecksums value) {
            if ((base.StructureEquals(value) == false)) {
                return false;
            }
            if ((this.Checksums.Count != value.Checksums.Count)) {
                return false;
            }
            for (int i = 0; (i < this.Checksums.Count); i = (i + 1)) {
                if ((object.ReferenceEquals(this.Checksums[i], value.Checksums[i]) == false)) {
                    if (((this.Checksums[i] == null) 
                                || (this.Checksums[i].StructureEquals(value.Checksums[i]) == false))) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The type name is fixed and does not depend on the instance. The FriendlyTypeName
        /// override below returns it.
        /// </summary>
        public new static string FriendlyTypeNameStatic {
            get {
                return "DacOriginChecksums";
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName {
            get {
                return DacOriginChecksums.FriendlyTypeNameStatic;
            }
        }
        
        /// <summary>
        /// The result is the base's references followed by each child's references, in list order.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> returnList = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnList.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (Checksum item in this.Checksums) {
                returnList.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return returnList;
        }
        
        /// <summary>
        /// Only elements named "Checksum" in the context's default namespace become children. Every
        /// other element goes to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context) {
            if ((child.Name == XName.Get("Checksum", context.LanguageSettings.DefaultXmlNamespace))) {
                Checksum value = new Checksum(this);
                value.BimlFile = context.BimlFile;
                // When rebinding is turned off, the item keeps its existing mapped object instead
                // of this element, or null if it has no mapping yet.
                value.XmlMapping = new Ixvatro.Utility.Xml.XmlMapping(context.DisableXObjectRebinding ? ((value.XmlMapping == null) ? null : value.XmlMapping.GetXObject()) : child, "Checksums", context.BimlFile);
                value.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                ParserContext subContext = context.CreateSubContext(child, value);
                value.ParseInto(subContext);
                // The item is added only after ParseInto, so the collection-changed handling sees
                // an item that is fully parsed.
                this.Checksums.Add(value);
                return;
            }
            base.ParseChild(child, context);
        }
        
        /// <summary>
        /// This type adds no defaults of its own, so every lookup goes to AstNode.
        /// </summary>
        public new static object GetDefaultValue(string propertyName) {
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// The generic form casts the untyped default to T, and the cast throws if the stored value
        /// does not fit T.
        /// </summary>
        public new static T GetDefaultValue<T>(string propertyName) {
            return ((T)(DacOriginChecksums.GetDefaultValue(propertyName)));
        }
        
        /// <summary>
        /// Writes the opening tag, its attributes and the optional xmlns declaration. With no child
        /// nodes, the tag self-closes, for example "&lt;Checksums /&gt;". Otherwise the children
        /// are written one level deeper, followed by a closing tag with the same name.
        /// </summary>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            string schemaName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            if ((this.HasAnyBimlChildNodes() == false)) {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", schemaName);
            return;
        }
        
        /// <summary>
        /// Writes the base children, then each Checksum fragment at the same indent and without a
        /// namespace. The result is true in every case.
        /// </summary>
        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) {
            base.GetBimlChildFragment(builder, indentCount);
            if ((0 < this.Checksums.Count)) {
                foreach (Checksum val in this.Checksums) {
                    val.GetBimlFragment(builder, indentCount, false);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Returns true if there is any Checksum child or the base has children. GetBimlFragment
        /// uses this to decide whether the tag self-closes.
        /// </summary>
        public override bool HasAnyBimlChildNodes() {
            return ((0 < this.Checksums.Count) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
