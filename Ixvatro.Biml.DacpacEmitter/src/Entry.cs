/*
 * Entry is a tree node that owns five ordered child collections (references, elements,
 * annotations, attached annotations and positions) and keeps them in step with the XML element it
 * is mapped to. ParseChild fills the collections from wrapper elements in the XML. Each later
 * collection change passes through NotifyCollectionPropertyChanged into a per-collection handler.
 * For every collection except positions, that handler also undefines and defines symbols, and each
 * handler then records and forwards the change. Edits are written back to the mapped XElement
 * through EmitXmlForAction and EmitXmlForProperty, which dispatch to per-collection insert,
 * remove, clear, move and replace emitters. MergeFrom, CopyFrom and DuplicateInto move or rebuild
 * children between Entry instances, while GetBimlChildFragment, GetJson and StructureEquals walk
 * the five collections in one fixed order: references, elements, annotations, attached
 * annotations, positions.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Text;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Reflection;
    using System.Linq;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Extensions;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Files;

    /// <summary>Entry</summary>
    public  class Entry : AstNode {
        /// <summary>
        /// Backing list for References, created once in InitializeAstNode with this node as
        /// ParentItem and the property name used to route its change events. It is assigned nowhere
        /// else in this class, and the emit and merge code indexes into it without null checks.
        /// </summary>
        private VulcanCollection<ReferencesType> _references;
        /// <summary>
        /// Backing list for Elements, created alongside the others in InitializeAstNode and tagged
        /// with the name Elements, which the routing, emit and merge code tests as a literal.
        /// </summary>
        private VulcanCollection<ElementType> _elements;
        /// <summary>
        /// Backing list for Annotations, holding AnnotationType items whose symbols are defined and
        /// undefined as they join and leave the list.
        /// </summary>
        private VulcanCollection<AnnotationType> _annotations;
        /// <summary>
        /// Backing list for AttachedAnnotations, holding AnnotationReferenceType items that are
        /// written as AttachedAnnotation elements inside an AttachedAnnotations wrapper.
        /// </summary>
        private VulcanCollection<AnnotationReferenceType> _attachedAnnotations;
        /// <summary>
        /// Backing list for Positions, the one collection whose items are treated as plain
        /// framework items, with no symbol definitions and no name matching during merge.
        /// </summary>
        private VulcanCollection<PositionType> _positions;

        /// <summary>
        /// Initialize is required during the object construction phase.  If
        /// Initialize is not called, proper edit tracking, GetCode, and other
        /// important properties will not be enabled.
        /// </summary>
        public Entry(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem) {
            // The collections must exist before anything else touches the node, because the
            // getters hand them out directly and the merge, emit and JSON code reads their counts
            // and items without checking for null.
            InitializeAstNode();
        }

        #region Properties
        /// <summary>References</summary>
        [AstXNameBindingAttribute("Reference", PropertyRole.EmptyCollectionGrouping, SchemaType.Attribute, true)]
        public VulcanCollection<ReferencesType> References {
            // There is no setter, so callers add, remove and reorder through this one instance;
            // the reference returned stays the same for the node's lifetime.
            get { return _references; }
        }

        /// <summary>Elements</summary>
        [AstXNameBindingAttribute("Element", PropertyRole.EmptyCollectionGrouping, SchemaType.Attribute, true)]
        public VulcanCollection<ElementType> Elements {
            // The binding attribute's item name Element is the same local name that ParseChild,
            // the add emitter and GetReflectionInfoFromXmlParsePath test for.
            get { return _elements; }
        }

        /// <summary>Annotations</summary>
        [AstXNameBindingAttribute("Annotation", PropertyRole.EmptyCollectionGrouping, SchemaType.Attribute, true)]
        public VulcanCollection<AnnotationType> Annotations {
            // The wrapper name Annotations is the literal used for change routing, XML lookup and
            // JSON output of this collection alike.
            get { return _annotations; }
        }

        /// <summary>AttachedAnnotations</summary>
        [AstXNameBindingAttribute("AttachedAnnotation", PropertyRole.EmptyCollectionGrouping, SchemaType.Attribute, true)]
        public VulcanCollection<AnnotationReferenceType> AttachedAnnotations {
            // The model item type is AnnotationReferenceType, but the XML writes each item as
            // AttachedAnnotation under an AttachedAnnotations wrapper.
            get { return _attachedAnnotations; }
        }

        /// <summary>Positions</summary>
        [AstXNameBindingAttribute("Position", PropertyRole.EmptyCollectionGrouping, SchemaType.Attribute, true)]
        public VulcanCollection<PositionType> Positions {
            // Items here are merged purely by position and count, and their change handler neither
            // defines nor undefines symbols.
            get { return _positions; }
        }

        #endregion // Properties

        #region Tracking & Models
        /// <summary>
        /// GetPropertyValue returns the value for the fully qualified property
        /// name provided.  Used during various tree update operations.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName) {
            // Comparisons are exact and case-sensitive; a name that matches none of the five,
            // including null, falls through to the base lookup.
            if (propertyName == "References") return this.References;
            if (propertyName == "Elements") return this.Elements;
            if (propertyName == "Annotations") return this.Annotations;
            if (propertyName == "AttachedAnnotations") return this.AttachedAnnotations;
            if (propertyName == "Positions") return this.Positions;
            // Properties held by the base class, and unknown names, are resolved by the base
            // implementation.
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// This method recieves all changed collection events and routes
        /// them to the appropriate handlers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e) {
            // The tests are independent rather than chained with else, but the five names are
            // distinct, so at most one local handler runs for any given name.
            if (propertyName == "References") _references_CollectionChanged(sender, e);
            if (propertyName == "Elements") _elements_CollectionChanged(sender, e);
            if (propertyName == "Annotations") _annotations_CollectionChanged(sender, e);
            if (propertyName == "AttachedAnnotations") _attachedAnnotations_CollectionChanged(sender, e);
            if (propertyName == "Positions") _positions_CollectionChanged(sender, e);
            // The base notification runs after the local handler for every property name,
            // including names this class does not own.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        #region Collection Property Patching
        /// <summary>
        /// Keeps symbol definitions in step with References membership. Outgoing items are
        /// undefined, and incoming items are tagged with the owning property name and then defined.
        /// Only after that is the change recorded and passed to the notification target.
        /// </summary>
        private void _references_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Replace appears in both branches, so during a replace the old item is undefined
            // before the new item defines its symbol.
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // OldItems is populated only for Remove and Replace actions, which is why this
                // loop is guarded; an item that is not referenceable throws InvalidCastException
                // on the cast.
                foreach (var old in e.OldItems) {
                    ((Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)old).Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Move and Reset actions skip both branches and only reach the recording and
                // forwarding steps below.
                foreach (var n in e.NewItems) {
                    // Incoming items must implement the referenceable interface and the XML
                    // mapping provider interface; either cast throws InvalidCastException
                    // otherwise.
                    var newItem = (Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)n;
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "References";
                    // The mapping's property name is set first, so the item is already tagged as a
                    // References child when DefineSymbol runs.
                    newItem.DefineSymbol();
                }
            }

            // The change is recorded under the literal name References; the sender argument is not
            // read anywhere in this handler.
            base.VulcanOnCollectionPropertyChanged("References", e);

            // The notification target is optional. When it is null the change stops here; when it
            // is set, it receives this node as sender rather than the collection.
            if (PropertyChangeNotificationTarget != null) {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "References", e);
            }
        }

        /// <summary>
        /// Runs the same sequence as the References handler for the Elements list. Outgoing items
        /// are undefined, incoming ones are tagged with Elements and defined, and the change is
        /// then recorded and forwarded.
        /// </summary>
        private void _elements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Reading OldItems for an Add event would yield null, so only removing and
                // replacing actions enter this loop.
                foreach (var old in e.OldItems) {
                    ((Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)old).Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // NewItems is null for Remove events, which is why this loop is guarded by the Add
                // and Replace test.
                foreach (var n in e.NewItems) {
                    // The cast to the referenceable interface is needed because DefineSymbol is
                    // called on the item after it is tagged.
                    var newItem = (Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)n;
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "Elements";
                    newItem.DefineSymbol();
                }
            }

            // Recording uses the literal Elements, not the PropertyName stored on the collection
            // that raised the event.
            base.VulcanOnCollectionPropertyChanged("Elements", e);

            // Forwarding passes this node, the property name and the original event arguments
            // unchanged to the target.
            if (PropertyChangeNotificationTarget != null) {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Elements", e);
            }
        }

        /// <summary>
        /// Annotation items follow the same undefine-then-define cycle. A removed annotation's
        /// symbol is withdrawn before any replacing annotation registers its own.
        /// </summary>
        private void _annotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Every old item is undefined, even when the same instance is added back by a
                // later event.
                foreach (var old in e.OldItems) {
                    ((Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)old).Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Incoming annotations are tagged with Annotations so that their XML mapping
                // reports the collection they now belong to.
                foreach (var n in e.NewItems) {
                    var newItem = (Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)n;
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "Annotations";
                    // DefineSymbol runs once per incoming item, in NewItems order.
                    newItem.DefineSymbol();
                }
            }

            // Recording happens only after all symbol updates for this event have run.
            base.VulcanOnCollectionPropertyChanged("Annotations", e);

            // With no target set, the change is still recorded by the base class above.
            if (PropertyChangeNotificationTarget != null) {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Annotations", e);
            }
        }

        /// <summary>
        /// Handles AttachedAnnotations changes with the same four steps as the other named
        /// collections. The property name written into the mapping and passed onward is
        /// AttachedAnnotations.
        /// </summary>
        private void _attachedAnnotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Remove ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Removed attached annotations are undefined one by one in OldItems order.
                foreach (var old in e.OldItems) {
                    ((Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)old).Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Each incoming item is cast to the referenceable interface before it is tagged
                // and defined.
                foreach (var n in e.NewItems) {
                    var newItem = (Ixvatro.Flow.FlowFramework.Model.IReferenceableItem)n;
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "AttachedAnnotations";
                    // The item is defined only after its mapping property name is set to
                    // AttachedAnnotations.
                    newItem.DefineSymbol();
                }
            }

            // The base class receives the same event arguments that arrived from the collection.
            base.VulcanOnCollectionPropertyChanged("AttachedAnnotations", e);

            if (PropertyChangeNotificationTarget != null) {
                // The forwarded sender is this node, so the target sees which Entry owns the
                // changed list.
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttachedAnnotations", e);
            }
        }

        /// <summary>
        /// Positions are handled more simply than the other four collections. Items are cast only
        /// to the framework item interface, and no symbols are defined or undefined. Removals
        /// therefore need no handling before the change is recorded.
        /// </summary>
        private void _positions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Replace) {

                // Only Add and Replace actions need work here, and the only work is tagging each
                // new item with the Positions property name.
                foreach (var n in e.NewItems) {
                    var newItem = (Ixvatro.Flow.FlowFramework.Model.IFrameworkItem)n;
                    ((Ixvatro.Utility.Xml.IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "Positions";
                }
            }

            // Remove, Move and Reset actions go straight to recording.
            base.VulcanOnCollectionPropertyChanged("Positions", e);

            if (PropertyChangeNotificationTarget != null) {
                // Forwarding matches the other handlers: this node, the literal Positions and the
                // untouched event arguments.
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Positions", e);
            }
        }
        #endregion // Collection Property Patching

        /// <summary>
        /// Copies properties from the specified instance of Entry to the current instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences) {
            // Base properties are copied before the collections.
            base.CopyFrom(frameworkItem, unboundReferences);

            // CopyFrom can only copy from instances of the same class or derived instances
            // Try to get a reference to the source object passed in to this method
            // If it is not null, then CopyFrom can go ahead and copy properties
            var source = frameworkItem as Entry;
            if (source != null) {

                // Children are not cloned. Each source child is reparented to this node and
                // appended here, after any items this node already holds, and nothing in this
                // method removes it from the source list.
                foreach (var source_references in source.References)
                { 
                    source_references.ParentItem = this;
                    References.Add(source_references);
                }

                // Elements are appended the same way, keeping the source order after this node's
                // existing elements.
                foreach (var source_elements in source.Elements)
                { 
                    source_elements.ParentItem = this;
                    Elements.Add(source_elements);
                }

                // Annotations are moved across one by one. Their ParentItem is set before Add, so
                // each item already points at this node when the collection change fires.
                foreach (var source_annotations in source.Annotations)
                { 
                    source_annotations.ParentItem = this;
                    Annotations.Add(source_annotations);
                }

                // Attached annotations follow the same reparent-then-add pattern.
                foreach (var source_attachedannotations in source.AttachedAnnotations)
                { 
                    source_attachedannotations.ParentItem = this;
                    AttachedAnnotations.Add(source_attachedannotations);
                }

                // Positions come last, matching the order in which the collections are declared.
                foreach (var source_positions in source.Positions)
                { 
                    source_positions.ParentItem = this;
                    Positions.Add(source_positions);
                }

            }
        }

        /// <summary>
        /// Merges properties from the specified instance of Entry into the current instance.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // The base merge runs first; the collection merges below run only when the source is
            // an Entry or a subclass of it.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            // MergeFrom can only merge from instances of the same class or derived instances
            // Try to get a reference to the source object passed in to this method
            // If it is not null, then MergeFrom can go ahead and merge properties
            var source = frameworkItem as Entry;
            if (source != null) {

                // Each collection is reconciled on its own in the fixed declaration order. The
                // unboundReferences and mergeBoundXObjects arguments pass unchanged into every
                // nested MergeFrom.
                References_MergeCollectionProperty(source.References, unboundReferences, mergeBoundXObjects);
                Elements_MergeCollectionProperty(source.Elements, unboundReferences, mergeBoundXObjects);
                Annotations_MergeCollectionProperty(source.Annotations, unboundReferences, mergeBoundXObjects);
                AttachedAnnotations_MergeCollectionProperty(source.AttachedAnnotations, unboundReferences, mergeBoundXObjects);
                Positions_MergeCollectionProperty(source.Positions, unboundReferences, mergeBoundXObjects);
            }
        }

        /// <summary>
        /// Aligns this References list with sourceList position by position. While the counts
        /// differ, a name mismatch at the cursor either inserts a fresh instance of the source
        /// item's type or removes local items until the names line up. Once the counts match, every
        /// remaining pair is merged in place. Example: local [A,C] and source [A,B,C] give a
        /// difference of 1. A is merged with A; at the cursor, C does not match B, so a new B-typed
        /// item is inserted and merged. C is then merged with C.
        /// </summary>
        private void References_MergeCollectionProperty(VulcanCollection<ReferencesType> sourceList, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // A positive value means inserts are still owed, and a negative value means local
            // items must still be dropped. Each insert or removal moves it one step toward zero.
            int countDifference = sourceList.Count - References.Count;
            // The cursor into this.References advances once per source item, so after the loop it
            // equals sourceList.Count.
            int rightIndex = 0;
            foreach (var sourceItem in sourceList) {
                // if there are fewer "old" items than "new" items, insert Null items into the "old" collection
                // and decrement the count-difference
                if (countDifference != 0) {
                    // A name mismatch is acted on only while counts differ. Once countDifference
                    // reaches zero, items are paired purely by position even if their names
                    // differ.
                    if (rightIndex >= this.References.Count || this.References[rightIndex].Name != sourceItem.Name) {
                        if (countDifference > 0) {
                            // The inserted node gets the source item's runtime type and this node
                            // as parent. The type check below then matches, so the new item is
                            // filled by a plain MergeFrom.
                            this.References.Insert(rightIndex, (ReferencesType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            countDifference--;                       
                        } else {
                            // Removal example: local [A,X,Y,B] and source [A,B] start at -2. At
                            // cursor 1, X and then Y are removed because neither is named B, which
                            // leaves [A,B] with the difference back at zero.
                            while (countDifference < 0 &&
                                   (rightIndex >= this.References.Count || this.References[rightIndex].Name != sourceItem.Name)) {
                                this.References.RemoveAt(rightIndex);
                                countDifference++;
                            }
                        }
                    }
                }

                // now base the merge on the assumption that the base type is identical (most of the time, they will be)
                // if there's a type-mismatch (usually indicating some kind of source designer bug, fall back to destroying
                // and rebuilding the destination item (this is hugely more expensive, but will localize the cost around
                // the unusual object instance(s))
                // Otherwise, we can just "merge" (well actually a regular copy is what we do here, because Extraneous data falls
                // away when importing BimlScript generated xml blobs into the model).
                if (this.References[rightIndex].GetType() == sourceItem.GetType()) {
                    // When the runtime types agree, the object already in the tree is kept and
                    // updated from the source rather than replaced.
                    this.References[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                } else {
                    // When the types differ, the old item is captured before removal so that its
                    // incoming references can be moved to the replacement.
                    var oldItem = this.References[rightIndex];
                    this.References.RemoveAt(rightIndex);
                    this.References.Insert(rightIndex, (ReferencesType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    // The replacement is created empty by InstantiateForMerge and receives all its
                    // state from this MergeFrom call.
                    this.References[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // now that we've got a new object underlying references from a different Designer instance,
                    // symbols have to be redirected from the old reference object to the new reference object
                    // especially important because the old reference object will be deleted (on optimization)
                    if (oldItem.Name == sourceItem.Name) {
                        // References are redirected only when the old and source names agree. The
                        // loop walks a copy of oldItem.References, so the redirect calls cannot
                        // disturb the enumeration.
                        foreach (var reference in new List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(oldItem.References)) {
                            reference.RedirectReference(this.References[rightIndex]);
                        }
                    }
                }

                rightIndex++;
            }

            // if there are fewer "new" items than "old" items, remove those extraneous items
            while (countDifference < 0) {
                // The trailing removal always uses the final cursor, which equals
                // sourceList.Count, so items beyond the source's length are dropped. Example:
                // local [A,B,C] and source [A,B] leave -1 after the loop, and C at index 2 is
                // removed. An empty source skips the loop and removes every local item at index 0.
                this.References.RemoveAt(rightIndex);
                countDifference++;
            }
        }
        /// <summary>
        /// Reconciles Elements with the same name-guided alignment as References. Inserts and
        /// removals happen only while the counts differ, and every source position ends up merged
        /// into a local item of the same runtime type.
        /// </summary>
        private void Elements_MergeCollectionProperty(VulcanCollection<ElementType> sourceList, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // Example for an empty local list and source [P,Q]: the difference starts at 2, so
            // both positions take the insert path.
            int countDifference = sourceList.Count - Elements.Count;
            int rightIndex = 0;
            foreach (var sourceItem in sourceList) {
                // if there are fewer "old" items than "new" items, insert Null items into the "old" collection
                // and decrement the count-difference
                if (countDifference != 0) {
                    // When the cursor has run past the local list, the bounds test short-circuits
                    // before the indexer, so no item past the end is read. This is how items are
                    // appended once the local list is exhausted.
                    if (rightIndex >= this.Elements.Count || this.Elements[rightIndex].Name != sourceItem.Name) {
                        if (countDifference > 0) {
                            // Continuing the example, P is inserted at 0 (difference 1) and Q at 1
                            // (difference 0), and each fresh item is then merged from its source.
                            this.Elements.Insert(rightIndex, (ElementType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            countDifference--;                       
                        } else {
                            // The removal loop rechecks the bounds and the name after each
                            // removal, stopping as soon as the item now at the cursor carries the
                            // source item's name.
                            while (countDifference < 0 &&
                                   (rightIndex >= this.Elements.Count || this.Elements[rightIndex].Name != sourceItem.Name)) {
                                this.Elements.RemoveAt(rightIndex);
                                countDifference++;
                            }
                        }
                    }
                }

                // now base the merge on the assumption that the base type is identical (most of the time, they will be)
                // if there's a type-mismatch (usually indicating some kind of source designer bug, fall back to destroying
                // and rebuilding the destination item (this is hugely more expensive, but will localize the cost around
                // the unusual object instance(s))
                // Otherwise, we can just "merge" (well actually a regular copy is what we do here, because Extraneous data falls
                // away when importing BimlScript generated xml blobs into the model).
                if (this.Elements[rightIndex].GetType() == sourceItem.GetType()) {
                    // Same-type items are merged in place, so an existing element keeps its
                    // identity and its position in the list.
                    this.Elements[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                } else {
                    // On a type mismatch, the old element is kept in a local variable so that its
                    // references can be redirected after the replacement is in place.
                    var oldItem = this.Elements[rightIndex];
                    this.Elements.RemoveAt(rightIndex);
                    this.Elements.Insert(rightIndex, (ElementType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    this.Elements[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // now that we've got a new object underlying references from a different Designer instance,
                    // symbols have to be redirected from the old reference object to the new reference object
                    // especially important because the old reference object will be deleted (on optimization)
                    if (oldItem.Name == sourceItem.Name) {
                        // Redirection is skipped when the names differ, so references to a
                        // differently named old element are not moved to the new one.
                        foreach (var reference in new List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(oldItem.References)) {
                            reference.RedirectReference(this.Elements[rightIndex]);
                        }
                    }
                }

                rightIndex++;
            }

            // if there are fewer "new" items than "old" items, remove those extraneous items
            while (countDifference < 0) {
                // Any local elements still beyond the source's length are removed from the cursor
                // position onward.
                this.Elements.RemoveAt(rightIndex);
                countDifference++;
            }
        }
        /// <summary>
        /// Reconciles Annotations with the same algorithm. With equal counts, nothing is reordered:
        /// local [A,B] and source [B,A] pair A with B and B with A, so each existing object takes
        /// on the other source item's state when the types match.
        /// </summary>
        private void Annotations_MergeCollectionProperty(VulcanCollection<AnnotationType> sourceList, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // With equal counts the difference is zero from the start, and the alignment block
            // below never runs.
            int countDifference = sourceList.Count - Annotations.Count;
            int rightIndex = 0;
            foreach (var sourceItem in sourceList) {
                // if there are fewer "old" items than "new" items, insert Null items into the "old" collection
                // and decrement the count-difference
                if (countDifference != 0) {
                    // Names are compared only while the counts disagree; the comparison uses the
                    // string equality operator, so it is case-sensitive.
                    if (rightIndex >= this.Annotations.Count || this.Annotations[rightIndex].Name != sourceItem.Name) {
                        if (countDifference > 0) {
                            // A freshly instantiated annotation is placed at the cursor and filled
                            // by the merge below.
                            this.Annotations.Insert(rightIndex, (AnnotationType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            countDifference--;                       
                        } else {
                            // Local annotations are removed at the cursor until the name matches
                            // or the surplus is used up.
                            while (countDifference < 0 &&
                                   (rightIndex >= this.Annotations.Count || this.Annotations[rightIndex].Name != sourceItem.Name)) {
                                this.Annotations.RemoveAt(rightIndex);
                                countDifference++;
                            }
                        }
                    }
                }

                // now base the merge on the assumption that the base type is identical (most of the time, they will be)
                // if there's a type-mismatch (usually indicating some kind of source designer bug, fall back to destroying
                // and rebuilding the destination item (this is hugely more expensive, but will localize the cost around
                // the unusual object instance(s))
                // Otherwise, we can just "merge" (well actually a regular copy is what we do here, because Extraneous data falls
                // away when importing BimlScript generated xml blobs into the model).
                if (this.Annotations[rightIndex].GetType() == sourceItem.GetType()) {
                    // A same-type annotation absorbs the source state directly.
                    this.Annotations[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                } else {
                    // The old annotation is held so that its references can follow the
                    // replacement.
                    var oldItem = this.Annotations[rightIndex];
                    this.Annotations.RemoveAt(rightIndex);
                    this.Annotations.Insert(rightIndex, (AnnotationType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    this.Annotations[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // now that we've got a new object underlying references from a different Designer instance,
                    // symbols have to be redirected from the old reference object to the new reference object
                    // especially important because the old reference object will be deleted (on optimization)
                    if (oldItem.Name == sourceItem.Name) {
                        // Each reference recorded on the old annotation is pointed at the new item
                        // at the same index.
                        foreach (var reference in new List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(oldItem.References)) {
                            reference.RedirectReference(this.Annotations[rightIndex]);
                        }
                    }
                }

                rightIndex++;
            }

            // if there are fewer "new" items than "old" items, remove those extraneous items
            while (countDifference < 0) {
                // Surplus annotations at the tail are removed one at a time at the same index, so
                // later items shift down into that slot.
                this.Annotations.RemoveAt(rightIndex);
                countDifference++;
            }
        }
        /// <summary>
        /// Reconciles AttachedAnnotations with the same count-and-name alignment. An empty local
        /// list fills entirely by inserts, and an empty source empties the local list.
        /// </summary>
        private void AttachedAnnotations_MergeCollectionProperty(VulcanCollection<AnnotationReferenceType> sourceList, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            // The difference is computed once, before any inserts or removals change the local
            // count.
            int countDifference = sourceList.Count - AttachedAnnotations.Count;
            int rightIndex = 0;
            foreach (var sourceItem in sourceList) {
                // if there are fewer "old" items than "new" items, insert Null items into the "old" collection
                // and decrement the count-difference
                if (countDifference != 0) {
                    // The cursor is compared with the current Count, which grows with inserts and
                    // shrinks with removals as the loop proceeds.
                    if (rightIndex >= this.AttachedAnnotations.Count || this.AttachedAnnotations[rightIndex].Name != sourceItem.Name) {
                        if (countDifference > 0) {
                            // The cast is to AnnotationReferenceType, so InstantiateForMerge must
                            // produce that type or a subclass of it.
                            this.AttachedAnnotations.Insert(rightIndex, (AnnotationReferenceType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                            countDifference--;                       
                        } else {
                            while (countDifference < 0 &&
                                   (rightIndex >= this.AttachedAnnotations.Count || this.AttachedAnnotations[rightIndex].Name != sourceItem.Name)) {
                                // Each removal moves the difference toward zero, so the loop stops
                                // once the local list is no longer longer than the source.
                                this.AttachedAnnotations.RemoveAt(rightIndex);
                                countDifference++;
                            }
                        }
                    }
                }

                // now base the merge on the assumption that the base type is identical (most of the time, they will be)
                // if there's a type-mismatch (usually indicating some kind of source designer bug, fall back to destroying
                // and rebuilding the destination item (this is hugely more expensive, but will localize the cost around
                // the unusual object instance(s))
                // Otherwise, we can just "merge" (well actually a regular copy is what we do here, because Extraneous data falls
                // away when importing BimlScript generated xml blobs into the model).
                if (this.AttachedAnnotations[rightIndex].GetType() == sourceItem.GetType()) {
                    // Matching types merge in place without touching references held by other
                    // nodes.
                    this.AttachedAnnotations[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                } else {
                    var oldItem = this.AttachedAnnotations[rightIndex];
                    this.AttachedAnnotations.RemoveAt(rightIndex);
                    this.AttachedAnnotations.Insert(rightIndex, (AnnotationReferenceType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    // The new item is merged from the source only after it has been inserted, so
                    // it already sits in this list when it receives its state.
                    this.AttachedAnnotations[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // now that we've got a new object underlying references from a different Designer instance,
                    // symbols have to be redirected from the old reference object to the new reference object
                    // especially important because the old reference object will be deleted (on optimization)
                    if (oldItem.Name == sourceItem.Name) {
                        foreach (var reference in new List<Ixvatro.Flow.FlowFramework.Engine.Binding.FrameworkItemReference>(oldItem.References)) {
                            // Redirection targets whatever now sits at the cursor, which is the
                            // item inserted just above.
                            reference.RedirectReference(this.AttachedAnnotations[rightIndex]);
                        }
                    }
                }

                rightIndex++;
            }

            // if there are fewer "new" items than "old" items, remove those extraneous items
            while (countDifference < 0) {
                // Trailing removals happen only if local items still outnumber the source after
                // the loop.
                this.AttachedAnnotations.RemoveAt(rightIndex);
                countDifference++;
            }
        }
        /// <summary>
        /// Positions are aligned by count alone, without comparing names. A positive difference
        /// inserts a fresh item at the cursor for each early source item until the counts match,
        /// and a negative difference removes local items at the cursor all at once. Example: local
        /// [p1] and source [s1,s2,s3] insert n0 and n1 at the front, merge them from s1 and s2,
        /// then merge p1 from s3.
        /// </summary>
        private void Positions_MergeCollectionProperty(VulcanCollection<PositionType> sourceList, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects) {
            int countDifference = sourceList.Count - Positions.Count;
            int rightIndex = 0;
            foreach (var sourceItem in sourceList) {
                // if there are fewer "old" items than "new" items, insert Null items into the "old" collection
                // and decrement the count-difference
                if (countDifference != 0) {
                    // Inserts go in at the cursor while any are owed, so new positions land ahead
                    // of the existing ones.
                    if (countDifference > 0) {
                        this.Positions.Insert(rightIndex, (PositionType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                        countDifference--;                       
                    } else {
                        // The whole surplus is removed at the first source position. Example:
                        // local [p1,p2,p3] and source [s1] remove p1 and p2, and p3 is then merged
                        // from s1.
                        while (countDifference < 0) {
                            this.Positions.RemoveAt(rightIndex);
                            countDifference++;
                        }
                    }
                }

                // now base the merge on the assumption that the base type is identical (most of the time, they will be)
                // if there's a type-mismatch (usually indicating some kind of source designer bug, fall back to destroying
                // and rebuilding the destination item (this is hugely more expensive, but will localize the cost around
                // the unusual object instance(s))
                // Otherwise, we can just "merge" (well actually a regular copy is what we do here, because Extraneous data falls
                // away when importing BimlScript generated xml blobs into the model).
                if (this.Positions[rightIndex].GetType() == sourceItem.GetType()) {
                    // Same-type positions keep their object and take the source's state.
                    this.Positions[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                } else {
                    // A position that changes type is simply replaced; unlike the named
                    // collections, no references are redirected.
                    this.Positions.RemoveAt(rightIndex);
                    this.Positions.Insert(rightIndex, (PositionType)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    this.Positions[rightIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }

                rightIndex++;
            }

            // if there are fewer "new" items than "old" items, remove those extraneous items
            while (countDifference < 0) {
                // This loop runs only for an empty source, where the merge loop never executed; it
                // then clears every local position at index 0.
                this.Positions.RemoveAt(rightIndex);
                countDifference++;
            }
        }

        #region Write-back Monitoring
        /// <summary>
        /// Writes changes back into the underlying XObject for the current instance,
        /// enabling WYSIWYG editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEnginePropertyAction action) {
            // The base writes its own properties first. An action naming one of the five
            // collections must be a collection action, because the cast throws
            // InvalidCastException otherwise.
            base.EmitXmlForAction(action);

            if (action.PropertyName == "References") References_EmitCollectionXml((Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction)action);
            if (action.PropertyName == "Elements") Elements_EmitCollectionXml((Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction)action);
            if (action.PropertyName == "Annotations") Annotations_EmitCollectionXml((Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction)action);
            if (action.PropertyName == "AttachedAnnotations") AttachedAnnotations_EmitCollectionXml((Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction)action);
            if (action.PropertyName == "Positions") Positions_EmitCollectionXml((Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction)action);
        }

        /// <summary>
        /// Writes changes back into the underlying XObject for the current instance,
        /// enabling WYSIWYG editing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index) {
            // For a single-slot write, the index is forwarded only to the replace emitter of the
            // matching collection, which rewrites that one item's XML.
            base.EmitXmlForProperty(propertyName, index);

            if (propertyName == "References") References_EmitCollectionReplaceXml(index);
            if (propertyName == "Elements") Elements_EmitCollectionReplaceXml(index);
            if (propertyName == "Annotations") Annotations_EmitCollectionReplaceXml(index);
            if (propertyName == "AttachedAnnotations") AttachedAnnotations_EmitCollectionReplaceXml(index);
            if (propertyName == "Positions") Positions_EmitCollectionReplaceXml(index);
        }

        #region Collection Emitter
        /// <summary>
        /// Translates one collection action into XML edits on the References wrapper. The action
        /// types are tested independently, but they are distinct values, so one branch runs per
        /// action.
        /// </summary>
        private void References_EmitCollectionXml(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.InsertItems) {
                // Inserts go through the wrapper helper, which fetches the list element once and
                // then emits each inserted index in ascending order.
                References_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.RemoveItems) {
                // Removal runs from the last removed offset down to zero, so each position
                // OldStartingIndex + i is visited before any lower one. Example: removing three
                // items starting at 4 touches positions 6, 5 and then 4.
                for (int i = action.OldItems.Count - 1; i >= 0; i--) References_EmitCollectionRemoveXml(i, action);

                // Once the model list is empty, the wrapper element itself and the text nodes
                // directly before it are removed from the parent.
                if (this.References.Count == 0) {
                    RemoveCollectionXmlElement("References");
                }
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ClearItems) {
                // Clear removes the whole wrapper element in one step rather than each child.
                References_EmitCollectionClearXml();
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.MoveItems) {
                // A move carries only the old and new indexes; the emitter looks up the element at
                // the old index.
                References_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ReplaceItems) {
                // A replace uses NewStartingIndex, so only the first slot of a replace action is
                // rewritten.
                References_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        /// <summary>
        /// Places the XML for the item at index inside listElement and rebinds the item's mapping
        /// to that XObject. With no element currently at index, the item is appended to listElement
        /// with computed padding. At index 0 it goes before the element found there; otherwise it
        /// goes after the element found at index.
        /// </summary>
        private void References_EmitCollectionAddXml(int index, XElement listElement) {
            // This is looked up before the new item's XML exists. A null result with a list
            // element present selects the append path; if both are null, no XML is added, yet the
            // mapping at the end is still replaced.
            var relativeIndexXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index);

            // find the correct sibling and add this AST node as an XObject sibling
            var insertedItem = this.References[index];
            var elementName = XName.Get("Reference", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // Reparenting happens before any XML is built, so the fragment generated below
            // reflects this node as parent.
            insertedItem.ParentItem = this;

            System.Xml.Linq.XObject xobjectToAdd = null;
            // if the new item maps into an existing XNode (probably the wrong namespace name?) just move that one
            if (insertedItem.XmlMapping.XPath != null) {
                // An item whose mapping already has an XPath reuses its existing XObject, renamed
                // to the Reference element name in the serialization namespace, instead of
                // generating new text.
                xobjectToAdd = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(insertedItem.XmlMapping.GetXObject(), elementName);
            } else {
                // otherwise, if the new item is a wholly constructed AST node, build an XElement for it
                var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                // The fragment is generated at indent 0 and without the namespace attribute; the
                // namespace is applied in the next step if it is missing.
                insertedItem.GetBimlFragment(builder, 0, false);
                // XElement.Parse throws XmlException if the generated fragment is not well-formed.
                var newXml = XElement.Parse(builder.ToString());

                // if the parsed element has no namespace, it was constructed inside of Visual Studio, and must be buttoned up
                if (string.IsNullOrWhiteSpace(newXml.Name.NamespaceName)) {
                    // Only the root is renamed. Descendant elements that parsed without a
                    // namespace keep the empty namespace.
                    newXml.Name = XName.Get(newXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                xobjectToAdd = newXml;
            }

            if (relativeIndexXElement == null && listElement != null) {
                var parent = listElement;
                // We need to adjust the indenting new new elements are added to the collection with WYSIWYG off
                var usesTabSpacing = parent.UsesTabSpacing();
                // A list that already has nodes gets a single tab before the new item; an empty
                // list gets padding computed from the list element with a level argument of 1.
                var leftPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, true, usesTabSpacing);
                // The trailing padding uses level 0, so the list's closing tag follows the new
                // item at the list's own indentation.
                var rightPadding = parent.GetLeftPadding(0, true, usesTabSpacing);

                // If either padding cannot be computed, the XML is appended without any
                // surrounding whitespace.
                if (leftPadding != null && rightPadding != null) {
                    // Set up the padding such that the element needing added is in 
                    var xobjectElementToAdd = xobjectToAdd as XElement;
                    // Only elements that have child elements get inner padding. A leaf element, or
                    // an XObject that is not an element, is added between the two paddings as it
                    // is.
                    if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {
                        var subPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, false, usesTabSpacing);
                        
                        // The same XText instance is passed to every AddBeforeSelf. LINQ to XML
                        // clones a node that already has a parent, so each descendant receives its
                        // own copy.
                        foreach (var descendant in xobjectElementToAdd.Descendants()) {
                            descendant.AddBeforeSelf(subPadding);
                        }

                        // One more padding node is placed after the last node, before the new
                        // element's closing tag.
                        xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                        // The three nodes are appended in order, after any content the list
                        // already holds.
                        parent.Add(leftPadding, xobjectElementToAdd, rightPadding);
                    } else {
                        parent.Add(leftPadding, xobjectToAdd, rightPadding);
                    }
                } else { 
                    parent.Add(xobjectToAdd);
                }
            } else if (relativeIndexXElement != null) {
                if (index == 0) {
                    // At index 0 the XML is inserted directly before the element found there, with
                    // no whitespace added.
                    relativeIndexXElement.AddBeforeSelf(xobjectToAdd);
                } else {
                    // For later indexes, the whitespace before the element found at index is
                    // reused as the new item's leading whitespace.
                    var xtext = relativeIndexXElement.GetLeftPadding(0, true);

                    if (xtext != null) {
                        // Set up the padding such that the element needing added is in 
                        var xobjectElementToAdd = xobjectToAdd as XElement;
                        if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {

                            // Inner padding for the new element's descendants is also taken from
                            // the element at the cursor, with the flag argument set to false.
                            var subPadding = relativeIndexXElement.GetLeftPadding(0, false);
                            foreach (var descendant in xobjectElementToAdd.Descendants()) {
                                descendant.AddBeforeSelf(subPadding);
                            }

                            xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                            // The leading whitespace and the padded element are added together, in
                            // that order, right after the element found at index.
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectElementToAdd);
                        } else {
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectToAdd);
                        }
                    } else {
                        // Without usable padding, a platform newline is used so the new element
                        // still starts on its own line.
                        relativeIndexXElement.AddAfterSelf(new XText(System.Environment.NewLine), xobjectToAdd);
                    }
                }
            }

            // The mapping is replaced unconditionally, binding the item to the XObject just
            // placed, or to its renamed existing XObject, under the References property name.
            insertedItem.XmlMapping = new XmlMapping(xobjectToAdd, "References", this.BimlFile);
        }

        /// <summary>
        /// GetListElement receives the model's current count and the batch size. Its result is
        /// shared by every per-item call, and indexes run upward from startingIndex. Example:
        /// inserting 2 items at 3 emits index 3 and then index 4.
        /// </summary>
        private void References_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            var listElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetListElement(XmlMapping, BimlFile, "References", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.References.Count, count);

            for (int i = 0; i < count; i++) {
                this.References_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes the XML element at OldStartingIndex + index from the References wrapper,
        /// together with whitespace-only text directly before it. Nothing happens when this node
        /// has no mapping, no file, a mapping that is not an element, no wrapper element, or no
        /// element at that position.
        /// </summary>
        private void References_EmitCollectionRemoveXml(int index, Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("References", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        // The index is offset by the action's starting index, because the caller
                        // passes only the position within the removed batch.
                        var nodeToRemove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (nodeToRemove != null) { 
							var precedingXText = nodeToRemove.PreviousNode as XText;
							// The walk stops at the first preceding node that is not text or that
							// contains anything other than whitespace.
							while(precedingXText != null && precedingXText.ToString().Trim().Length == 0) {
								precedingXText.Remove();
								precedingXText = precedingXText.PreviousNode as XText;
							}
                            nodeToRemove.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the whole References wrapper element together with its children and any text
        /// inside it; whitespace outside the wrapper is left in place.
        /// </summary>
        private void References_EmitCollectionClearXml() {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("References", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one item's XML from oldIndex to newIndex inside the References wrapper. It does
        /// nothing for a list of one item or when both indexes are equal.
        /// </summary>
        private void References_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("References", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        if (this.References.Count > 1 && oldIndex != newIndex) {
                            // The element is detached first, so the lookups below index a list
                            // that no longer contains it.
                            var nodeToMove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            nodeToMove.Remove();

                            // A move to the last slot is placed after the element now at newIndex
                            // - 1. Example: with four items, moving 0 to 3 detaches the first and
                            // adds it after the element at index 2, the last of the remaining
                            // three.
                            if (newIndex == this.References.Count - 1) {
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(nodeToMove);
                            } else {
                                // Any other target is placed before the element that now occupies
                                // newIndex.
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(nodeToMove);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the XML at index for the replacing item's own XObject, renamed to the Reference
        /// element name. The item's mapping is rebuilt around that renamed XObject before the old
        /// node is replaced.
        /// </summary>
        private void References_EmitCollectionReplaceXml(int index) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("References", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        var nodeToReplace = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        // find the correct sibling and add this AST node as an XObject sibling
                        var replacedItem = this.References[index];
                        var elementName = XName.Get("Reference", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                        replacedItem.ParentItem = this;
                        // The renamed XObject comes from the item's current mapping, so the
                        // replacing item must already be mapped to XML.
                        var newXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(replacedItem.XmlMapping.GetXObject(), elementName);
                        replacedItem.XmlMapping = new XmlMapping(newXObject, "References", this.BimlFile);

                        // ReplaceWith puts the new XObject in the old node's place; this method
                        // does not touch the old item's mapping.
                        nodeToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }
        /// <summary>
        /// Translates one collection action into XML edits on the Elements wrapper, with one
        /// emitter per action type.
        /// </summary>
        private void Elements_EmitCollectionXml(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.InsertItems) {
                // All inserted elements are written in a single batch starting at the action's new
                // starting index.
                Elements_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.RemoveItems) {
                // Indexes are visited from highest to lowest, so positions with lower offsets are
                // processed after those above them.
                for (int i = action.OldItems.Count - 1; i >= 0; i--) Elements_EmitCollectionRemoveXml(i, action);

                // The Elements wrapper is dropped only when the model list is empty after the
                // removal.
                if (this.Elements.Count == 0) {
                    RemoveCollectionXmlElement("Elements");
                }
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ClearItems) {
                // Clearing discards the wrapper and everything inside it at once.
                Elements_EmitCollectionClearXml();
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.MoveItems) {
                // Reordering is written as one detach and one re-attach of a single element.
                Elements_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ReplaceItems) {
                // Only the slot at NewStartingIndex is rewritten for a replace action.
                Elements_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        /// <summary>
        /// Writes the XML for the element at index into the Elements wrapper and then rebinds its
        /// mapping. The placement rules match those of the References emitter, with Element as the
        /// item name.
        /// </summary>
        private void Elements_EmitCollectionAddXml(int index, XElement listElement) {
            // The current element at index is the anchor for the new item; null means there is
            // nothing at that position and the append path applies.
            var relativeIndexXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index);

            // find the correct sibling and add this AST node as an XObject sibling
            var insertedItem = this.Elements[index];
            var elementName = XName.Get("Element", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The element is given this node as parent before its XML is built or renamed.
            insertedItem.ParentItem = this;

            System.Xml.Linq.XObject xobjectToAdd = null;
            // if the new item maps into an existing XNode (probably the wrong namespace name?) just move that one
            if (insertedItem.XmlMapping.XPath != null) {
                // An existing mapped XObject is renamed to Element in the serialization namespace
                // and reused.
                xobjectToAdd = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(insertedItem.XmlMapping.GetXObject(), elementName);
            } else {
                // otherwise, if the new item is a wholly constructed AST node, build an XElement for it
                var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                // A new element's XML is generated from the model, starting at indent level 0.
                insertedItem.GetBimlFragment(builder, 0, false);
                var newXml = XElement.Parse(builder.ToString());

                // if the parsed element has no namespace, it was constructed inside of Visual Studio, and must be buttoned up
                if (string.IsNullOrWhiteSpace(newXml.Name.NamespaceName)) {
                    // Generated XML without a namespace gets the serialization namespace on its
                    // root element only.
                    newXml.Name = XName.Get(newXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                xobjectToAdd = newXml;
            }

            if (relativeIndexXElement == null && listElement != null) {
                var parent = listElement;
                // We need to adjust the indenting new new elements are added to the collection with WYSIWYG off
                var usesTabSpacing = parent.UsesTabSpacing();
                // A tab is used when the list already has nodes; for an empty list the padding is
                // computed from the list element itself.
                var leftPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, true, usesTabSpacing);
                var rightPadding = parent.GetLeftPadding(0, true, usesTabSpacing);

                if (leftPadding != null && rightPadding != null) {
                    // Set up the padding such that the element needing added is in 
                    var xobjectElementToAdd = xobjectToAdd as XElement;
                    // Elements with child elements have padding inserted before each descendant
                    // and after their last node.
                    if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {
                        var subPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, false, usesTabSpacing);
                        
                        // Descendants are enumerated in document order, and each one is preceded
                        // by a clone of the padding text.
                        foreach (var descendant in xobjectElementToAdd.Descendants()) {
                            descendant.AddBeforeSelf(subPadding);
                        }

                        xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                        // The padded element goes between the leading and trailing padding at the
                        // end of the list.
                        parent.Add(leftPadding, xobjectElementToAdd, rightPadding);
                    } else {
                        parent.Add(leftPadding, xobjectToAdd, rightPadding);
                    }
                } else { 
                    // With no padding available, only the element itself is appended.
                    parent.Add(xobjectToAdd);
                }
            } else if (relativeIndexXElement != null) {
                if (index == 0) {
                    // Inserting at index 0 puts the new XML ahead of the current first element
                    // without extra whitespace.
                    relativeIndexXElement.AddBeforeSelf(xobjectToAdd);
                } else {
                    // The anchor element's leading whitespace is reused for the new element.
                    var xtext = relativeIndexXElement.GetLeftPadding(0, true);

                    if (xtext != null) {
                        // Set up the padding such that the element needing added is in 
                        var xobjectElementToAdd = xobjectToAdd as XElement;
                        if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {

                            var subPadding = relativeIndexXElement.GetLeftPadding(0, false);
                            foreach (var descendant in xobjectElementToAdd.Descendants()) {
                                descendant.AddBeforeSelf(subPadding);
                            }

                            xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                            // The new element follows its anchor, preceded by the reused
                            // whitespace.
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectElementToAdd);
                        } else {
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectToAdd);
                        }
                    } else {
                        // When the anchor has no usable padding, a platform newline is placed
                        // before the new element.
                        relativeIndexXElement.AddAfterSelf(new XText(System.Environment.NewLine), xobjectToAdd);
                    }
                }
            }

            // The element's mapping now points at the XObject placed above, under the Elements
            // property name.
            insertedItem.XmlMapping = new XmlMapping(xobjectToAdd, "Elements", this.BimlFile);
        }

        /// <summary>
        /// The Elements list element is fetched once for the whole batch, and then each inserted
        /// index is emitted in ascending order.
        /// </summary>
        private void Elements_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            var listElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetListElement(XmlMapping, BimlFile, "Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Elements.Count, count);

            for (int i = 0; i < count; i++) {
                this.Elements_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes one element's XML and the whitespace text before it. Nothing happens when any
        /// lookup along the way finds nothing.
        /// </summary>
        private void Elements_EmitCollectionRemoveXml(int index, Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        // The position is the action's starting index plus the offset supplied by
                        // the caller's descending loop.
                        var nodeToRemove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (nodeToRemove != null) { 
							var precedingXText = nodeToRemove.PreviousNode as XText;
							// Text containing any non-whitespace stops the walk, so it is never
							// removed here.
							while(precedingXText != null && precedingXText.ToString().Trim().Length == 0) {
								precedingXText.Remove();
								precedingXText = precedingXText.PreviousNode as XText;
							}
                            nodeToRemove.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the entire Elements wrapper element, or does nothing if the node has no mapped
        /// element or no wrapper.
        /// </summary>
        private void Elements_EmitCollectionClearXml() {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one element's XML inside the Elements wrapper; lists of one item and moves where
        /// the index does not change are ignored.
        /// </summary>
        private void Elements_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        if (this.Elements.Count > 1 && oldIndex != newIndex) {
                            // The moving element is detached before its new neighbour is looked
                            // up.
                            var nodeToMove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            nodeToMove.Remove();

                            // The last slot has no element at newIndex after the detach, so the
                            // element is added after its predecessor at newIndex - 1.
                            if (newIndex == this.Elements.Count - 1) {
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(nodeToMove);
                            } else {
                                // Other targets are placed before the element now at newIndex.
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(nodeToMove);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the Elements XML at index with the replacing item's renamed XObject and rebinds
        /// that item's mapping.
        /// </summary>
        private void Elements_EmitCollectionReplaceXml(int index) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        var nodeToReplace = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        // find the correct sibling and add this AST node as an XObject sibling
                        var replacedItem = this.Elements[index];
                        var elementName = XName.Get("Element", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                        replacedItem.ParentItem = this;
                        var newXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(replacedItem.XmlMapping.GetXObject(), elementName);
                        // The mapping is rebuilt before ReplaceWith, so it already points at the
                        // renamed XObject when that XObject enters the tree.
                        replacedItem.XmlMapping = new XmlMapping(newXObject, "Elements", this.BimlFile);

                        // The old XML node leaves the tree and the new XObject takes its place.
                        nodeToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }
        /// <summary>
        /// Translates one collection action into XML edits on the Annotations wrapper.
        /// </summary>
        private void Annotations_EmitCollectionXml(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.InsertItems) {
                // The batch insert covers NewItems.Count annotations from NewStartingIndex upward.
                Annotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.RemoveItems) {
                // The descending loop visits offsets from OldItems.Count - 1 down to 0.
                for (int i = action.OldItems.Count - 1; i >= 0; i--) Annotations_EmitCollectionRemoveXml(i, action);

                if (this.Annotations.Count == 0) {
                    // The wrapper and the text nodes directly before it go once no annotations
                    // remain.
                    RemoveCollectionXmlElement("Annotations");
                }
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ClearItems) {
                // A clear removes the whole Annotations wrapper.
                Annotations_EmitCollectionClearXml();
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.MoveItems) {
                // A move re-places the element found at the old index.
                Annotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ReplaceItems) {
                // Only the slot at NewStartingIndex is rewritten for a replace action.
                Annotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        /// <summary>
        /// Writes the XML for the annotation at index into the Annotations wrapper, with Annotation
        /// as the element name, and rebinds its mapping.
        /// </summary>
        private void Annotations_EmitCollectionAddXml(int index, XElement listElement) {
            // The anchor is the element currently found at index in the wrapper; null selects the
            // append path when a wrapper exists.
            var relativeIndexXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index);

            // find the correct sibling and add this AST node as an XObject sibling
            var insertedItem = this.Annotations[index];
            var elementName = XName.Get("Annotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The annotation is reparented to this node before its XML is produced.
            insertedItem.ParentItem = this;

            System.Xml.Linq.XObject xobjectToAdd = null;
            // if the new item maps into an existing XNode (probably the wrong namespace name?) just move that one
            if (insertedItem.XmlMapping.XPath != null) {
                // A mapped annotation reuses its XObject under the Annotation name.
                xobjectToAdd = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(insertedItem.XmlMapping.GetXObject(), elementName);
            } else {
                // otherwise, if the new item is a wholly constructed AST node, build an XElement for it
                var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                // An annotation without an XPath has its XML generated from the model.
                insertedItem.GetBimlFragment(builder, 0, false);
                // A malformed generated fragment makes XElement.Parse throw XmlException.
                var newXml = XElement.Parse(builder.ToString());

                // if the parsed element has no namespace, it was constructed inside of Visual Studio, and must be buttoned up
                if (string.IsNullOrWhiteSpace(newXml.Name.NamespaceName)) {
                    // The namespace is added only when the parsed root has none, or a
                    // whitespace-only one.
                    newXml.Name = XName.Get(newXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                xobjectToAdd = newXml;
            }

            if (relativeIndexXElement == null && listElement != null) {
                var parent = listElement;
                // We need to adjust the indenting new new elements are added to the collection with WYSIWYG off
                var usesTabSpacing = parent.UsesTabSpacing();
                // The same padding rules apply: a tab for a list that has nodes, computed padding
                // for an empty one.
                var leftPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, true, usesTabSpacing);
                // Trailing padding keeps the wrapper's closing tag at the wrapper's own
                // indentation.
                var rightPadding = parent.GetLeftPadding(0, true, usesTabSpacing);

                // Both paddings must be available for the padded form; otherwise the XML is
                // appended bare.
                if (leftPadding != null && rightPadding != null) {
                    // Set up the padding such that the element needing added is in 
                    var xobjectElementToAdd = xobjectToAdd as XElement;
                    if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {
                        var subPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, false, usesTabSpacing);
                        
                        foreach (var descendant in xobjectElementToAdd.Descendants()) {
                            descendant.AddBeforeSelf(subPadding);
                        }

                        // The last padding clone goes after the element's last node, ahead of its
                        // closing tag.
                        xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                        parent.Add(leftPadding, xobjectElementToAdd, rightPadding);
                    } else {
                        parent.Add(leftPadding, xobjectToAdd, rightPadding);
                    }
                } else { 
                    // Without padding, only the annotation XML is appended.
                    parent.Add(xobjectToAdd);
                }
            } else if (relativeIndexXElement != null) {
                if (index == 0) {
                    // At index 0 the annotation goes directly before the element found there.
                    relativeIndexXElement.AddBeforeSelf(xobjectToAdd);
                } else {
                    // At later indexes, the anchor's own leading whitespace becomes the
                    // annotation's leading whitespace.
                    var xtext = relativeIndexXElement.GetLeftPadding(0, true);

                    if (xtext != null) {
                        // Set up the padding such that the element needing added is in 
                        var xobjectElementToAdd = xobjectToAdd as XElement;
                        if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {

                            var subPadding = relativeIndexXElement.GetLeftPadding(0, false);
                            foreach (var descendant in xobjectElementToAdd.Descendants()) {
                                descendant.AddBeforeSelf(subPadding);
                            }

                            xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                            // The annotation is placed after its anchor together with the reused
                            // whitespace.
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectElementToAdd);
                        } else {
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectToAdd);
                        }
                    } else {
                        // A newline stands in for missing padding.
                        relativeIndexXElement.AddAfterSelf(new XText(System.Environment.NewLine), xobjectToAdd);
                    }
                }
            }

            // The annotation's mapping is rebuilt around the placed XObject, under the Annotations
            // property name.
            insertedItem.XmlMapping = new XmlMapping(xobjectToAdd, "Annotations", this.BimlFile);
        }

        /// <summary>
        /// One list-element lookup serves the whole batch of inserted annotations.
        /// </summary>
        private void Annotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            var listElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetListElement(XmlMapping, BimlFile, "Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Annotations.Count, count);

            for (int i = 0; i < count; i++) {
                this.Annotations_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes one annotation's XML and the whitespace-only text before it, when every lookup
        /// succeeds.
        /// </summary>
        private void Annotations_EmitCollectionRemoveXml(int index, Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        // The target position combines the action's starting index with the
                        // per-call offset.
                        var nodeToRemove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (nodeToRemove != null) { 
							var precedingXText = nodeToRemove.PreviousNode as XText;
							while(precedingXText != null && precedingXText.ToString().Trim().Length == 0) {
								precedingXText.Remove();
								precedingXText = precedingXText.PreviousNode as XText;
							}
                            nodeToRemove.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the Annotations wrapper element when it exists under this node's mapped element.
        /// </summary>
        private void Annotations_EmitCollectionClearXml() {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one annotation's XML within the wrapper, skipping lists of one item and moves to
        /// the same index.
        /// </summary>
        private void Annotations_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        if (this.Annotations.Count > 1 && oldIndex != newIndex) {
                            var nodeToMove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            // The node is detached before the destination is resolved, so the
                            // destination indexes count without it.
                            nodeToMove.Remove();

                            if (newIndex == this.Annotations.Count - 1) {
                                // Moves to the final slot attach after the element now at newIndex
                                // - 1.
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(nodeToMove);
                            } else {
                                // Every other destination attaches before the element now at
                                // newIndex.
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(nodeToMove);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the annotation XML at index with the replacing item's renamed XObject.
        /// </summary>
        private void Annotations_EmitCollectionReplaceXml(int index) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        var nodeToReplace = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        // find the correct sibling and add this AST node as an XObject sibling
                        var replacedItem = this.Annotations[index];
                        var elementName = XName.Get("Annotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                        // The replacing annotation is reparented before its mapping is rebuilt.
                        replacedItem.ParentItem = this;
                        var newXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(replacedItem.XmlMapping.GetXObject(), elementName);
                        replacedItem.XmlMapping = new XmlMapping(newXObject, "Annotations", this.BimlFile);

                        // The renamed XObject takes the old node's place in the wrapper.
                        nodeToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }
        /// <summary>
        /// Translates one collection action into XML edits on the AttachedAnnotations wrapper.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionXml(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.InsertItems) {
                // Inserted attached annotations are emitted as one batch starting at
                // NewStartingIndex.
                AttachedAnnotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.RemoveItems) {
                // Removed slots are emitted from the highest offset down to zero.
                for (int i = action.OldItems.Count - 1; i >= 0; i--) AttachedAnnotations_EmitCollectionRemoveXml(i, action);

                if (this.AttachedAnnotations.Count == 0) {
                    // An emptied list also loses its wrapper element.
                    RemoveCollectionXmlElement("AttachedAnnotations");
                }
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ClearItems) {
                // A clear drops the whole AttachedAnnotations wrapper.
                AttachedAnnotations_EmitCollectionClearXml();
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.MoveItems) {
                // A move passes both the old and the new index to the move emitter.
                AttachedAnnotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ReplaceItems) {
                // A replace rewrites only the slot at NewStartingIndex.
                AttachedAnnotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        /// <summary>
        /// Writes the XML for the attached annotation at index, as an AttachedAnnotation element,
        /// and rebinds its mapping.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionAddXml(int index, XElement listElement) {
            // The element currently found at index anchors the new XML; without one, the item is
            // appended to the list element.
            var relativeIndexXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index);

            // find the correct sibling and add this AST node as an XObject sibling
            var insertedItem = this.AttachedAnnotations[index];
            var elementName = XName.Get("AttachedAnnotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The item is reparented before its XML is produced.
            insertedItem.ParentItem = this;

            System.Xml.Linq.XObject xobjectToAdd = null;
            // if the new item maps into an existing XNode (probably the wrong namespace name?) just move that one
            if (insertedItem.XmlMapping.XPath != null) {
                // An already mapped item keeps its XObject, renamed to AttachedAnnotation.
                xobjectToAdd = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(insertedItem.XmlMapping.GetXObject(), elementName);
            } else {
                // otherwise, if the new item is a wholly constructed AST node, build an XElement for it
                var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                // Items that have no XPath are serialized from the model at indent 0.
                insertedItem.GetBimlFragment(builder, 0, false);
                var newXml = XElement.Parse(builder.ToString());

                // if the parsed element has no namespace, it was constructed inside of Visual Studio, and must be buttoned up
                if (string.IsNullOrWhiteSpace(newXml.Name.NamespaceName)) {
                    // A root element parsed without a namespace is moved into the serialization
                    // namespace.
                    newXml.Name = XName.Get(newXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                xobjectToAdd = newXml;
            }

            if (relativeIndexXElement == null && listElement != null) {
                var parent = listElement;
                // We need to adjust the indenting new new elements are added to the collection with WYSIWYG off
                var usesTabSpacing = parent.UsesTabSpacing();
                // A list with existing nodes gets a single tab; an empty list gets computed
                // padding.
                var leftPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, true, usesTabSpacing);
                var rightPadding = parent.GetLeftPadding(0, true, usesTabSpacing);

                if (leftPadding != null && rightPadding != null) {
                    // Set up the padding such that the element needing added is in 
                    var xobjectElementToAdd = xobjectToAdd as XElement;
                    // Inner padding is added only for elements that contain child elements.
                    if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {
                        var subPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, false, usesTabSpacing);
                        
                        foreach (var descendant in xobjectElementToAdd.Descendants()) {
                            descendant.AddBeforeSelf(subPadding);
                        }

                        xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                        // The padded element is appended between its leading and trailing
                        // whitespace.
                        parent.Add(leftPadding, xobjectElementToAdd, rightPadding);
                    } else {
                        parent.Add(leftPadding, xobjectToAdd, rightPadding);
                    }
                } else { 
                    parent.Add(xobjectToAdd);
                }
            } else if (relativeIndexXElement != null) {
                if (index == 0) {
                    // At index 0 the attached annotation is inserted before the element found
                    // there.
                    relativeIndexXElement.AddBeforeSelf(xobjectToAdd);
                } else {
                    // Later indexes reuse the anchor's leading whitespace.
                    var xtext = relativeIndexXElement.GetLeftPadding(0, true);

                    if (xtext != null) {
                        // Set up the padding such that the element needing added is in 
                        var xobjectElementToAdd = xobjectToAdd as XElement;
                        if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {

                            var subPadding = relativeIndexXElement.GetLeftPadding(0, false);
                            foreach (var descendant in xobjectElementToAdd.Descendants()) {
                                descendant.AddBeforeSelf(subPadding);
                            }

                            xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                            // The whitespace and the element are added after the anchor in a
                            // single call.
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectElementToAdd);
                        } else {
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectToAdd);
                        }
                    } else {
                        // A newline separates the anchor and the new element when no padding is
                        // found.
                        relativeIndexXElement.AddAfterSelf(new XText(System.Environment.NewLine), xobjectToAdd);
                    }
                }
            }

            // The mapping is rebuilt under the AttachedAnnotations property name.
            insertedItem.XmlMapping = new XmlMapping(xobjectToAdd, "AttachedAnnotations", this.BimlFile);
        }

        /// <summary>
        /// The list element is looked up once and shared across the batch.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            var listElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetListElement(XmlMapping, BimlFile, "AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.AttachedAnnotations.Count, count);

            for (int i = 0; i < count; i++) {
                this.AttachedAnnotations_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes one attached annotation's XML and the whitespace-only text before it.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionRemoveXml(int index, Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        // The target index is the starting index plus the offset from the caller's
                        // descending loop.
                        var nodeToRemove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (nodeToRemove != null) { 
							var precedingXText = nodeToRemove.PreviousNode as XText;
							while(precedingXText != null && precedingXText.ToString().Trim().Length == 0) {
								precedingXText.Remove();
								precedingXText = precedingXText.PreviousNode as XText;
							}
                            nodeToRemove.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the AttachedAnnotations wrapper together with everything inside it.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionClearXml() {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one attached annotation's XML; lists of one item and moves to the same index are
        /// skipped.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        if (this.AttachedAnnotations.Count > 1 && oldIndex != newIndex) {
                            var nodeToMove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            // The element is detached before its new position is resolved.
                            nodeToMove.Remove();

                            if (newIndex == this.AttachedAnnotations.Count - 1) {
                                // Moves to the last slot attach after the current last element.
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(nodeToMove);
                            } else {
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(nodeToMove);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the attached annotation XML at index with the replacing item's renamed XObject.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionReplaceXml(int index) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        var nodeToReplace = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        // find the correct sibling and add this AST node as an XObject sibling
                        var replacedItem = this.AttachedAnnotations[index];
                        var elementName = XName.Get("AttachedAnnotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                        replacedItem.ParentItem = this;
                        var newXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(replacedItem.XmlMapping.GetXObject(), elementName);
                        // The rebuilt mapping points at the renamed XObject under the
                        // AttachedAnnotations property name.
                        replacedItem.XmlMapping = new XmlMapping(newXObject, "AttachedAnnotations", this.BimlFile);

                        nodeToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }
        /// <summary>
        /// Translates one collection action into XML edits on the Positions wrapper.
        /// </summary>
        private void Positions_EmitCollectionXml(Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.InsertItems) {
                // Inserted positions are emitted as one batch.
                Positions_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.RemoveItems) {
                // Removed positions are emitted from the highest offset down to zero.
                for (int i = action.OldItems.Count - 1; i >= 0; i--) Positions_EmitCollectionRemoveXml(i, action);

                if (this.Positions.Count == 0) {
                    // Removing the last position also removes the Positions wrapper.
                    RemoveCollectionXmlElement("Positions");
                }
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ClearItems) {
                // A clear removes the Positions wrapper in one step.
                Positions_EmitCollectionClearXml();
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.MoveItems) {
                // A move re-places a single position element.
                Positions_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == Ixvatro.Flow.FlowFramework.Engine.Actions.ActionType.ReplaceItems) {
                // A replace rewrites the position XML at NewStartingIndex.
                Positions_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        /// <summary>
        /// Writes the XML for the position at index, as a Position element, and rebinds its
        /// mapping, following the same placement rules as the other collections.
        /// </summary>
        private void Positions_EmitCollectionAddXml(int index, XElement listElement) {
            var relativeIndexXElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index);

            // find the correct sibling and add this AST node as an XObject sibling
            var insertedItem = this.Positions[index];
            var elementName = XName.Get("Position", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The position is reparented to this node before its XML is built.
            insertedItem.ParentItem = this;

            System.Xml.Linq.XObject xobjectToAdd = null;
            // if the new item maps into an existing XNode (probably the wrong namespace name?) just move that one
            if (insertedItem.XmlMapping.XPath != null) {
                // A mapped position reuses its XObject under the Position name.
                xobjectToAdd = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(insertedItem.XmlMapping.GetXObject(), elementName);
            } else {
                // otherwise, if the new item is a wholly constructed AST node, build an XElement for it
                var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
                insertedItem.GetBimlFragment(builder, 0, false);
                // A generated position fragment is parsed into a fresh XElement.
                var newXml = XElement.Parse(builder.ToString());

                // if the parsed element has no namespace, it was constructed inside of Visual Studio, and must be buttoned up
                if (string.IsNullOrWhiteSpace(newXml.Name.NamespaceName)) {
                    // A namespace-less root receives the serialization namespace.
                    newXml.Name = XName.Get(newXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                xobjectToAdd = newXml;
            }

            if (relativeIndexXElement == null && listElement != null) {
                var parent = listElement;
                // We need to adjust the indenting new new elements are added to the collection with WYSIWYG off
                var usesTabSpacing = parent.UsesTabSpacing();
                // Padding comes from the list: a tab when it has nodes, a computed value when it
                // is empty.
                var leftPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, true, usesTabSpacing);
                var rightPadding = parent.GetLeftPadding(0, true, usesTabSpacing);

                if (leftPadding != null && rightPadding != null) {
                    // Set up the padding such that the element needing added is in 
                    var xobjectElementToAdd = xobjectToAdd as XElement;
                    if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {
                        var subPadding = parent.Nodes().Count() > 0 ? new XText("\t") : parent.GetLeftPadding(1, false, usesTabSpacing);
                        
                        foreach (var descendant in xobjectElementToAdd.Descendants()) {
                            descendant.AddBeforeSelf(subPadding);
                        }

                        xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                        // The padded position is appended after the list's existing content.
                        parent.Add(leftPadding, xobjectElementToAdd, rightPadding);
                    } else {
                        parent.Add(leftPadding, xobjectToAdd, rightPadding);
                    }
                } else { 
                    parent.Add(xobjectToAdd);
                }
            } else if (relativeIndexXElement != null) {
                if (index == 0) {
                    // Index 0 inserts before the element found there.
                    relativeIndexXElement.AddBeforeSelf(xobjectToAdd);
                } else {
                    var xtext = relativeIndexXElement.GetLeftPadding(0, true);

                    if (xtext != null) {
                        // Set up the padding such that the element needing added is in 
                        var xobjectElementToAdd = xobjectToAdd as XElement;
                        if (xobjectElementToAdd != null && xobjectElementToAdd.HasElements) {

                            var subPadding = relativeIndexXElement.GetLeftPadding(0, false);
                            foreach (var descendant in xobjectElementToAdd.Descendants()) {
                                descendant.AddBeforeSelf(subPadding);
                            }

                            xobjectElementToAdd.LastNode.AddAfterSelf(subPadding);

                            relativeIndexXElement.AddAfterSelf(xtext, xobjectElementToAdd);
                        } else {
                            // Later positions follow their anchor with the anchor's leading
                            // whitespace.
                            relativeIndexXElement.AddAfterSelf(xtext, xobjectToAdd);
                        }
                    } else {
                        relativeIndexXElement.AddAfterSelf(new XText(System.Environment.NewLine), xobjectToAdd);
                    }
                }
            }

            // The position's mapping is rebuilt under the Positions property name.
            insertedItem.XmlMapping = new XmlMapping(xobjectToAdd, "Positions", this.BimlFile);
        }

        private void Positions_EmitCollectionAddWithWrapperXml(int startingIndex, int count) {
            // The list element lookup is shared by every inserted position in the batch.
            var listElement = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetListElement(XmlMapping, BimlFile, "Positions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Positions.Count, count);

            for (int i = 0; i < count; i++) {
                this.Positions_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes one position's XML and the whitespace-only text before it.
        /// </summary>
        private void Positions_EmitCollectionRemoveXml(int index, Ixvatro.Flow.FlowFramework.Engine.Actions.AstEngineCollectionAction action) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Positions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        var nodeToRemove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, action.OldStartingIndex + index, true);
                        if (nodeToRemove != null) { 
							var precedingXText = nodeToRemove.PreviousNode as XText;
							while(precedingXText != null && precedingXText.ToString().Trim().Length == 0) {
								precedingXText.Remove();
								precedingXText = precedingXText.PreviousNode as XText;
							}
                            nodeToRemove.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the whole Positions wrapper element.
        /// </summary>
        private void Positions_EmitCollectionClearXml() {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Positions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        listElement.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one position's XML within the wrapper, or does nothing for one item or an
        /// unchanged index.
        /// </summary>
        private void Positions_EmitCollectionMoveXml(int oldIndex, int newIndex) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Positions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        if (this.Positions.Count > 1 && oldIndex != newIndex) {
                            var nodeToMove = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                            nodeToMove.Remove();

                            if (newIndex == this.Positions.Count - 1) {
                                // A move to the end attaches after the element now at newIndex -
                                // 1.
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex - 1, true).AddAfterSelf(nodeToMove);
                            } else {
                                Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(nodeToMove);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the position XML at index with the replacing item's renamed XObject.
        /// </summary>
        private void Positions_EmitCollectionReplaceXml(int index) {
            if (XmlMapping != null && BimlFile != null) {
                var parentXObject = XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get("Positions", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        var nodeToReplace = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.GetTargetCollectionXElement(listElement, index, true);

                        // find the correct sibling and add this AST node as an XObject sibling
                        var replacedItem = this.Positions[index];
                        var elementName = XName.Get("Position", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

                        replacedItem.ParentItem = this;
                        var newXObject = Ixvatro.Flow.FlowFramework.Engine.XmlEmitter.ChangeXObjectName(replacedItem.XmlMapping.GetXObject(), elementName);
                        replacedItem.XmlMapping = new XmlMapping(newXObject, "Positions", this.BimlFile);

                        // The old position node is swapped out for the renamed XObject.
                        nodeToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }
        #endregion // Collection Emitter

        /// <summary>
        /// Removes the named wrapper element from this node's XML. The name is looked up in the
        /// package namespace, not the parser's default namespace.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName) {
            // Nothing happens unless this node is mapped to an XElement in a file.
            if (this.XmlMapping != null && this.BimlFile != null) {
                var parentXObject = this.XmlMapping.GetXObject() as XElement;
                if (parentXObject != null) {
                    var listElement = parentXObject.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (listElement != null) {
                        // Every text node directly before the wrapper is removed, whether or not
                        // it is whitespace. The walk goes backwards until it reaches a node that
                        // is not text or the start of the parent, and reads each previous node
                        // before removing the current one.
                        var preceedingXObject = listElement.PreviousNode as XText;
                        while (preceedingXObject != null) {
                            var nextXObject = preceedingXObject.PreviousNode as XText;
                            preceedingXObject.Remove();
                            preceedingXObject = nextXObject;
                        }

                        listElement.Remove();
                    }

                    // When the parent has no child elements left and its value is only whitespace,
                    // its remaining nodes are cleared as well.
                    if (!parentXObject.HasElements && parentXObject.Value.IsNullOrWhiteSpace()) {
                        parentXObject.RemoveNodes();
                    }
                }
            }
        }
        #endregion // Write-back Monitoring
        #endregion // Tracking & Models

        #region AstNode
        #region InitializeAstNode
        private void InitializeAstNode() {
            // Each collection gets this node as ParentItem and a property name; these names are
            // the same literals tested in GetPropertyValue, NotifyCollectionPropertyChanged and
            // the emitters.
            _references = new VulcanCollection<ReferencesType>{ ParentItem = this, PropertyName = "References" };
            _elements = new VulcanCollection<ElementType>{ ParentItem = this, PropertyName = "Elements" };
            _annotations = new VulcanCollection<AnnotationType>{ ParentItem = this, PropertyName = "Annotations" };
            _attachedAnnotations = new VulcanCollection<AnnotationReferenceType>{ ParentItem = this, PropertyName = "AttachedAnnotations" };
            _positions = new VulcanCollection<PositionType>{ ParentItem = this, PropertyName = "Positions" };
        }
        #endregion // Initialize

        #region Child Metadata
        /// <summary>
        /// This method returns a list of all of its child
        /// AST nodes that are defined
        /// </summary>
        public override Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> DefinedAstNodes() {
            // A new list is built on every call: base-defined nodes first, then the children of
            // the five collections in declaration order. The null checks let this work even if it
            // runs before InitializeAstNode has assigned the fields.
            var items = new Ixvatro.Utility.Collections.VulcanCollection<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>();
            items.AddRange(base.DefinedAstNodes());
            if (this._references != null) foreach (var item in this._references) items.Add(item);
            if (this._elements != null) foreach (var item in this._elements) items.Add(item);
            if (this._annotations != null) foreach (var item in this._annotations) items.Add(item);
            if (this._attachedAnnotations != null) foreach (var item in this._attachedAnnotations) items.Add(item);
            if (this._positions != null) foreach (var item in this._positions) items.Add(item);
            return items;
        }

        /// <summary>
        /// This method returns the most-derived element naming in the AST type schema.  Some AST
        /// node classes are re-used at different locations in the Biml 2005 schema to define
        /// constructs under the same name, but with a different backing schema structure.  For
        /// example:
        /// &lt;Columns&gt;
        /// &lt;Column Name=...../&gt;
        /// &lt;/Columns&gt;
        /// is mostly the same as 
        /// &lt;Indexes&gt;
        /// &lt;Index ColumnName=.../&gt;
        /// &lt;/Indexes&gt;
        /// Major differences are the property names used for the container, and the name of the XML element
        /// representing the class.  In the case just described, ColumnType object is able to support
        /// both use cases.
        /// </summary>
        public override string GetSchemaLocalName() {
            // The element name is fixed to Entry only under a RelationshipType parent whose
            // mapping records the Entries property; any other placement uses the base naming.
            if (this.ParentItem is RelationshipType && this.XmlMapping.PropertyName == "Entries") {
                return "Entry";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Binding scope boundaries are the XNodes that provide scopes for
        /// named object resolution.  Names can be scoped to different levels, 
        /// so for example, an OLE DB Connection named 'Target' is available
        /// inside of a project being compiled.  Within a package being compiled,
        /// that object could be overridden.  In that case, the object might
        /// have a different Guid for example.
        /// </summary>
        public override IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries() {
            // The scope list always contains exactly one element, this node's ScopeBoundary.
            return new List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>{ ScopeBoundary };
        }
        #endregion // Child Metadata

        #region AST Node Duplication
        /// <summary>
        /// Duplicate creates a deep copy of the current node and all of its
        /// children.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate() {
            // Every Duplicate overload ends in the two-argument form; this one keeps the current
            // parent.
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Duplicate creates a deep copy of the current node and all of its
        /// children, assigning ids for it's entry in the specified dictionary.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // This overload keeps the current parent and uses the caller's mapping dictionary.
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// This method duplicates the current item and returns a
        /// copy of the item that has the specified node as its
        /// parent node.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            // A standalone duplicate starts with a fresh, empty mapping dictionary.
            return this.Duplicate(parentItem, new Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        /// <summary>
        /// This method duplicates the current item and returns a
        /// copy of the item that has the specified node as its
        /// parent node.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            // The symbol table is expected to supply the mapping entries that are read below and
            // in DuplicateInto; any missing key throws KeyNotFoundException.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // The target for this node is filled from this instance after the mapping exists.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>
        /// This method moves properties from the current node to specified
        /// targetNode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping) {
            base.DuplicateInto(targetItem, duplicateMapping);

            // The type test accepts Entry and any subclass. Null or another type throws
            // ArgumentException, but only after the base DuplicateInto has already run.
            if (targetItem == null || !typeof(Entry).IsAssignableFrom(targetItem.GetType())) {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            var target = (Entry) targetItem;
            foreach (var item in this.References)
            {
                // Each child's duplicate is added to the target before its own DuplicateInto fills
                // it, so it already sits in its new parent's collection while its properties are
                // copied.
                var newItem = duplicateMapping[item];
                target.References.Add((ReferencesType)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }

            foreach (var item in this.Elements)
            {
                var newItem = duplicateMapping[item];
                target.Elements.Add((ElementType)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }

            foreach (var item in this.Annotations)
            {
                var newItem = duplicateMapping[item];
                target.Annotations.Add((AnnotationType)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }

            foreach (var item in this.AttachedAnnotations)
            {
                var newItem = duplicateMapping[item];
                target.AttachedAnnotations.Add((AnnotationReferenceType)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }

            foreach (var item in this.Positions)
            {
                var newItem = duplicateMapping[item];
                target.Positions.Add((PositionType)newItem);
                item.DuplicateInto(newItem, duplicateMapping);
            }

        }

        /// <summary>
        /// This method returns a new item of this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) {
            // Returns an empty Entry under the given parent that carries over only the mapping's
            // property name, which GetSchemaLocalName later compares with Entries.
            return new Entry(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName} };
        }
        #endregion // Duplication

        #region JSON

        /// <summary>
        /// GetJson
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
            // The includeLeadingComma flag is shared by reference with the base writer. A
            // collection written here starts with a comma only if something was written before it,
            // and once any collection is written the flag stays true.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // An empty collection is skipped unless includeEmptyCollections is set; in that case
            // an empty array is still written.
            if (includeEmptyCollections || this.References.Count > 0)
            {
                // provide leading comma if you have more properties to emit
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "references": "References");
                builder.AppendLine();
                includeLeadingComma = true;

                // writeComma starts true and means first item: no separator precedes the first
                // object, and every later object gets a leading comma, so three items are written
                // as { ... },{ ... },{ ... }.
                bool writeComma = true;

                foreach (var item in this.References)
                {
                    builder.AppendFormat("{0}{{ ", writeComma ? string.Empty : ",");
                    // Each child starts its own object with innerComma false, so its first
                    // property has no leading comma.
                    bool innerComma = false;
                    item.GetJson(builder, ref innerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    writeComma = false;
                }
                builder.AppendLine("]");
            }
            // Elements follow References in the output, with the same comma handling.
            if (includeEmptyCollections || this.Elements.Count > 0)
            {
                // provide leading comma if you have more properties to emit
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "elements": "Elements");
                builder.AppendLine();
                includeLeadingComma = true;

                bool writeComma = true;

                foreach (var item in this.Elements)
                {
                    builder.AppendFormat("{0}{{ ", writeComma ? string.Empty : ",");
                    bool innerComma = false;
                    item.GetJson(builder, ref innerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    writeComma = false;
                }
                builder.AppendLine("]");
            }
            // Annotations are written after Elements, lowercased to annotations when
            // camelCaseNames is set.
            if (includeEmptyCollections || this.Annotations.Count > 0)
            {
                // provide leading comma if you have more properties to emit
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "annotations": "Annotations");
                builder.AppendLine();
                includeLeadingComma = true;

                bool writeComma = true;

                foreach (var item in this.Annotations)
                {
                    builder.AppendFormat("{0}{{ ", writeComma ? string.Empty : ",");
                    bool innerComma = false;
                    item.GetJson(builder, ref innerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    writeComma = false;
                }
                builder.AppendLine("]");
            }
            // Attached annotations use attachedAnnotations as the camel-case key.
            if (includeEmptyCollections || this.AttachedAnnotations.Count > 0)
            {
                // provide leading comma if you have more properties to emit
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attachedAnnotations": "AttachedAnnotations");
                builder.AppendLine();
                includeLeadingComma = true;

                bool writeComma = true;

                foreach (var item in this.AttachedAnnotations)
                {
                    builder.AppendFormat("{0}{{ ", writeComma ? string.Empty : ",");
                    bool innerComma = false;
                    item.GetJson(builder, ref innerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    writeComma = false;
                }
                builder.AppendLine("]");
            }
            // Positions are written last, and each array is closed with a newline after the
            // bracket.
            if (includeEmptyCollections || this.Positions.Count > 0)
            {
                // provide leading comma if you have more properties to emit
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "positions": "Positions");
                builder.AppendLine();
                includeLeadingComma = true;

                bool writeComma = true;

                foreach (var item in this.Positions)
                {
                    builder.AppendFormat("{0}{{ ", writeComma ? string.Empty : ",");
                    bool innerComma = false;
                    item.GetJson(builder, ref innerComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    writeComma = false;
                }
                builder.AppendLine("]");
            }
        }
        #endregion // JSON

        #region Emitting
        /// <summary>
        /// GetReflectionInfoFromXmlParsePath
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
            // Resolves a slash-separated parse path. A bare collection name returns that property,
            // a path of collection and item returns the item type, and longer paths hand the rest
            // to the item type's own resolver. Example: Elements/Element/X splits into Elements
            // and Element/X, then into Element and X, and ElementType resolves X.
            int indexOfParseSeparator = input.IndexOf("/", StringComparison.Ordinal);
            if (indexOfParseSeparator < 0) {
                if (input == "References") {
                    return typeof(Entry).GetProperty("References");
                }
                if (input == "Elements") {
                    return typeof(Entry).GetProperty("Elements");
                }
                if (input == "Annotations") {
                    return typeof(Entry).GetProperty("Annotations");
                }
                if (input == "AttachedAnnotations") {
                    return typeof(Entry).GetProperty("AttachedAnnotations");
                }
                if (input == "Positions") {
                    return typeof(Entry).GetProperty("Positions");
                }

            } else {
                // The first segment and the remainder are split at the first slash only; the
                // remainder may still contain further slashes.
                string firstSegment = input.Substring(0, indexOfParseSeparator);
                string remainder = input.Substring(indexOfParseSeparator + 1);

                if (firstSegment == "References") {
                    int indexOfInnerParseSeparator = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (indexOfInnerParseSeparator < 0) {
                        if (remainder == "Reference") return typeof(ReferencesType);
                    } else {
                        // firstSegment is reassigned here, and the checks for later collections
                        // below compare against this new value.
                        firstSegment = remainder.Substring(0, indexOfInnerParseSeparator);
                        remainder = remainder.Substring(indexOfInnerParseSeparator + 1);
                        if (firstSegment == "Reference") {
                            return ReferencesType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }

                if (firstSegment == "Elements") {
                    int indexOfInnerParseSeparator = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (indexOfInnerParseSeparator < 0) {
                        if (remainder == "Element") return typeof(ElementType);
                    } else {
                        firstSegment = remainder.Substring(0, indexOfInnerParseSeparator);
                        remainder = remainder.Substring(indexOfInnerParseSeparator + 1);
                        if (firstSegment == "Element") {
                            return ElementType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }

                if (firstSegment == "Annotations") {
                    int indexOfInnerParseSeparator = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (indexOfInnerParseSeparator < 0) {
                        if (remainder == "Annotation") return typeof(AnnotationType);
                    } else {
                        firstSegment = remainder.Substring(0, indexOfInnerParseSeparator);
                        remainder = remainder.Substring(indexOfInnerParseSeparator + 1);
                        if (firstSegment == "Annotation") {
                            return AnnotationType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }

                if (firstSegment == "AttachedAnnotations") {
                    int indexOfInnerParseSeparator = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (indexOfInnerParseSeparator < 0) {
                        if (remainder == "AttachedAnnotation") return typeof(AnnotationReferenceType);
                    } else {
                        firstSegment = remainder.Substring(0, indexOfInnerParseSeparator);
                        remainder = remainder.Substring(indexOfInnerParseSeparator + 1);
                        if (firstSegment == "AttachedAnnotation") {
                            return AnnotationReferenceType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }

                if (firstSegment == "Positions") {
                    int indexOfInnerParseSeparator = remainder.IndexOf("/", StringComparison.Ordinal);
                    if (indexOfInnerParseSeparator < 0) {
                        if (remainder == "Position") return typeof(PositionType);
                    } else {
                        firstSegment = remainder.Substring(0, indexOfInnerParseSeparator);
                        remainder = remainder.Substring(indexOfInnerParseSeparator + 1);
                        if (firstSegment == "Position") {
                            return PositionType.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }

            }

            // Any input not matched above, including an unknown bare name, is resolved by the base
            // class from the original input.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// GetPotentialParentProperties
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
            // The one parent property listed is RelationshipType.Entries.
            return new List<PropertyInfo>{ typeof(Ixvatro.Biml.DacpacEmitter.Model.RelationshipType).GetProperty("Entries") };
        }
        #endregion // Emitting

        #region StructureEquals
        /// <summary>
        /// StructureEquals
        /// </summary>
        public override bool StructureEquals(object value) {
            // Anything that is not an Entry, including null, compares unequal.
            Entry entry = value as Entry;
            return entry != null && StructureEquals(entry);
        }

        private bool StructureEquals(Entry value) {
            // Base properties must match before any collection is compared.
            if (!base.StructureEquals(value)) {
                return false;
            }

            // Collections are compared in order: the counts must match, the same instance at an
            // index passes without a deep check, and otherwise this side's item must be non-null
            // and structurally equal to the other side's.
            if (this.References.Count != value.References.Count) {
                return false;
            } else {
                for (int i = 0; i < this.References.Count; i++) {
                    // Reference equality comes first, so two null slots count as equal, while a
                    // null on this side against a non-null item fails.
                    if (this.References[i] != value.References[i]) {
                        if (this.References[i] == null || !this.References[i].StructureEquals(value.References[i])) {
                            return false;
                        }
                    }
                }
            }

            if (this.Elements.Count != value.Elements.Count) {
                return false;
            } else {
                for (int i = 0; i < this.Elements.Count; i++) {
                    if (this.Elements[i] != value.Elements[i]) {
                        if (this.Elements[i] == null || !this.Elements[i].StructureEquals(value.Elements[i])) {
                            return false;
                        }
                    }
                }
            }

            if (this.Annotations.Count != value.Annotations.Count) {
                return false;
            } else {
                for (int i = 0; i < this.Annotations.Count; i++) {
                    if (this.Annotations[i] != value.Annotations[i]) {
                        if (this.Annotations[i] == null || !this.Annotations[i].StructureEquals(value.Annotations[i])) {
                            return false;
                        }
                    }
                }
            }

            if (this.AttachedAnnotations.Count != value.AttachedAnnotations.Count) {
                return false;
            } else {
                for (int i = 0; i < this.AttachedAnnotations.Count; i++) {
                    if (this.AttachedAnnotations[i] != value.AttachedAnnotations[i]) {
                        if (this.AttachedAnnotations[i] == null || !this.AttachedAnnotations[i].StructureEquals(value.AttachedAnnotations[i])) {
                            return false;
                        }
                    }
                }
            }

            if (this.Positions.Count != value.Positions.Count) {
                return false;
            } else {
                for (int i = 0; i < this.Positions.Count; i++) {
                    if (this.Positions[i] != value.Positions[i]) {
                        if (this.Positions[i] == null || !this.Positions[i].StructureEquals(value.Positions[i])) {
                            return false;
                        }
                    }
                }
            }

            // True only when every collection matched in count and in each item.
            return true;
        }
        #endregion // StructureEquals
        #endregion // AstNode

        #region PackageItem
        /// <summary>Indicates the name of the underlying object represented by AST type Entry.</summary>
        public static new string FriendlyTypeNameStatic { get { return "EntryView"; } }
        /// <summary>Indicates the name of the underlying object represented by this instance's object type.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        /// <summary>
        /// GetAllItemsReferencedByDefinedSuccessors is responsible for
        /// returning a collection of all item references that exist for the item.
        /// This property is primarily used by the GUI in ReferenceView to display
        /// object dependencies as well as by the dependency solver.  A default
        /// version of the property is created by the code generator of this class
        /// type is a partial class definition of the type, this methods
        /// partial definition must be completed.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors() {
            // Results from the base come first, then from each child of the five collections in
            // order; they are concatenated without removing duplicates.
            var result = new List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
            result.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in this.References) result.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in this.Elements) result.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in this.Annotations) result.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in this.AttachedAnnotations) result.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item in this.Positions) result.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            return result;
        }
        #endregion // PackageItem

        #region ParserEngine
        /// <summary>
        /// Parses the child AST node in the specified parser
        /// context as part of this instance.
        /// </summary>
        protected override void ParseChild(XElement child, Ixvatro.Flow.FlowFramework.Engine.ParserContext context) {
            // Each wrapper is matched in the context's default namespace, and only child elements
            // with the matching item name become items; other children of the wrapper are ignored.
            // Items are appended in document order.
            if (child.Name == XName.Get("Annotations", context.LanguageSettings.DefaultXmlNamespace) ) {

                foreach (XElement subChild in child.Elements()) {
                    if (subChild.Name == XName.Get("Annotation", context.LanguageSettings.DefaultXmlNamespace)) {
                        var tempItem = new AnnotationType(this);
                        tempItem.BimlFile = context.BimlFile;
                        // With rebinding disabled, the mapping keeps whatever XObject the new
                        // item's own mapping already holds, or null if it has none, instead of the
                        // parsed child element.
                        tempItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? ((tempItem.XmlMapping == null) ? null : tempItem.XmlMapping.GetXObject()) : subChild, "Annotations", context.BimlFile);
                        tempItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        // The item is fully parsed in a sub-context rooted at its own element
                        // before it is added, so it is populated before it joins the collection.
                        var subContext = context.CreateSubContext(subChild, tempItem);
                        tempItem.ParseInto(subContext);
                        Annotations.Add(tempItem);
                    }
                }

            } else if (child.Name == XName.Get("AttachedAnnotations", context.LanguageSettings.DefaultXmlNamespace) ) {

                foreach (XElement subChild in child.Elements()) {
                    if (subChild.Name == XName.Get("AttachedAnnotation", context.LanguageSettings.DefaultXmlNamespace)) {
                        var tempItem = new AnnotationReferenceType(this);
                        tempItem.BimlFile = context.BimlFile;
                        tempItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? ((tempItem.XmlMapping == null) ? null : tempItem.XmlMapping.GetXObject()) : subChild, "AttachedAnnotations", context.BimlFile);
                        tempItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        var subContext = context.CreateSubContext(subChild, tempItem);
                        tempItem.ParseInto(subContext);
                        AttachedAnnotations.Add(tempItem);
                    }
                }

            } else if (child.Name == XName.Get("Elements", context.LanguageSettings.DefaultXmlNamespace) ) {

                foreach (XElement subChild in child.Elements()) {
                    if (subChild.Name == XName.Get("Element", context.LanguageSettings.DefaultXmlNamespace)) {
                        var tempItem = new ElementType(this);
                        tempItem.BimlFile = context.BimlFile;
                        tempItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? ((tempItem.XmlMapping == null) ? null : tempItem.XmlMapping.GetXObject()) : subChild, "Elements", context.BimlFile);
                        tempItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        var subContext = context.CreateSubContext(subChild, tempItem);
                        tempItem.ParseInto(subContext);
                        Elements.Add(tempItem);
                    }
                }

            } else if (child.Name == XName.Get("Positions", context.LanguageSettings.DefaultXmlNamespace) ) {

                foreach (XElement subChild in child.Elements()) {
                    if (subChild.Name == XName.Get("Position", context.LanguageSettings.DefaultXmlNamespace)) {
                        var tempItem = new PositionType(this);
                        tempItem.BimlFile = context.BimlFile;
                        tempItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? ((tempItem.XmlMapping == null) ? null : tempItem.XmlMapping.GetXObject()) : subChild, "Positions", context.BimlFile);
                        tempItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        var subContext = context.CreateSubContext(subChild, tempItem);
                        tempItem.ParseInto(subContext);
                        Positions.Add(tempItem);
                    }
                }

            } else if (child.Name == XName.Get("References", context.LanguageSettings.DefaultXmlNamespace) ) {

                foreach (XElement subChild in child.Elements()) {
                    if (subChild.Name == XName.Get("Reference", context.LanguageSettings.DefaultXmlNamespace)) {
                        var tempItem = new ReferencesType(this);
                        tempItem.BimlFile = context.BimlFile;
                        tempItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? ((tempItem.XmlMapping == null) ? null : tempItem.XmlMapping.GetXObject()) : subChild, "References", context.BimlFile);
                        tempItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

                        var subContext = context.CreateSubContext(subChild, tempItem);
                        tempItem.ParseInto(subContext);
                        References.Add(tempItem);
                    }
                }

            } else {

                // Any child that is not one of the five wrappers, including a wrapper in a
                // different namespace, is left to the base parser.
                base.ParseChild(child, context);

            }
        }
        #endregion // ParserEngine

        #region FluentAPI
        /// <summary>
        /// GetDefaultValue
        /// </summary>
        public static new object GetDefaultValue(string propertyName) {
            // Every name, including the five collection names, is answered by the base lookup.
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// GetDefaultValue
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName) {
            // The cast to T throws InvalidCastException when the default is of another type, and
            // unboxing a null default into a non-nullable value type throws
            // NullReferenceException.
            return (T)Entry.GetDefaultValue(propertyName);
        }
        #endregion // FluentAPI

        #region BimlCode
        /// <summary>
        /// GetBimlFragment
        /// </summary>
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
            // The element name comes from GetSchemaLocalName, so an Entry under
            // RelationshipType.Entries is written as Entry.
            string friendlyTypeName = GetSchemaLocalName();

            // write out prefix
            builder.Append(indentCount, "<{0}", friendlyTypeName);

            // write out attributes
            GetBimlAttributeFragment(builder);

            // Only the outermost call adds the namespace attribute; children are written with
            // false and inherit the default namespace from the enclosing element.
            if (includeDefaultNamespace)
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");

            // determine if the element is effectively empty and write out the 
            // terminating end of tag bits if it is
            if (!HasAnyBimlChildNodes()) {
                // With no child nodes, the tag is self-closed and the closing tag below is
                // skipped.
                builder.AppendLine(" />");
                return;
            } else {
                builder.AppendLine(">");
            }

            // write out child elements
            GetBimlChildFragment(builder, indentCount + 1);

            // write out suffix
            builder.AppendLine(indentCount, "</{0}>", friendlyTypeName);
        }

        /// <summary>
        /// GetBimlChildFragment
        /// </summary>
        public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount) {
            // Returns true if the base or any of the five collections wrote content. Wrapper tags
            // are written only for collections that are not empty, and items are indented one
            // level deeper than their wrapper.
            bool result = base.GetBimlChildFragment(builder, indentCount);

            if (this.References.Count > 0) {
                result = true;
                builder.AppendLine(indentCount, "<References>");
                
                foreach (var item in this.References)
                {
                    // pass false to option to include the XML namespace value on child nodes
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</References>");
            }

            if (this.Elements.Count > 0) {
                result = true;
                builder.AppendLine(indentCount, "<Elements>");
                
                foreach (var item in this.Elements)
                {
                    // pass false to option to include the XML namespace value on child nodes
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</Elements>");
            }

            if (this.Annotations.Count > 0) {
                result = true;
                builder.AppendLine(indentCount, "<Annotations>");
                
                foreach (var item in this.Annotations)
                {
                    // pass false to option to include the XML namespace value on child nodes
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</Annotations>");
            }

            if (this.AttachedAnnotations.Count > 0) {
                result = true;
                builder.AppendLine(indentCount, "<AttachedAnnotations>");
                
                foreach (var item in this.AttachedAnnotations)
                {
                    // pass false to option to include the XML namespace value on child nodes
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</AttachedAnnotations>");
            }

            if (this.Positions.Count > 0) {
                result = true;
                builder.AppendLine(indentCount, "<Positions>");
                
                foreach (var item in this.Positions)
                {
                    // pass false to option to include the XML namespace value on child nodes
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }

                builder.AppendLine(indentCount, "</Positions>");
            }


            // The result reports whether anything was written, from the base or from any
            // collection.
            return result;
        }

        /// <summary>
        /// HasAnyBimlChildNodes
        /// </summary>
        public override bool HasAnyBimlChildNodes() {
            // GetBimlFragment uses this test to choose between a self-closing tag and a full
            // element; it checks the same five counts that GetBimlChildFragment writes.
            return this.References.Count > 0 || this.Elements.Count > 0 || this.Annotations.Count > 0 || this.AttachedAnnotations.Count > 0 || this.Positions.Count > 0 || base.HasAnyBimlChildNodes();
        }
        #endregion // BimlCode
    }
}
