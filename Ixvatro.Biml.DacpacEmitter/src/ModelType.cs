/*
 * Maintains one node of the model tree that owns four child lists (Unattacheds, Annotations,
 * AttachedAnnotations, Elements) and keeps them in step with the XML they were parsed from.
 * Changes to a list enter through NotifyCollectionPropertyChanged, which tags each item with its
 * list name, defines or undefines symbols, and forwards the change to this node and to any
 * external notification target. Edits to the tree are written back into the bound XML by
 * EmitXmlForAction and EmitXmlForProperty, which dispatch to per-list add, remove, clear, move and
 * replace routines that also manage whitespace padding. Parsing, Biml and JSON output, merging,
 * copying, duplication and structural comparison all walk the four lists in the same order. The
 * constructor must create the lists before any other member runs, because nearly every member
 * reads them without a null check.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Media;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using System.Collections.Concurrent;
namespace Ixvatro.Biml.DacpacEmitter.Model
{
using Ixvatro.Biml.DacpacEmitter;

    /// <summary>
    /// ModelType complex type. This complex type is a representation of the Ixvatro Biml Language ModelType complex type.
    /// </summary>
    public class ModelType : AstNode
    {
        /// <summary>
        /// Backing list for Unattacheds. It is assigned only in InitializeAstNode, so after
        /// construction the property never returns null; items in this list get no symbol handling
        /// when added or removed.
        /// </summary>
        private VulcanCollection<Unattached> _unattacheds;
        /// <summary>
        /// Backing list for Annotations; items added here are registered as symbols and items
        /// removed are undefined, through _annotations_CollectionChanged.
        /// </summary>
        private VulcanCollection<AnnotationType> _annotations;
        /// <summary>
        /// Backing list for AttachedAnnotations; like Annotations, its items are defined as symbols
        /// on add and undefined on remove.
        /// </summary>
        private VulcanCollection<AnnotationReferenceType> _attachedAnnotations;
        /// <summary>
        /// Backing list for Elements; its items are defined as symbols on add and undefined on
        /// remove, and merge matches them by Name.
        /// </summary>
        private VulcanCollection<ElementType> _elements;
        /// <summary>
        /// Backing value for IsInBrokenLiveBimlScript; it changes only through the property setter,
        /// which raises notifications only when the value really differs.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelType" /> type. 
        /// </summary>
        /// <param name="parentItem">The parent of this AstNode.</param>
        public ModelType(IFrameworkItem parentItem) : base(parentItem)
        {
            // The four lists are created here, after the base constructor has run, so every later
            // member can use them; only DefinedAstNodes checks them for null.
            InitializeAstNode();
        }



        #region Properties

        /// <summary>
        /// Gets the <see cref="Unattached" /> collection associated with Unattacheds.
        /// </summary>
        [AstXNameBinding("Unattached", PropertyRole.Child, SchemaType.Dbv, true)]
        public VulcanCollection<Unattached> Unattacheds
        {
            // There is no setter: callers change this list in place, and its ParentItem and
            // PropertyName stay as set in InitializeAstNode for the life of the node.
            get { return _unattacheds; }
        }

        /// <summary>
        /// Gets the <see cref="AnnotationType" /> collection associated with Annotations.
        /// </summary>
        [AstXNameBinding("Annotation", PropertyRole.Child, SchemaType.Dbv, true)]
        public VulcanCollection<AnnotationType> Annotations
        {
            // Read-only like the other lists; adding an AnnotationType here (through the change
            // handler) is what registers its symbol.
            get { return _annotations; }
        }

        /// <summary>
        /// Gets the <see cref="AnnotationReferenceType" /> collection associated with AttachedAnnotations.
        /// </summary>
        [AstXNameBinding("AttachedAnnotation", PropertyRole.Child, SchemaType.Dbv, true)]
        public VulcanCollection<AnnotationReferenceType> AttachedAnnotations
        {
            // Read-only; the list object is fixed at construction and only its contents change.
            get { return _attachedAnnotations; }
        }

        /// <summary>
        /// Gets the <see cref="ElementType" /> collection associated with Elements.
        /// </summary>
        [AstXNameBinding("Element", PropertyRole.Child, SchemaType.Dbv, true)]
        public VulcanCollection<ElementType> Elements
        {
            // Read-only; its contents are rebuilt by parsing, merging, copying or duplication
            // rather than by assigning a new list.
            get { return _elements; }
        }

        #endregion
        #region Functions



        #region IVulcan and AstNode overrides

        /// <summary>
        /// Gets the value of the specified property. Value can include the values of lists and
        /// collection as well as child objects. Property names are equal to those specified within
        /// the AST node markup. For a list of properties, see the See Also section.
        /// </summary>
        /// <param name="propertyName">The name of a property that has schema markup defined within the AST node.</param>
        /// <returns>The value of the property.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Matching is exact and case-sensitive on the property names, not on the XML element
            // names: "Elements" returns the live list, while "Element" or "elements" falls through
            // to the base class.
            if (propertyName == "Unattacheds")
            {
                return Unattacheds;
            }
            if (propertyName == "Annotations")
            {
                return Annotations;
            }
            if (propertyName == "AttachedAnnotations")
            {
                return AttachedAnnotations;
            }
            if (propertyName == "Elements")
            {
                return Elements;
            }
            // Any name not matched above is passed unchanged to the base class.
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            
            // The checks are not chained with else, but the four names differ, so at most one
            // per-list handler runs for a given call.
            if (propertyName == "Unattacheds")
            {
                // The per-list handler both raises the change on this node and forwards it to
                // PropertyChangeNotificationTarget, so one call here reaches local listeners and
                // the outer target.
                _unattacheds_CollectionChanged(sender, e);            }
            if (propertyName == "Annotations")
            {
                _annotations_CollectionChanged(sender, e);            }
            if (propertyName == "AttachedAnnotations")
            {
                _attachedAnnotations_CollectionChanged(sender, e);            }
            if (propertyName == "Elements")
            {
                _elements_CollectionChanged(sender, e);            }
            // The base class is always notified last, after the list-specific handler has already
            // tagged the new items with their property name.
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
            
        }

        private void _unattacheds_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace need work here; unlike the other three lists, Unattached items
            // are never defined or undefined as symbols, so a Remove needs no per-item step.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (Unattached item in e.NewItems)
                {
                    ((IFrameworkItem)item).XmlMapping.PropertyName = "Unattacheds";
                }
            }
            // The change is raised on this node first; when no external target is attached the
            // notification stays local.
            VulcanOnCollectionPropertyChanged("Unattacheds", e);
            if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Unattacheds", e);
        }

        private void _annotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are undefined before new ones are defined, so during a Replace the
            // outgoing and incoming items are never both registered at once.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (AnnotationType item in e.OldItems)
                {
                    ((IReferenceableItem)item).Undefine();
                }
            }
            // Each added or replacing annotation is first tagged with the list name and then
            // registered with DefineSymbol.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (AnnotationType item in e.NewItems)
                {
                    ((IFrameworkItem)item).XmlMapping.PropertyName = "Annotations";
                    ((IReferenceableItem)item).DefineSymbol();
                }
            }
            // Raised only after the symbol changes above, so listeners see the symbol table
            // already updated.
            VulcanOnCollectionPropertyChanged("Annotations", e);
            if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Annotations", e);
        }

        private void _attachedAnnotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same order as for Annotations: release the symbols of outgoing items before any
            // incoming item is defined.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (AnnotationReferenceType item in e.OldItems)
                {
                    ((IReferenceableItem)item).Undefine();
                }
            }
            // Incoming items are tagged "AttachedAnnotations" and then defined as symbols.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (AnnotationReferenceType item in e.NewItems)
                {
                    ((IFrameworkItem)item).XmlMapping.PropertyName = "AttachedAnnotations";
                    ((IReferenceableItem)item).DefineSymbol();
                }
            }
            // Local notification first, then the optional external target, matching the other
            // lists.
            VulcanOnCollectionPropertyChanged("AttachedAnnotations", e);
            if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "AttachedAnnotations", e);
        }

        private void _elements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Outgoing elements give up their symbols before the new ones are defined, which keeps
            // a same-name Replace from holding two live definitions.
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (ElementType item in e.OldItems)
                {
                    ((IReferenceableItem)item).Undefine();
                }
            }
            // Each incoming element is tagged "Elements" so its XML mapping names its owning list,
            // then registered as a symbol.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (ElementType item in e.NewItems)
                {
                    ((IFrameworkItem)item).XmlMapping.PropertyName = "Elements";
                    ((IReferenceableItem)item).DefineSymbol();
                }
            }
            // Listeners on this node and on the external target see the change only after the
            // symbol work is done.
            VulcanOnCollectionPropertyChanged("Elements", e);
            if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Elements", e);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Base state is copied first; the child lists are then appended to, not cleared, so
            // copying into a node that already has children keeps them in front of the copied
            // ones.
            base.CopyFrom(frameworkItem, unboundReferences);

            // A null frameworkItem or one of another type copies only base state and skips all
            // four lists.
            var item = frameworkItem as ModelType;
            if (item != null)
            {
                
                foreach (Unattached collectionItem in item.Unattacheds)
                {
                    // The same child instances are shared, not cloned: each is re-parented to this
                    // node and added here while it also stays in the source's list.
                    collectionItem.ParentItem = this;
                    Unattacheds.Add(collectionItem);
                }

                // Annotations are added after re-parenting, so the add handler registers their
                // symbols with this node as parent.
                foreach (AnnotationType collectionItem in item.Annotations)
                {
                    collectionItem.ParentItem = this;
                    Annotations.Add(collectionItem);
                }

                // Attached annotations are shared with the source in the same way as the other
                // lists.
                foreach (AnnotationReferenceType collectionItem in item.AttachedAnnotations)
                {
                    collectionItem.ParentItem = this;
                    AttachedAnnotations.Add(collectionItem);
                }

                // Elements are re-parented and added last, keeping the fixed list order used
                // elsewhere in this class.
                foreach (ElementType collectionItem in item.Elements)
                {
                    collectionItem.ParentItem = this;
                    Elements.Add(collectionItem);
                }

            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Base properties are merged first; then each list is merged position by position
            // against the source's list.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            // As in CopyFrom, a null or differently typed source merges only base state.
            var item = frameworkItem as ModelType;
            if (item != null)
            {
                
                // Each list merge changes the target list in place, so the target keeps its
                // existing instances wherever positions and types line up.
                Unattacheds_MergeCollectionProperty(item.Unattacheds, unboundReferences, mergeBoundXObjects);
                Annotations_MergeCollectionProperty(item.Annotations, unboundReferences, mergeBoundXObjects);
                AttachedAnnotations_MergeCollectionProperty(item.AttachedAnnotations, unboundReferences, mergeBoundXObjects);
                Elements_MergeCollectionProperty(item.Elements, unboundReferences, mergeBoundXObjects);
            }
        }

              /// <summary>
              /// Makes Unattacheds match sourceList by position. countDelta is the source surplus.
              /// While it is positive, a new empty item of the source item's type is inserted at
              /// the current index; when it is negative, extra target items are removed at the
              /// current index; then the item at index is merged from the source. Example: source
              /// 3, target 1 gives delta 2; indexes 0 and 1 receive new items, and index 2 merges
              /// into the one original item, which has moved to the end.
              /// </summary>
              private void Unattacheds_MergeCollectionProperty(VulcanCollection<Unattached> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Example of shrinking: source 3, target 5 gives delta -2; at index 0 the else branch
            // removes two target items, leaving 3, and all three then merge in place.
            var countDelta = sourceList.Count - Unattacheds.Count;
            var index = 0;

            foreach (var sourceItem in sourceList)
            {
                // If items need to be added, then insert these against the target list
                if (countDelta > 0)
                {
                    // InstantiateForMerge creates an empty item of the source item's runtime type
                    // with this node as parent; it is filled by the MergeFrom call below.
                    Unattacheds.Insert(index, (Unattached)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    countDelta--;
                }
                // If items need to be removed, then remove these from the target list
                else
                {
                    // When the target is longer, every surplus item is removed at the first index,
                    // because delta is already negative on the first pass and this loop runs until
                    // it reaches zero.
                    while (countDelta < 0)
                    {
                        Unattacheds.RemoveAt(index);
                        countDelta++;
                    }
                }

                        // If the types are equal then merge the properties of the source into the target
                if (Unattacheds[index].GetType() == sourceItem.GetType())
                {
                    // Same runtime type: merge into the existing instance, so anything that refers
                    // to it still points at a live item.
                    Unattacheds[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                // Otherwise if the types are not equal then remove the target and insert the source into the target list
                else
                {
                    // Types differ: the old target item is discarded and a fresh one of the
                    // source's type takes its place before being merged.
                    Unattacheds.RemoveAt(index);
                    Unattacheds.Insert(index, (Unattached)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Unattacheds[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }

                index++;
            }

            // Delta can still be negative here only when sourceList was empty and the loop never
            // ran; then every target item is removed at index 0.
            while (countDelta < 0)
            {
                Unattacheds.RemoveAt(index);
                countDelta++;
            }
        }
        /// <summary>
        /// Positional merge like Unattacheds, but matched by Name. An insert is skipped when the
        /// target item at index already has the source item's name, and removal stops at the first
        /// target item whose name matches. Example: target [A], source [B, A] gives delta 1; at
        /// index 0, A differs from B, so a new item is inserted and delta becomes 0; at index 1, A
        /// merges into A.
        /// </summary>
        private void Annotations_MergeCollectionProperty(VulcanCollection<AnnotationType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Example of removal: target [A, X, B], source [A, B] gives delta -1; index 0 matches
            // A and merges; at index 1, X differs from B, so X is removed and B then merges.
            var countDelta = sourceList.Count - Annotations.Count;
            var index = 0;

            foreach (var sourceItem in sourceList)
            {
                // If items need to be added, then insert these against the target list
                if (countDelta > 0)
                {
                    // Only adding an item if doesn't already exist (result of earlier merge operation)
                    if (index >= Annotations.Count || Annotations[index].Name != sourceItem.Name)
                    {
                        // Delta is reduced only when an item is really inserted; a skipped insert
                        // leaves the surplus for a later source item.
                        Annotations.Insert(index, (AnnotationType)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                        countDelta--;
                    }
                }
                // If items need to be removed, then remove these from the target list
                else
                {
                    // Removal stops as soon as the item at index carries the source item's name or
                    // the surplus is used up, so a matching target item is kept even when the
                    // lists differ in length.
                    while (countDelta < 0 && (index >= Annotations.Count || Annotations[index].Name != sourceItem.Name))
                    {
                        Annotations.RemoveAt(index);
                        countDelta++;
                    }
                }

                // If the types are equal then merge the properties of the source into the target
                if (Annotations[index].GetType() == sourceItem.GetType())
                {
                    // A same-type, same-position item is merged in place, keeping its identity and
                    // its symbol.
                    Annotations[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                // Otherwise if the types are not equal then remove the target and insert the source into the target list
                else
                {
                    // The outgoing item is kept so its references can be moved once the
                    // replacement is in the list.
                    var oldItem = Annotations[index];
                    Annotations.RemoveAt(index);
                    Annotations.Insert(index, (AnnotationType)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Annotations[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // The replacement carries the source's name, so any references that still
                    // point at the old target item are redirected to the new item.
                    if (oldItem.Name == sourceItem.Name)
                    {
                        // The references are copied into a new list so the loop is not disturbed
                        // if redirecting a reference changes oldItem.References; a replacement
                        // with a different name leaves references on the detached old item.
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference((IReferenceableItem)Annotations[index]);
                        }
                    }
                }

                index++;
            }

            // Removes trailing target items left over after every source item has been placed; for
            // example target [A, B, C] with source [A, B] ends here with C removed at index 2.
            while (countDelta < 0)
            {
                Annotations.RemoveAt(index);
                countDelta++;
            }
        }
        /// <summary>
        /// Same name-aware positional merge as Annotations_MergeCollectionProperty, applied to
        /// AttachedAnnotations: inserts are skipped when the target item at index already has the
        /// source item's name, and removals stop at the first name match.
        /// </summary>
        private void AttachedAnnotations_MergeCollectionProperty(VulcanCollection<AnnotationReferenceType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // A positive delta means items must be inserted and a negative one means items must be
            // removed; zero means only in-place merges or type replacements occur.
            var countDelta = sourceList.Count - AttachedAnnotations.Count;
            var index = 0;

            foreach (var sourceItem in sourceList)
            {
                // If items need to be added, then insert these against the target list
                if (countDelta > 0)
                {
                    // Only adding an item if doesn't already exist (result of earlier merge operation)
                    if (index >= AttachedAnnotations.Count || AttachedAnnotations[index].Name != sourceItem.Name)
                    {
                        // The inserted item is empty and of the source item's runtime type;
                        // MergeFrom below fills it.
                        AttachedAnnotations.Insert(index, (AnnotationReferenceType)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                        countDelta--;
                    }
                }
                // If items need to be removed, then remove these from the target list
                else
                {
                    // Target items are removed at the current index until one carries the source
                    // item's name or no surplus remains.
                    while (countDelta < 0 && (index >= AttachedAnnotations.Count || AttachedAnnotations[index].Name != sourceItem.Name))
                    {
                        AttachedAnnotations.RemoveAt(index);
                        countDelta++;
                    }
                }

                // If the types are equal then merge the properties of the source into the target
                if (AttachedAnnotations[index].GetType() == sourceItem.GetType())
                {
                    // Matching types merge in place, keeping the existing instance and its
                    // references.
                    AttachedAnnotations[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                // Otherwise if the types are not equal then remove the target and insert the source into the target list
                else
                {
                    // The outgoing item is kept so its references can be redirected after the
                    // swap.
                    var oldItem = AttachedAnnotations[index];
                    AttachedAnnotations.RemoveAt(index);
                    AttachedAnnotations.Insert(index, (AnnotationReferenceType)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    AttachedAnnotations[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // References move to the new item only when the names match; otherwise they
                    // stay with the removed item.
                    if (oldItem.Name == sourceItem.Name)
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference((IReferenceableItem)AttachedAnnotations[index]);
                        }
                    }
                }

                index++;
            }

            // Any remaining surplus sits after the last placed item and is removed here.
            while (countDelta < 0)
            {
                AttachedAnnotations.RemoveAt(index);
                countDelta++;
            }
        }
        /// <summary>
        /// Name-aware positional merge for Elements, identical in rules to the Annotations merge.
        /// Example: target [A, B, C] and source [B, C] give delta -1; at index 0, A differs from B
        /// and is removed, after which B and C merge in place.
        /// </summary>
        private void Elements_MergeCollectionProperty(VulcanCollection<ElementType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // The sign of countDelta chooses between inserting (positive) and removing (negative)
            // on each pass.
            var countDelta = sourceList.Count - Elements.Count;
            var index = 0;

            foreach (var sourceItem in sourceList)
            {
                // If items need to be added, then insert these against the target list
                if (countDelta > 0)
                {
                    // Only adding an item if doesn't already exist (result of earlier merge operation)
                    if (index >= Elements.Count || Elements[index].Name != sourceItem.Name)
                    {
                        // A new ElementType-derived item of the source's runtime type is inserted
                        // only when the current target item does not already have the source
                        // item's name.
                        Elements.Insert(index, (ElementType)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                        countDelta--;
                    }
                }
                // If items need to be removed, then remove these from the target list
                else
                {
                    // The loop ends at the first target item whose name equals the source item's
                    // name, so a matching element is never removed while delta is still negative.
                    while (countDelta < 0 && (index >= Elements.Count || Elements[index].Name != sourceItem.Name))
                    {
                        Elements.RemoveAt(index);
                        countDelta++;
                    }
                }

                // If the types are equal then merge the properties of the source into the target
                if (Elements[index].GetType() == sourceItem.GetType())
                {
                    // Same type at the same position: the existing element keeps its identity and
                    // is updated from the source.
                    Elements[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                // Otherwise if the types are not equal then remove the target and insert the source into the target list
                else
                {
                    // The outgoing element is kept so that references to it can be moved to the
                    // replacement.
                    var oldItem = Elements[index];
                    Elements.RemoveAt(index);
                    Elements.Insert(index, (ElementType)InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Elements[index].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

                    // Only a replacement carrying the same name takes over the old element's
                    // references.
                    if (oldItem.Name == sourceItem.Name)
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference((IReferenceableItem)Elements[index]);
                        }
                    }
                }

                index++;
            }

            // Removes elements that remain beyond the last source position.
            while (countDelta < 0)
            {
                Elements.RemoveAt(index);
                countDelta++;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Base output runs first; the action is then routed by property name, and the cast
            // assumes that any action for these four names is a collection action.
            base.EmitXmlForAction(action);

            if (action.PropertyName == "Unattacheds")
            {
                // Unattacheds changes are routed to their own emitter, which writes the XML for
                // the matching ActionType.
                Unattacheds_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "Annotations")
            {
                Annotations_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "AttachedAnnotations")
            {
                AttachedAnnotations_EmitCollectionXml((AstEngineCollectionAction)action);
            }
            if (action.PropertyName == "Elements")
            {
                Elements_EmitCollectionXml((AstEngineCollectionAction)action);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Re-emits the XML for one item at index; the base class handles its own properties
            // first, then the named list replaces that single element.
            base.EmitXmlForProperty(propertyName, index);

            if (propertyName == "Unattacheds")
            {
                // Replaces only the element at index inside the Unattacheds wrapper; the rest of
                // the list's XML is untouched.
                Unattacheds_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "Annotations")
            {
                Annotations_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "AttachedAnnotations")
            {
                AttachedAnnotations_EmitCollectionReplaceXml(index);
            }
            if (propertyName == "Elements")
            {
                Elements_EmitCollectionReplaceXml(index);
            }
        }

        private void Unattacheds_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Insert)
            {
                // Insert: the wrapper element is located or created once, then each new item is
                // written at consecutive positions starting at NewStartingIndex.
                Unattacheds_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                // Removal runs from the last removed item back to the first, so deleting one
                // element never shifts the positions still to be removed: OldStartingIndex 2 with
                // 3 old items removes positions 4, 3 and 2.
                for (var index = action.OldItems.Count - 1; index >= 0; index--)
                {
                    Unattacheds_EmitCollectionRemoveXml(index, action);
                }
                // Once the model list is empty the wrapper element is removed too, together with
                // the text before it.
                if (Unattacheds.Count == 0)
                {
                    RemoveCollectionXmlElement("Unattacheds");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                // Clear removes the whole wrapper element in one step instead of removing each
                // child.
                Unattacheds_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                // Move re-positions one existing element; it does not re-render the item.
                Unattacheds_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                // Replace re-emits the element at NewStartingIndex from the item's current XML
                // mapping.
                Unattacheds_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Writes the XML for Unattacheds[index] into listElement. The item's XML is either its
        /// existing bound node renamed to the list's item name or a fresh render parsed from Biml;
        /// it is then inserted at the right place with padding that follows the wrapper's
        /// indentation, and the item's XmlMapping is pointed at the new node.
        /// </summary>
        private void Unattacheds_EmitCollectionAddXml(int index, XElement listElement)
        {
            // Get the target location and the Xml for the item
            var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            // The item must already be in the model list at index: the model change happens first
            // and the XML follows it.
            var item = Unattacheds[index];
            var xName = XName.Get("Unattached", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // The item is re-parented before its XML is produced, so any output that depends on
            // its parent uses this node.
            item.ParentItem = this;
            // Emit the item's Xml
            XObject itemXml = null;
            // A bound item (one with an XPath) reuses its existing XML node, renamed to the list's
            // item element name, instead of being rendered again.
            if (item.XmlMapping.XPath != null)
            {
                itemXml = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
            }
            else
            {
                // An unbound item is rendered to text without a namespace declaration and then
                // parsed back into an element.
                var bimlBuilder = new CulturedStringBuilder();
                item.GetBimlFragment(bimlBuilder, 0, false);
                
                // The Biml fragment is written without a namespace declaration, so it parses into
                // the empty namespace. It is then moved into the package namespace, so that it
                // matches its siblings.
                var bimlXml = XElement.Parse(bimlBuilder.ToString());
                
                // Only a blank namespace is replaced; a fragment that already names a namespace
                // keeps it.
                if (string.IsNullOrWhiteSpace(bimlXml.Name.NamespaceName))
                {
                    bimlXml.Name = XName.Get(bimlXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                
                itemXml = bimlXml;
            }

            // If the collection was empty we need to add the list parent type
            if (targetElement == null && listElement != null)
            {
                // No element exists at index, so the item is appended to the wrapper rather than
                // placed next to a sibling.
                var parentElement = listElement;
                var usesTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
                // If the wrapper already has nodes, a single tab is used; otherwise the padding is
                // computed by GetLeftPadding one level deeper than the wrapper, with tab or space
                // style taken from the wrapper.
                var parentPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, usesTabSpacing);
                // Padding at the wrapper's own level goes after the item so the wrapper's closing
                // tag lines up with its opening tag.
                var parentEndPadding = XmlEmitter.GetLeftPadding(parentElement, 0, true, usesTabSpacing);

                // First check for all the padding being accounted for
                if (parentPadding != null && parentEndPadding != null)
                {
                    // Check if the object has a list of values (that way there is padding to account for)
                    var itemAsElement = itemXml as XElement;
                    // An item with child elements gets padding in front of each descendant and
                    // after its last node, so its nested lines are indented as well.
                    if (itemAsElement != null && itemAsElement.HasElements)
                    {
                        var nestedChildPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, false, usesTabSpacing);
                        foreach (var descendent in itemAsElement.Descendants())
                        {
                            // The same padding node can be reused for every descendant because
                            // LINQ to XML clones a node that already has a parent when it is added
                            // again.
                            descendent.AddBeforeSelf(nestedChildPadding);
                        }
                        itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                        // Padding, item and closing padding are appended in one call, so the item
                        // ends up on its own indented line.
                        parentElement.Add(parentPadding, itemAsElement, parentEndPadding);
                    }
                    else
                    {
                        // A flat item needs no inner padding and is placed between the two padding
                        // nodes.
                        parentElement.Add(parentPadding, itemXml, parentEndPadding);
                    }
                }
                else
                {
                    // When either padding value is unavailable the item is appended with no
                    // whitespace around it.
                    parentElement.Add(itemXml);
                }
            }
            else if (targetElement != null)
            {
                // At index 0 the item is placed directly before the element found for that
                // position, with no padding added.
                if (index == 0)
                {
                    targetElement.AddBeforeSelf(itemXml);
                }
                else
                {
                    // Otherwise the item goes after the element found for this index, preceded by
                    // padding taken from that element's indentation.
                    var childPadding = XmlEmitter.GetLeftPadding(targetElement, 0, true);
                    if (childPadding != null)
                    {
                        var itemAsElement = itemXml as XElement;
                        if (itemAsElement != null && itemAsElement.HasElements)
                        {
                            // Inner padding for nested lines is taken from the same element.
                            var nestedChildPadding = XmlEmitter.GetLeftPadding(targetElement, 0, false);
                            foreach (var descendent in itemAsElement.Descendants())
                            {
                                descendent.AddBeforeSelf(nestedChildPadding);
                            }
                            itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                            targetElement.AddAfterSelf(childPadding, itemAsElement);
                        }
                        else
                        {
                            targetElement.AddAfterSelf(childPadding, itemXml);
                        }
                    }
                    else
                    {
                        // Without usable padding, a plain newline separates the new item from its
                        // neighbour.
                        targetElement.AddAfterSelf(new XText(Environment.NewLine), itemXml);
                    }
                }
            }
            
            // Set the XmlMapping information
            item.XmlMapping = new XmlMapping(itemXml, "Unattacheds", BimlFile);
        }

        /// <summary>
        /// Ensures the Unattacheds wrapper exists, given the list's current count and the number of
        /// items being added, and then writes each new item into that one wrapper.
        /// </summary>
        private void Unattacheds_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // Make sure the parent element has been added (we don't know the sequence of add property names will exist should we need to add elements with xpaths)
            var targetElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Unattacheds", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Unattacheds.Count, count);

            for (var i = 0; i < count; i++)
            {
                // Items are written in ascending order, so each lands after the one written before
                // it.
                this.Unattacheds_EmitCollectionAddXml(startingIndex + i, targetElement);
            }
        }

        /// <summary>
        /// Removes the XML element for one removed Unattached item at OldStartingIndex + index,
        /// taking the whitespace-only text node directly before it as well.
        /// </summary>
        private void Unattacheds_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            // With no XML binding or no owning file there is no XML to change, so every emitter
            // here returns quietly in that case.
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    // The wrapper is looked up in the package namespace; if it is missing there is
                    // nothing to remove.
                    var xUnattacheds = xModel.Element(XName.Get("Unattacheds", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xUnattacheds != null)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xUnattacheds, action.OldStartingIndex + index, true);
                        if (targetElement != null)
                        {
                            var padding = targetElement.PreviousNode as XText;
                            // Only whitespace-only text is removed, so real text content before
                            // the element stays.
                            while (padding != null && padding.ToString().Trim().Length == 0)
                            {
                                padding.Remove();
                                padding = padding.PreviousNode as XText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the Unattacheds wrapper element and all of its items from the model's XML.
        /// </summary>
        private void Unattacheds_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xUnattacheds = xModel.Element(XName.Get("Unattacheds", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xUnattacheds != null)
                    {
                        xUnattacheds.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one element inside the Unattacheds wrapper. The element at oldIndex is detached,
        /// then reinserted after the element at newIndex - 1 when newIndex is the last position, or
        /// before the element now at newIndex. Example with 3 items: moving 0 to 2 reinserts after
        /// position 1; moving 2 to 0 reinserts before position 0.
        /// </summary>
        private void Unattacheds_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xUnattacheds = xModel.Element(XName.Get("Unattacheds", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xUnattacheds != null && Unattacheds.Count > 1 & oldIndex != newIndex)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xUnattacheds, oldIndex, true);
                        targetElement.Remove();
                        // The model list already reflects the move, so Count - 1 is the last
                        // position in both the list and the XML.
                        if (newIndex == Unattacheds.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(xUnattacheds, newIndex - 1, true).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(xUnattacheds, newIndex, true).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the XML for Unattacheds[index] with the item's own bound node, renamed to the
        /// list's item name, and points the item's mapping at it. The item must already have an XML
        /// mapping, because this path has no Biml-rendering fallback.
        /// </summary>
        private void Unattacheds_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xUnattacheds = xModel.Element(XName.Get("Unattacheds", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xUnattacheds != null)
                    {
                        var oldElement = XmlEmitter.GetTargetCollectionXElement(xUnattacheds, index, true);
                        var item = Unattacheds[index];
                        var xName = XName.Get("Unattached", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        item.ParentItem = this;
                        var newElement = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
                        item.XmlMapping = new XmlMapping(newElement, "Unattacheds", BimlFile);
                        // ReplaceWith puts the new element exactly where the old one was, so
                        // neighbouring whitespace is unchanged.
                        oldElement.ReplaceWith(newElement);
                    }
                }
            }
        }
        private void Annotations_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Insert)
            {
                // Insert: the Annotations wrapper is located or created and each new annotation is
                // written in order from NewStartingIndex.
                Annotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                // Removal goes backwards through the removed items so earlier positions stay valid
                // while later elements are deleted.
                for (var index = action.OldItems.Count - 1; index >= 0; index--)
                {
                    Annotations_EmitCollectionRemoveXml(index, action);
                }
                // An emptied Annotations list also loses its wrapper element and the text before
                // it.
                if (Annotations.Count == 0)
                {
                    RemoveCollectionXmlElement("Annotations");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                // Clear drops the whole Annotations wrapper element.
                Annotations_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                // Move changes only the element's position; its content is left as is.
                Annotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                // Replace re-emits the element at NewStartingIndex from the annotation's mapping.
                Annotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Writes the XML for Annotations[index] into the wrapper, following the same placement and
        /// padding rules as the Unattacheds version, and then binds the annotation's XmlMapping to
        /// the node that was inserted.
        /// </summary>
        private void Annotations_EmitCollectionAddXml(int index, XElement listElement)
        {
            // Get the target location and the Xml for the item
            var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            // The annotation is already at index in the model list when this runs.
            var item = Annotations[index];
            var xName = XName.Get("Annotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            item.ParentItem = this;
            // Emit the item's Xml
            XObject itemXml = null;
            // A bound item is renamed into place. An unbound item is rendered from Biml and moved
            // into the package namespace.
            if (item.XmlMapping.XPath != null)
            {
                itemXml = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
            }
            else
            {
                var bimlBuilder = new CulturedStringBuilder();
                item.GetBimlFragment(bimlBuilder, 0, false);
                
                var bimlXml = XElement.Parse(bimlBuilder.ToString());
                
                // A rendered fragment without a namespace is moved into the package namespace so
                // it matches the wrapper's other children.
                if (string.IsNullOrWhiteSpace(bimlXml.Name.NamespaceName))
                {
                    bimlXml.Name = XName.Get(bimlXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                
                itemXml = bimlXml;
            }

            // If the collection was empty we need to add the list parent type
            if (targetElement == null && listElement != null)
            {
                var parentElement = listElement;
                var usesTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
                // A single tab is used when the wrapper already has nodes; an empty wrapper gets
                // padding computed one level deeper.
                var parentPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, usesTabSpacing);
                var parentEndPadding = XmlEmitter.GetLeftPadding(parentElement, 0, true, usesTabSpacing);

                // First check for all the padding being accounted for
                if (parentPadding != null && parentEndPadding != null)
                {
                    // Check if the object has a list of values (that way there is padding to account for)
                    var itemAsElement = itemXml as XElement;
                    if (itemAsElement != null && itemAsElement.HasElements)
                    {
                        // Nested content of an annotation is indented with padding computed like
                        // the item's own padding.
                        var nestedChildPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, false, usesTabSpacing);
                        foreach (var descendent in itemAsElement.Descendants())
                        {
                            descendent.AddBeforeSelf(nestedChildPadding);
                        }
                        itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                        parentElement.Add(parentPadding, itemAsElement, parentEndPadding);
                    }
                    else
                    {
                        parentElement.Add(parentPadding, itemXml, parentEndPadding);
                    }
                }
                else
                {
                    parentElement.Add(itemXml);
                }
            }
            else if (targetElement != null)
            {
                // At index 0 the annotation is inserted before the existing element with no
                // padding.
                if (index == 0)
                {
                    targetElement.AddBeforeSelf(itemXml);
                }
                else
                {
                    // Later positions go after the element found for this index, with matching
                    // left padding.
                    var childPadding = XmlEmitter.GetLeftPadding(targetElement, 0, true);
                    if (childPadding != null)
                    {
                        var itemAsElement = itemXml as XElement;
                        if (itemAsElement != null && itemAsElement.HasElements)
                        {
                            var nestedChildPadding = XmlEmitter.GetLeftPadding(targetElement, 0, false);
                            foreach (var descendent in itemAsElement.Descendants())
                            {
                                descendent.AddBeforeSelf(nestedChildPadding);
                            }
                            itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                            targetElement.AddAfterSelf(childPadding, itemAsElement);
                        }
                        else
                        {
                            targetElement.AddAfterSelf(childPadding, itemXml);
                        }
                    }
                    else
                    {
                        // A newline is the fallback separator when no padding can be computed.
                        targetElement.AddAfterSelf(new XText(Environment.NewLine), itemXml);
                    }
                }
            }
            
            // Set the XmlMapping information
            item.XmlMapping = new XmlMapping(itemXml, "Annotations", BimlFile);
        }

        /// <summary>
        /// Finds or creates the Annotations wrapper once, using the current count and the number
        /// added, and writes each new annotation into it in order.
        /// </summary>
        private void Annotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // Make sure the parent element has been added (we don't know the sequence of add property names will exist should we need to add elements with xpaths)
            var targetElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Annotations.Count, count);

            for (var i = 0; i < count; i++)
            {
                this.Annotations_EmitCollectionAddXml(startingIndex + i, targetElement);
            }
        }

        /// <summary>
        /// Removes one annotation's element from the Annotations wrapper, along with the
        /// whitespace-only text node just before it.
        /// </summary>
        private void Annotations_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAnnotations = xModel.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAnnotations != null)
                    {
                        // The XML position is the action's OldStartingIndex plus this item's
                        // offset within the removed batch.
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xAnnotations, action.OldStartingIndex + index, true);
                        if (targetElement != null)
                        {
                            var padding = targetElement.PreviousNode as XText;
                            while (padding != null && padding.ToString().Trim().Length == 0)
                            {
                                padding.Remove();
                                padding = padding.PreviousNode as XText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the whole Annotations wrapper when the list is cleared; nothing happens without
        /// an XML binding.
        /// </summary>
        private void Annotations_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAnnotations = xModel.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAnnotations != null)
                    {
                        xAnnotations.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Re-positions one annotation element: it is detached from oldIndex and reinserted either
        /// after the element before the last slot or before the element now at newIndex.
        /// </summary>
        private void Annotations_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAnnotations = xModel.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAnnotations != null && Annotations.Count > 1 & oldIndex != newIndex)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xAnnotations, oldIndex, true);
                        targetElement.Remove();
                        // When newIndex is the last position there is no element at newIndex to
                        // insert before, so the element before it is used as the anchor.
                        if (newIndex == Annotations.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(xAnnotations, newIndex - 1, true).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(xAnnotations, newIndex, true).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the element at index with the annotation's own bound XML node, renamed to the
        /// list's item name, and updates the annotation's mapping to match.
        /// </summary>
        private void Annotations_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAnnotations = xModel.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAnnotations != null)
                    {
                        var oldElement = XmlEmitter.GetTargetCollectionXElement(xAnnotations, index, true);
                        var item = Annotations[index];
                        var xName = XName.Get("Annotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        item.ParentItem = this;
                        var newElement = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
                        item.XmlMapping = new XmlMapping(newElement, "Annotations", BimlFile);
                        oldElement.ReplaceWith(newElement);
                    }
                }
            }
        }
        private void AttachedAnnotations_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Insert)
            {
                // Insert: all new attached annotations go into one wrapper, starting at
                // NewStartingIndex.
                AttachedAnnotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                // Removal runs from the highest offset to the lowest so the remaining target
                // positions do not shift.
                for (var index = action.OldItems.Count - 1; index >= 0; index--)
                {
                    AttachedAnnotations_EmitCollectionRemoveXml(index, action);
                }
                // When the list is now empty the wrapper element is removed as well.
                if (AttachedAnnotations.Count == 0)
                {
                    RemoveCollectionXmlElement("AttachedAnnotations");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                // Clear drops the AttachedAnnotations wrapper and its contents.
                AttachedAnnotations_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                // Move re-positions one existing element in the wrapper.
                AttachedAnnotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                // Replace rebuilds the element at NewStartingIndex.
                AttachedAnnotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Writes the XML for AttachedAnnotations[index]: a bound item's existing node is renamed
        /// into place, an unbound item is rendered and parsed, and the result is inserted with the
        /// same padding rules as the other lists before the item's mapping is updated.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionAddXml(int index, XElement listElement)
        {
            // Get the target location and the Xml for the item
            var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            var item = AttachedAnnotations[index];
            var xName = XName.Get("AttachedAnnotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            item.ParentItem = this;
            // Emit the item's Xml
            XObject itemXml = null;
            // A bound item keeps its original XML node, renamed to the list's item element name.
            if (item.XmlMapping.XPath != null)
            {
                itemXml = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
            }
            else
            {
                var bimlBuilder = new CulturedStringBuilder();
                item.GetBimlFragment(bimlBuilder, 0, false);
                
                var bimlXml = XElement.Parse(bimlBuilder.ToString());
                
                // A fragment with no namespace is moved into the package namespace so it matches
                // its siblings.
                if (string.IsNullOrWhiteSpace(bimlXml.Name.NamespaceName))
                {
                    bimlXml.Name = XName.Get(bimlXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                
                itemXml = bimlXml;
            }

            // If the collection was empty we need to add the list parent type
            if (targetElement == null && listElement != null)
            {
                var parentElement = listElement;
                var usesTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
                // A wrapper that already has nodes gets a single tab; an empty wrapper gets
                // padding derived from its depth.
                var parentPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, usesTabSpacing);
                var parentEndPadding = XmlEmitter.GetLeftPadding(parentElement, 0, true, usesTabSpacing);

                // First check for all the padding being accounted for
                if (parentPadding != null && parentEndPadding != null)
                {
                    // Check if the object has a list of values (that way there is padding to account for)
                    var itemAsElement = itemXml as XElement;
                    if (itemAsElement != null && itemAsElement.HasElements)
                    {
                        var nestedChildPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, false, usesTabSpacing);
                        foreach (var descendent in itemAsElement.Descendants())
                        {
                            descendent.AddBeforeSelf(nestedChildPadding);
                        }
                        itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                        parentElement.Add(parentPadding, itemAsElement, parentEndPadding);
                    }
                    else
                    {
                        parentElement.Add(parentPadding, itemXml, parentEndPadding);
                    }
                }
                else
                {
                    parentElement.Add(itemXml);
                }
            }
            else if (targetElement != null)
            {
                // Index 0 is inserted before the element found for that position, without padding.
                if (index == 0)
                {
                    targetElement.AddBeforeSelf(itemXml);
                }
                else
                {
                    // Other positions are placed after the element found for this index, with
                    // padding taken from that element.
                    var childPadding = XmlEmitter.GetLeftPadding(targetElement, 0, true);
                    if (childPadding != null)
                    {
                        var itemAsElement = itemXml as XElement;
                        if (itemAsElement != null && itemAsElement.HasElements)
                        {
                            var nestedChildPadding = XmlEmitter.GetLeftPadding(targetElement, 0, false);
                            foreach (var descendent in itemAsElement.Descendants())
                            {
                                descendent.AddBeforeSelf(nestedChildPadding);
                            }
                            itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                            targetElement.AddAfterSelf(childPadding, itemAsElement);
                        }
                        else
                        {
                            targetElement.AddAfterSelf(childPadding, itemXml);
                        }
                    }
                    else
                    {
                        targetElement.AddAfterSelf(new XText(Environment.NewLine), itemXml);
                    }
                }
            }
            
            // Set the XmlMapping information
            item.XmlMapping = new XmlMapping(itemXml, "AttachedAnnotations", BimlFile);
        }

        /// <summary>
        /// Locates or creates the AttachedAnnotations wrapper, sized by the current count and the
        /// number added, and then writes the new items one after another.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // Make sure the parent element has been added (we don't know the sequence of add property names will exist should we need to add elements with xpaths)
            var targetElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", AttachedAnnotations.Count, count);

            for (var i = 0; i < count; i++)
            {
                this.AttachedAnnotations_EmitCollectionAddXml(startingIndex + i, targetElement);
            }
        }

        /// <summary>
        /// Removes the element for one removed attached annotation at OldStartingIndex + index,
        /// together with the whitespace-only text directly before it.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAttachedAnnotations = xModel.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAttachedAnnotations != null)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xAttachedAnnotations, action.OldStartingIndex + index, true);
                        if (targetElement != null)
                        {
                            var padding = targetElement.PreviousNode as XText;
                            while (padding != null && padding.ToString().Trim().Length == 0)
                            {
                                padding.Remove();
                                padding = padding.PreviousNode as XText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the AttachedAnnotations wrapper when the list is cleared, if this node is bound to
        /// XML.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAttachedAnnotations = xModel.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAttachedAnnotations != null)
                    {
                        xAttachedAnnotations.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one attached-annotation element from oldIndex to newIndex, anchoring after the
        /// previous element when newIndex is the last slot and before the element at newIndex
        /// otherwise.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAttachedAnnotations = xModel.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAttachedAnnotations != null && AttachedAnnotations.Count > 1 & oldIndex != newIndex)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xAttachedAnnotations, oldIndex, true);
                        targetElement.Remove();
                        if (newIndex == AttachedAnnotations.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(xAttachedAnnotations, newIndex - 1, true).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(xAttachedAnnotations, newIndex, true).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps in the attached annotation's bound XML, renamed to the list's item name, at index
        /// and rebinds the item's mapping to it.
        /// </summary>
        private void AttachedAnnotations_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xAttachedAnnotations = xModel.Element(XName.Get("AttachedAnnotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xAttachedAnnotations != null)
                    {
                        var oldElement = XmlEmitter.GetTargetCollectionXElement(xAttachedAnnotations, index, true);
                        var item = AttachedAnnotations[index];
                        var xName = XName.Get("AttachedAnnotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        item.ParentItem = this;
                        var newElement = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
                        item.XmlMapping = new XmlMapping(newElement, "AttachedAnnotations", BimlFile);
                        oldElement.ReplaceWith(newElement);
                    }
                }
            }
        }
        private void Elements_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Insert)
            {
                // Insert: new elements are written into one wrapper, starting at NewStartingIndex.
                Elements_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if (action.ActionType == ActionType.Remove)
            {
                // Removal works backwards through the batch so each computed XML position still
                // refers to the intended element.
                for (var index = action.OldItems.Count - 1; index >= 0; index--)
                {
                    Elements_EmitCollectionRemoveXml(index, action);
                }
                if (Elements.Count == 0)
                {
                    // After the last element is removed from the model, the Elements wrapper is
                    // removed as well.
                    RemoveCollectionXmlElement("Elements");
                }
            }
            if (action.ActionType == ActionType.Clear)
            {
                // Clear removes the Elements wrapper in one step.
                Elements_EmitCollectionClearXml();
            }
            if (action.ActionType == ActionType.Move)
            {
                // Move changes only the element's position inside the wrapper.
                Elements_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if (action.ActionType == ActionType.Replace)
            {
                // Replace re-emits the element at NewStartingIndex from its current mapping.
                Elements_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Writes the XML for Elements[index]: a bound node is renamed into place, otherwise the
        /// element is rendered from Biml and parsed; it is then inserted next to its neighbour or
        /// appended to an empty wrapper with matching padding, and its mapping is rebound.
        /// </summary>
        private void Elements_EmitCollectionAddXml(int index, XElement listElement)
        {
            // Get the target location and the Xml for the item
            var targetElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            var item = Elements[index];
            var xName = XName.Get("Element", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            item.ParentItem = this;
            // Emit the item's Xml
            XObject itemXml = null;
            // A bound element reuses its existing node instead of being rendered again.
            if (item.XmlMapping.XPath != null)
            {
                itemXml = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
            }
            else
            {
                var bimlBuilder = new CulturedStringBuilder();
                item.GetBimlFragment(bimlBuilder, 0, false);
                
                var bimlXml = XElement.Parse(bimlBuilder.ToString());
                
                // Only a namespace-less fragment is moved into the package namespace.
                if (string.IsNullOrWhiteSpace(bimlXml.Name.NamespaceName))
                {
                    bimlXml.Name = XName.Get(bimlXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                
                itemXml = bimlXml;
            }

            // If the collection was empty we need to add the list parent type
            if (targetElement == null && listElement != null)
            {
                var parentElement = listElement;
                var usesTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
                // Padding for an empty wrapper is computed one level in; a wrapper that already
                // has nodes uses a single tab.
                var parentPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, usesTabSpacing);
                var parentEndPadding = XmlEmitter.GetLeftPadding(parentElement, 0, true, usesTabSpacing);

                // First check for all the padding being accounted for
                if (parentPadding != null && parentEndPadding != null)
                {
                    // Check if the object has a list of values (that way there is padding to account for)
                    var itemAsElement = itemXml as XElement;
                    if (itemAsElement != null && itemAsElement.HasElements)
                    {
                        var nestedChildPadding = parentElement.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, false, usesTabSpacing);
                        foreach (var descendent in itemAsElement.Descendants())
                        {
                            descendent.AddBeforeSelf(nestedChildPadding);
                        }
                        itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                        parentElement.Add(parentPadding, itemAsElement, parentEndPadding);
                    }
                    else
                    {
                        parentElement.Add(parentPadding, itemXml, parentEndPadding);
                    }
                }
                else
                {
                    parentElement.Add(itemXml);
                }
            }
            else if (targetElement != null)
            {
                // Index 0 goes before the element found for that position, with no padding.
                if (index == 0)
                {
                    targetElement.AddBeforeSelf(itemXml);
                }
                else
                {
                    // Later positions go after the element found for this index, using its left
                    // padding.
                    var childPadding = XmlEmitter.GetLeftPadding(targetElement, 0, true);
                    if (childPadding != null)
                    {
                        var itemAsElement = itemXml as XElement;
                        if (itemAsElement != null && itemAsElement.HasElements)
                        {
                            var nestedChildPadding = XmlEmitter.GetLeftPadding(targetElement, 0, false);
                            foreach (var descendent in itemAsElement.Descendants())
                            {
                                descendent.AddBeforeSelf(nestedChildPadding);
                            }
                            itemAsElement.LastNode.AddAfterSelf(nestedChildPadding);

                            targetElement.AddAfterSelf(childPadding, itemAsElement);
                        }
                        else
                        {
                            targetElement.AddAfterSelf(childPadding, itemXml);
                        }
                    }
                    else
                    {
                        targetElement.AddAfterSelf(new XText(Environment.NewLine), itemXml);
                    }
                }
            }
            
            // Set the XmlMapping information
            item.XmlMapping = new XmlMapping(itemXml, "Elements", BimlFile);
        }

        /// <summary>
        /// Locates or creates the Elements wrapper once for the whole insert and writes each new
        /// element into it in ascending order.
        /// </summary>
        private void Elements_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // Make sure the parent element has been added (we don't know the sequence of add property names will exist should we need to add elements with xpaths)
            var targetElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", Elements.Count, count);

            for (var i = 0; i < count; i++)
            {
                this.Elements_EmitCollectionAddXml(startingIndex + i, targetElement);
            }
        }

        /// <summary>
        /// Removes one element's XML at OldStartingIndex + index, with the whitespace-only text
        /// node just before it.
        /// </summary>
        private void Elements_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xElements = xModel.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xElements != null)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xElements, action.OldStartingIndex + index, true);
                        if (targetElement != null)
                        {
                            var padding = targetElement.PreviousNode as XText;
                            while (padding != null && padding.ToString().Trim().Length == 0)
                            {
                                padding.Remove();
                                padding = padding.PreviousNode as XText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the whole Elements wrapper when the list is cleared.
        /// </summary>
        private void Elements_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xElements = xModel.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xElements != null)
                    {
                        xElements.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one element's XML from oldIndex to newIndex, using the element before the last
        /// slot as the anchor when moving to the end.
        /// </summary>
        private void Elements_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xElements = xModel.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xElements != null && Elements.Count > 1 & oldIndex != newIndex)
                    {
                        var targetElement = XmlEmitter.GetTargetCollectionXElement(xElements, oldIndex, true);
                        targetElement.Remove();
                        if (newIndex == Elements.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(xElements, newIndex - 1, true).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(xElements, newIndex, true).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the XML at index with the element's own bound node, renamed to the list's item
        /// name, and rebinds the element's mapping.
        /// </summary>
        private void Elements_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xElements = xModel.Element(XName.Get("Elements", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xElements != null)
                    {
                        var oldElement = XmlEmitter.GetTargetCollectionXElement(xElements, index, true);
                        var item = Elements[index];
                        var xName = XName.Get("Element", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        item.ParentItem = this;
                        var newElement = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), xName);
                        item.XmlMapping = new XmlMapping(newElement, "Elements", BimlFile);
                        oldElement.ReplaceWith(newElement);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the wrapper element named propertyName from this node's XML, together with all
        /// text nodes directly before it. If the model element is then left with no child elements
        /// and blank text, its remaining nodes are cleared as well.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                var xModel = XmlMapping.GetXObject() as XElement;
                if (xModel != null)
                {
                    var xPropName = xModel.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (xPropName != null)
                    {
                        // Remove padding
                        var padding = xPropName.PreviousNode as XText;
                        // Every consecutive text node before the wrapper is removed, whatever its
                        // content, until a non-text node or the start of the parent is reached.
                        while (padding != null)
                        {
                            // The previous node is read before Remove, because a detached node no
                            // longer has siblings.
                            var paddingToRemove = padding;
                            padding = padding.PreviousNode as XText;
                            paddingToRemove.Remove();
                        }
                        xPropName.Remove();
                    }

                    // Example: a model element left holding only a newline and indentation loses
                    // those text nodes and becomes empty.
                    if (!xModel.HasElements && xModel.Value.IsNullOrWhiteSpace())
                    {
                        xModel.RemoveNodes();
                    }
                }
            }
        }

        private void InitializeAstNode()
        {
            // Each list records this node as its parent and its own property name, which the rest
            // of the class uses to tell the lists apart.
            _unattacheds = new VulcanCollection<Unattached>{ ParentItem = this, PropertyName = "Unattacheds" };
            _annotations = new VulcanCollection<AnnotationType>{ ParentItem = this, PropertyName = "Annotations" };
            _attachedAnnotations = new VulcanCollection<AnnotationReferenceType>{ ParentItem = this, PropertyName = "AttachedAnnotations" };
            _elements = new VulcanCollection<ElementType>{ ParentItem = this, PropertyName = "Elements" };
        }

        /// <summary>
        /// Gets or sets whether or not this item is part of a live Biml script that has compile-time errors. Note: this is not serialized as attribute to XML.
        /// </summary>
        public override bool IsInBrokenLiveBimlScript
        {
            get { return _isInBrokenLiveBimlScript; }
            // Setting the same value does nothing. A real change is raised with its old and new
            // values and is then forwarded to the external target as a change of TemplateIcon16,
            // not of this property.
            set
            {
                if (_isInBrokenLiveBimlScript != value)
                {
                    var oldValue = _isInBrokenLiveBimlScript;
                    _isInBrokenLiveBimlScript = value;
                    VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);
                    
                    if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
                
                }
            }
        }

        /// <summary>
        /// This function retrieves all AST nodes that are defined and in the scope of the node this function is called on.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // A new collection is built on every call: base nodes first, then every item of the
            // four lists in the fixed order.
            var result = new VulcanCollection<IFrameworkItem>();
            result.AddRange(base.DefinedAstNodes());
            // The null checks only matter if this runs before InitializeAstNode has created the
            // lists.
            if (_unattacheds != null)
            {
                foreach (var item in _unattacheds)
                {
                    result.Add(item);
                }
            }
            if (_annotations != null)
            {
                foreach (var item in _annotations)
                {
                    result.Add(item);
                }
            }
            if (_attachedAnnotations != null)
            {
                foreach (var item in _attachedAnnotations)
                {
                    result.Add(item);
                }
            }
            if (_elements != null)
            {
                foreach (var item in _elements)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// The complex Biml type name specific to the Ixvatro Biml Language.
        /// </summary>
        /// <returns>Schema local name (complexType)</returns>
        public override string GetSchemaLocalName()
        {
            // Returns "Model" when the parent is a DataSchemaModel and the mapping's property name
            // is "Model", or whenever the mapping has no property name. Any other property name
            // uses the base class's name.
            if (((ParentItem is DataSchemaModel) && XmlMapping.PropertyName == "Model") || XmlMapping.PropertyName == null)
            {
                return "Model";
            }
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // This node is its own only binding scope boundary; no outer scope is added.
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }

        #region Duplication

        /// <summary>
        /// Creates a duplicate framework item with a new, undefined scope. Item references may also be updated.
        /// </summary>
        /// <returns>Framework item with updated symbol references.</returns>
        public override IFrameworkItem Duplicate()
        {
            // Duplicates under the same parent with a fresh mapping; all overloads end in the
            // four-argument version.
            return Duplicate(this.ParentItem);
        }

        /// <summary>
        /// Creates a duplicate framework item with a new, undefined scope. Item references may also be updated.
        /// </summary>
        /// <returns>Framework item with updated symbol references.</returns>
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Keeps the current parent but fills the caller's mapping, so the caller can later see
            // which duplicate belongs to which source.
            return Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Creates a duplicate framework item with a new, undefined scope. Item references may also be updated.
        /// </summary>
        /// <returns>Framework item with updated symbol references.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // Starts with an empty source-to-duplicate mapping for the given parent.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// Creates a duplicate framework item with a new, undefined scope. Item references may also be updated.
        /// </summary>
        /// <returns>Framework item with updated symbol references.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table first fills duplicateMapping with a duplicate for this node;
            // DuplicateInto then needs an entry for every child in the four lists as well.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            // Copies state and children into the mapped duplicate; the duplicate itself is what
            // the caller receives.
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Base duplication runs first, so with a wrong target the base copy has already
            // happened before the ArgumentException below.
            base.DuplicateInto(targetItem, duplicateMapping);

            // The target must be a ModelType or a subclass; a null target or one of another type
            // throws.
            if (targetItem == null || !typeof(ModelType).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            var typedTargetItem = (ModelType)targetItem;

            foreach (var collectionItem in Unattacheds)
            {
                // Each child's duplicate comes from the mapping, so a child missing from it throws
                // KeyNotFoundException.
                var duplicateItem = duplicateMapping[collectionItem];
                typedTargetItem.Unattacheds.Add((Unattached)duplicateItem);
                // The duplicate is added to the target's list before its own contents are copied
                // recursively.
                collectionItem.DuplicateInto(duplicateItem, duplicateMapping);            }
            foreach (var collectionItem in Annotations)
            {
                var duplicateItem = duplicateMapping[collectionItem];
                typedTargetItem.Annotations.Add((AnnotationType)duplicateItem);
                // Duplicated annotations are added before being filled, matching the order used
                // for the other lists.
                collectionItem.DuplicateInto(duplicateItem, duplicateMapping);            }
            foreach (var collectionItem in AttachedAnnotations)
            {
                var duplicateItem = duplicateMapping[collectionItem];
                typedTargetItem.AttachedAnnotations.Add((AnnotationReferenceType)duplicateItem);
                collectionItem.DuplicateInto(duplicateItem, duplicateMapping);            }
            foreach (var collectionItem in Elements)
            {
                var duplicateItem = duplicateMapping[collectionItem];
                typedTargetItem.Elements.Add((ElementType)duplicateItem);
                // Elements are duplicated last, keeping the fixed list order.
                collectionItem.DuplicateInto(duplicateItem, duplicateMapping);            }
        }

        #region DuplicateHusk

        /// <summary>
        /// Duplicates this framework item. Will not duplicate child items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // An empty ModelType under parentItem with no children; only the XML property name is
            // copied, so GetSchemaLocalName resolves the same way it does for the source.
            return new ModelType(parentItem)
            {
                XmlMapping = { PropertyName = this.XmlMapping.PropertyName }
            };
        }
        #endregion

        #endregion

        /// <summary>
        /// Gets a Json representation of the object.
        /// </summary>
        /// <param name="builder">The string builder used to construct the Json.</param>
        /// <param name="includeLeadingComma">Include leading comma.</param>
        /// <param name="includeGuid">Include GUID (if available) in the Json.</param>
        /// <param name="includeScopedName">Include scoped name in the Json.</param>
        /// <param name="camelCaseNames">Apply camel case formatting to property names.</param>
        /// <param name="includeObjectType">Include object type.</param>
        /// <param name="includeDefaultValues">Include properties with default values.</param>
        /// <param name="includeNullValues">Include properties where the value is null.</param>
        /// <param name="includeEmptyCollections">Include empty collections.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Writes the four lists after the base properties. A list is written only if it has
            // items or includeEmptyCollections is set, as "Name": [ followed by its items as { ...
            // } objects separated by commas and a closing ]. Example with camelCaseNames and two
            // elements: "elements": [ then { a },{ b }].
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if (includeEmptyCollections || Unattacheds.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "unattacheds" : "Unattacheds");
                builder.AppendLine();
                // Once any list is written, every later property needs a leading comma.
                includeLeadingComma = true;
                var firstItem = true;
                foreach (var collectionItem in Unattacheds)
                {
                    builder.AppendFormat("{0}{{ ", firstItem ? string.Empty : ",");
                    // Each item starts its own object, so its first property gets no leading
                    // comma.
                    var collectionLeadingComma = false;
                    collectionItem.GetJson(builder, ref collectionLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstItem = false;
                }
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || Annotations.Count > 0)
            {
                // Annotations use the same array layout; the comma prefix depends on whether
                // anything was written before.
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "annotations" : "Annotations");
                builder.AppendLine();
                includeLeadingComma = true;
                var firstItem = true;
                foreach (var collectionItem in Annotations)
                {
                    builder.AppendFormat("{0}{{ ", firstItem ? string.Empty : ",");
                    var collectionLeadingComma = false;
                    collectionItem.GetJson(builder, ref collectionLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstItem = false;
                }
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || AttachedAnnotations.Count > 0)
            {
                // AttachedAnnotations are written only when non-empty unless empty lists are
                // requested.
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "attachedAnnotations" : "AttachedAnnotations");
                builder.AppendLine();
                includeLeadingComma = true;
                var firstItem = true;
                foreach (var collectionItem in AttachedAnnotations)
                {
                    builder.AppendFormat("{0}{{ ", firstItem ? string.Empty : ",");
                    var collectionLeadingComma = false;
                    collectionItem.GetJson(builder, ref collectionLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstItem = false;
                }
                builder.AppendLine("]");
            }
            if (includeEmptyCollections || Elements.Count > 0)
            {
                // Elements come last; the array is closed with a line break.
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "elements" : "Elements");
                builder.AppendLine();
                includeLeadingComma = true;
                var firstItem = true;
                foreach (var collectionItem in Elements)
                {
                    builder.AppendFormat("{0}{{ ", firstItem ? string.Empty : ",");
                    var collectionLeadingComma = false;
                    collectionItem.GetJson(builder, ref collectionLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstItem = false;
                }
                builder.AppendLine("]");
            }
        }

        /// <summary>
        /// Gets the reflection object for the specified XML parse path.
        /// </summary>
        /// <param name="input">The XML parse path.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Resolves a slash-separated path to reflection info. A single segment names a list
            // property; "Elements/Element" returns typeof(ElementType); "Elements/Element/Name"
            // passes "Name" to ElementType's own lookup. Segment names are matched exactly and
            // case-sensitively.
            var separatorIndex = input.IndexOf("/", StringComparison.Ordinal);
            if (separatorIndex < 0)
            {
                if (input == "Unattacheds")
                {
                    return typeof(ModelType).GetProperty("Unattacheds");
                }
                if (input == "Annotations")
                {
                    return typeof(ModelType).GetProperty("Annotations");
                }
                if (input == "AttachedAnnotations")
                {
                    return typeof(ModelType).GetProperty("AttachedAnnotations");
                }
                if (input == "Elements")
                {
                    return typeof(ModelType).GetProperty("Elements");
                }
            }
            else
            {
                // The first segment must be a list name; the rest is split again to check the
                // singular item element name.
                var parentPath = input.Substring(0, separatorIndex);
                var remainingPath = input.Substring(separatorIndex + 1);
                
                if (parentPath == "Unattacheds")
                {
                    var innerSeparatorIndex = remainingPath.IndexOf("/", StringComparison.Ordinal);
                    if (innerSeparatorIndex < 0)
                    {
                        if (remainingPath == "Unattached")
                        {
                            return typeof(Unattached);
                        }
                    }
                    else
                    {
                        // parentPath is reassigned to the inner segment here, and that new value
                        // is what the later list-name checks compare against.
                        parentPath = remainingPath.Substring(0, innerSeparatorIndex);
                        remainingPath = remainingPath.Substring(innerSeparatorIndex + 1);
                        
                        if (parentPath == "Unattached")
                        {
                            return Unattached.GetReflectionInfoFromXmlParsePath(remainingPath);
                        }
                    }
                }
                if (parentPath == "Annotations")
                {
                    var innerSeparatorIndex = remainingPath.IndexOf("/", StringComparison.Ordinal);
                    if (innerSeparatorIndex < 0)
                    {
                        if (remainingPath == "Annotation")
                        {
                            return typeof(AnnotationType);
                        }
                    }
                    else
                    {
                        parentPath = remainingPath.Substring(0, innerSeparatorIndex);
                        remainingPath = remainingPath.Substring(innerSeparatorIndex + 1);
                        
                        if (parentPath == "Annotation")
                        {
                            return AnnotationType.GetReflectionInfoFromXmlParsePath(remainingPath);
                        }
                    }
                }
                if (parentPath == "AttachedAnnotations")
                {
                    var innerSeparatorIndex = remainingPath.IndexOf("/", StringComparison.Ordinal);
                    if (innerSeparatorIndex < 0)
                    {
                        if (remainingPath == "AttachedAnnotation")
                        {
                            return typeof(AnnotationReferenceType);
                        }
                    }
                    else
                    {
                        parentPath = remainingPath.Substring(0, innerSeparatorIndex);
                        remainingPath = remainingPath.Substring(innerSeparatorIndex + 1);
                        
                        if (parentPath == "AttachedAnnotation")
                        {
                            return AnnotationReferenceType.GetReflectionInfoFromXmlParsePath(remainingPath);
                        }
                    }
                }
                if (parentPath == "Elements")
                {
                    var innerSeparatorIndex = remainingPath.IndexOf("/", StringComparison.Ordinal);
                    if (innerSeparatorIndex < 0)
                    {
                        if (remainingPath == "Element")
                        {
                            return typeof(ElementType);
                        }
                    }
                    else
                    {
                        parentPath = remainingPath.Substring(0, innerSeparatorIndex);
                        remainingPath = remainingPath.Substring(innerSeparatorIndex + 1);
                        
                        if (parentPath == "Element")
                        {
                            return ElementType.GetReflectionInfoFromXmlParsePath(remainingPath);
                        }
                    }
                }
            }
            
            // Anything not resolved above is passed to AstNode with the whole original input, not
            // just the remaining part.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets the list of IVulcan properties that could potentially contain the object specified.
        /// </summary>
        /// <returns>The list of property descriptions of properties that could potentially contain the object specified.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Returns an empty list: no property is reported as a possible parent of a ModelType.
            var result = new List<PropertyInfo>();
            return result;
        }

        /// <summary>
        /// Returns a value indicating whether the specified object has the same values for its properties.
        /// </summary>
        /// <param name="value">The object to compare with the current object.</param>
        /// <returns>true if the specified object value is equivalent to the current object; otherwise false.</returns>
        public override bool StructureEquals(object value)
        {
            // A null value or one of another type is never structurally equal.
            var typedValue = value as ModelType;
            return typedValue != null && StructureEquals(typedValue);
        }

        private bool StructureEquals(ModelType value)
        {
            // Base properties must match first; then each list must have the same count and match
            // item by item in order.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (Unattacheds.Count != value.Unattacheds.Count)
            {
                return false;
            }
            for (var index = 0; index < Unattacheds.Count; index++)
            {
                // The same instance, or null on both sides, counts as equal without a deeper
                // check.
                if (!ReferenceEquals(Unattacheds[index], value.Unattacheds[index]))
                {
                    // A null item on this side against a non-null one is unequal; otherwise the
                    // item's own StructureEquals decides.
                    if (Unattacheds[index] == null || !((AstNode)Unattacheds[index]).StructureEquals(value.Unattacheds[index]))
                    {
                        return false;
                    }
                }
            }
            if (Annotations.Count != value.Annotations.Count)
            {
                return false;
            }
            for (var index = 0; index < Annotations.Count; index++)
            {
                if (!ReferenceEquals(Annotations[index], value.Annotations[index]))
                {
                    // Annotations are compared by position, so the same items in a different order
                    // are unequal.
                    if (Annotations[index] == null || !((AstNode)Annotations[index]).StructureEquals(value.Annotations[index]))
                    {
                        return false;
                    }
                }
            }
            if (AttachedAnnotations.Count != value.AttachedAnnotations.Count)
            {
                return false;
            }
            for (var index = 0; index < AttachedAnnotations.Count; index++)
            {
                if (!ReferenceEquals(AttachedAnnotations[index], value.AttachedAnnotations[index]))
                {
                    // Attached annotations follow the same position-by-position rule.
                    if (AttachedAnnotations[index] == null || !((AstNode)AttachedAnnotations[index]).StructureEquals(value.AttachedAnnotations[index]))
                    {
                        return false;
                    }
                }
            }
            if (Elements.Count != value.Elements.Count)
            {
                return false;
            }
            for (var index = 0; index < Elements.Count; index++)
            {
                if (!ReferenceEquals(Elements[index], value.Elements[index]))
                {
                    // Elements are compared last; the first difference found returns false.
                    if (Elements[index] == null || !((AstNode)Elements[index]).StructureEquals(value.Elements[index]))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Gets the friendly name for the key type in IDE tooling (the type that will show up in XML editor / BimlScript intellisense.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            // Static, so tooling can read the name without an instance; the instance property
            // below returns the same value.
            get { return "ModelType"; }
        }

        /// <summary>
        /// Gets the friendly name for the key type in IDE tooling (the type that will show up in XML editor / BimlScript intellisense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }

        /// <summary>
        /// Gets the full list of all internal references attached to this object and its child collections.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects base references, then the references reported by each child in the fixed
            // list order; duplicate entries are not filtered out.
            var references = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            references.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
        
            foreach (var collectionItem in Unattacheds)
            {
                references.AddRange(collectionItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var collectionItem in Annotations)
            {
                references.AddRange(collectionItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var collectionItem in AttachedAnnotations)
            {
                references.AddRange(collectionItem.GetAllItemsReferencedByDefinedSuccessors());
            }
            foreach (var collectionItem in Elements)
            {
                references.AddRange(collectionItem.GetAllItemsReferencedByDefinedSuccessors());
            }
        
            return references;
        }

        #region Parsing

        /// <summary>
        /// Parses a child of the current node in Biml.
        /// </summary>
        /// <param name="child">The child XElement to be parsed.</param>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Unattacheds Element
            if (child.Name == XName.Get("Unattacheds", context.LanguageSettings.DefaultXmlNamespace))
            {
                // Each list is read from its wrapper element in the parser's default namespace.
                // Children whose name is not the singular item name are skipped without error, and
                // the wrapper is assumed to appear once, since each call appends.
                foreach (var grandChild in child.Elements())
                {
                    if (grandChild.Name == XName.Get("Unattached", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var childItem = new Unattached(this);
                        childItem.BimlFile = context.BimlFile;
                        // With rebinding disabled, the new item's mapping reuses whatever XML node
                        // its existing mapping holds (null if it has none) instead of binding to
                        // grandChild.
                        childItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? childItem.XmlMapping == null ? null : childItem.XmlMapping.GetXObject() : grandChild, "Unattacheds", context.BimlFile);
                        childItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(grandChild, childItem);
                        // The item is fully parsed in its own sub-context before it is added, so
                        // it is complete by the time the list's change handling runs.
                        childItem.ParseInto(subContext);
                        Unattacheds.Add(childItem);
                    }
                }
            }
            // Annotations Element
            else if (child.Name == XName.Get("Annotations", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (var grandChild in child.Elements())
                {
                    if (grandChild.Name == XName.Get("Annotation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var childItem = new AnnotationType(this);
                        childItem.BimlFile = context.BimlFile;
                        childItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? childItem.XmlMapping == null ? null : childItem.XmlMapping.GetXObject() : grandChild, "Annotations", context.BimlFile);
                        childItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(grandChild, childItem);
                        // The annotation is parsed before it is added to the list, so its parsed
                        // values are in place when its symbol is defined.
                        childItem.ParseInto(subContext);
                        Annotations.Add(childItem);
                    }
                }
            }
            // AttachedAnnotations Element
            else if (child.Name == XName.Get("AttachedAnnotations", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (var grandChild in child.Elements())
                {
                    if (grandChild.Name == XName.Get("AttachedAnnotation", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var childItem = new AnnotationReferenceType(this);
                        childItem.BimlFile = context.BimlFile;
                        childItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? childItem.XmlMapping == null ? null : childItem.XmlMapping.GetXObject() : grandChild, "AttachedAnnotations", context.BimlFile);
                        childItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(grandChild, childItem);
                        // The attached annotation is parsed before it is added to the list.
                        childItem.ParseInto(subContext);
                        AttachedAnnotations.Add(childItem);
                    }
                }
            }
            // Elements Element
            else if (child.Name == XName.Get("Elements", context.LanguageSettings.DefaultXmlNamespace))
            {
                foreach (var grandChild in child.Elements())
                {
                    if (grandChild.Name == XName.Get("Element", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        var childItem = new ElementType(this);
                        childItem.BimlFile = context.BimlFile;
                        childItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? childItem.XmlMapping == null ? null : childItem.XmlMapping.GetXObject() : grandChild, "Elements", context.BimlFile);
                        childItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        var subContext = context.CreateSubContext(grandChild, childItem);
                        // The element is parsed before it is added to the list.
                        childItem.ParseInto(subContext);
                        Elements.Add(childItem);
                    }
                }
            }
            else
            {
                // Elements that are none of the four wrappers are handled by the base class.
                base.ParseChild(child, context);
            }
        }
        #endregion


        /// <summary>
        /// Gets the default value for a property by name.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            // ModelType has no defaults of its own; every name is resolved by AstNode.
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the default value for a property by name.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // An incompatible T throws InvalidCastException, and a null default with a value-type
            // T throws NullReferenceException.
            return (T)GetDefaultValue(propertyName);
        }

        
        #region GetBimlFragment

        /// <summary>
        /// Gets the Biml representation of the item.
        /// </summary>
        /// <param name="builder">The string builder used to construct the Biml.</param>
        /// <param name="indentCount">The current line indent level.</param>
        /// <param name="includeDefaultNamespace">If true, the XML namespaces for the Biml language will be explicitly defined.</param>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The tag name comes from GetSchemaLocalName, so the same node can render as "Model"
            // or as the base name depending on its parent and mapping. An empty standalone node
            // renders as <Model />.
            var schemaName = GetSchemaLocalName();
            // Node start
            builder.Append(indentCount, "<{0}", schemaName);

            GetBimlAttributeFragment(builder);

            // If we are emitting the default namespace we know that this is an explicitly defined type
            if (includeDefaultNamespace)
            {
                // Child fragments are written with this flag off, which is why the add emitters
                // move parsed fragments into the package namespace themselves.
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }

            // HasAnyBimlChildNodes must agree with what GetBimlChildFragment writes, or an opening
            // tag could be left without children or a self-closed tag could hide children.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);

                builder.AppendLine(indentCount, "</{0}>", schemaName);
            }
        }

                
        /// <summary>
        /// Gets the Biml representation of the item's child nodes.
        /// </summary>
        /// <param name="builder">The string builder used to construct the Biml.</param>
        /// <param name="indentCount">The current line indent level.</param>
        /// <returns>true if any child nodes were written; otherwise false.</returns>
        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount) 
        { 
            // Base children are written first, then each non-empty list inside its wrapper one
            // level deeper; an empty list writes no wrapper.
            var hasNestedNodes = base.GetBimlChildFragment(builder, indentCount);
            if (Unattacheds.Count > 0)
            {
                hasNestedNodes = true;
                // Unattacheds Node start
                builder.AppendLine(indentCount, "<Unattacheds>");

                foreach (var item in Unattacheds)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Unattacheds>");
            }
            if (Annotations.Count > 0)
            {
                hasNestedNodes = true;
                // Annotations Node start
                builder.AppendLine(indentCount, "<Annotations>");

                foreach (var item in Annotations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Annotations>");
            }
            if (AttachedAnnotations.Count > 0)
            {
                hasNestedNodes = true;
                // AttachedAnnotations Node start
                builder.AppendLine(indentCount, "<AttachedAnnotations>");

                foreach (var item in AttachedAnnotations)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</AttachedAnnotations>");
            }
            if (Elements.Count > 0)
            {
                hasNestedNodes = true;
                // Elements Node start
                builder.AppendLine(indentCount, "<Elements>");

                foreach (var item in Elements)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Elements>");
            }

            // True if the base class or any list wrote something.
            return hasNestedNodes;
        }

        public override bool HasAnyBimlChildNodes()
        {
            // Mirrors GetBimlChildFragment: any non-empty list or any base child counts, and the
            // lists are checked before the base class.
            return  Unattacheds.Count > 0 ||
                    Annotations.Count > 0 ||
                    AttachedAnnotations.Count > 0 ||
                    Elements.Count > 0 ||
                    base.HasAnyBimlChildNodes();
        }
        #endregion

        #endregion

        #endregion
    }
}
