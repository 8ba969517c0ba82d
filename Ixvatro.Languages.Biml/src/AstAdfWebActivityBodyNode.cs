/*
 * Models a body node with three ordered child collections (linked-service references, dataset
 * references and key/value entries) and keeps them consistent with the node's Biml XML, its JSON
 * form, the symbol table, and the merge and duplicate operations. ParseChild fills the collections
 * from wrapper elements. Each collection change is routed through NotifyCollectionPropertyChanged
 * to a per-collection handler, which records the owning property name on new items, defines or
 * undefines key/value symbols, and forwards the notification. The EmitXml methods then patch the
 * mapped XElement in place, but only once XmlMapping.IsMappingComplete is true. MergeFrom aligns
 * each collection with a source by position (and by name for key/values), while Duplicate gets its
 * source-to-copy mapping from the symbol table before DuplicateInto fills the copies.
 */
#pragma warning disable 1591

namespace Ixvatro.Languages.Biml.DataFactory
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Collections.Specialized;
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
    using Ixvatro.Flow.Interpreter;
    using Ixvatro.Flow.Interpreter.Expressions;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Logging;
    using Ixvatro.Utility.Symbols;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;

    /// <summary>
    /// Body node whose only own content is the three collections; most overrides below handle them
    /// in the same order: linked services, then datasets, then key/values.
    /// </summary>
    public class AstAdfWebActivityBodyNode : AstNode
    {
        /// <summary>
        /// Backing collections, created once by InitializeAstNode in the constructor and never
        /// reassigned; the public properties have only getters, so callers change the contents but
        /// never the collection objects.
        /// </summary>
        private VulcanCollection<AstAdfLinkedServiceReferenceNode> _linkedServices;
        private VulcanCollection<AstAdfDatasetReferenceNode> _datasets;
        /// <summary>
        /// Unlike the other two, this collection is set up with IndexerPropertyName Name, and its
        /// items are referenceable symbols that are defined and undefined as they enter and leave
        /// it.
        /// </summary>
        private VulcanCollection<AstAdfWebActivityKeyValueNode> _keyValues;


        /// <summary>
        /// Runs the base constructor and then creates the collections, so LinkedServices, Datasets
        /// and KeyValues are non-null once construction completes.
        /// </summary>
        public AstAdfWebActivityBodyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// The binding attribute names the LinkedService element for this collection; the Datasets
        /// and KeyValues properties below follow the same pattern with Dataset and KeyValue.
        /// </summary>
        [AstXNameBinding(XName = "LinkedService", PropertyRole = PropertyRole.Normal, SchemaType = SchemaType.Any, ShouldAddToCollection = true)]
        public VulcanCollection<AstAdfLinkedServiceReferenceNode> LinkedServices
        {
            get
            {
                return _linkedServices;
            }
        }

        [AstXNameBinding(XName = "Dataset", PropertyRole = PropertyRole.Normal, SchemaType = SchemaType.Any, ShouldAddToCollection = true)]
        public VulcanCollection<AstAdfDatasetReferenceNode> Datasets
        {
            get
            {
                return _datasets;
            }
        }

        [AstXNameBinding(XName = "KeyValue", PropertyRole = PropertyRole.Normal, SchemaType = SchemaType.Any, ShouldAddToCollection = true)]
        public VulcanCollection<AstAdfWebActivityKeyValueNode> KeyValues
        {
            get
            {
                return _keyValues;
            }
        }

        /// <summary>
        /// Name-based access for generic framework code: the three collection names are matched
        /// exactly and case-sensitively and return the live collection objects, while any other
        /// name is left to AstNode's lookup.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "LinkedServices":
                    return LinkedServices;
                case "Datasets":
                    return Datasets;
                case "KeyValues":
                    return KeyValues;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Dispatches a change in one of the three collections to its handler and then always calls
        /// the base, so the base sees the change after the property-specific work; names other than
        /// the three reach only the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(Object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            switch (propertyName)
            {
                case "LinkedServices":
                    _linkedServices_CollectionChanged(sender, e);
                    break;
                case "Datasets":
                    _datasets_CollectionChanged(sender, e);
                    break;
                case "KeyValues":
                    _keyValues_CollectionChanged(sender, e);
                    break;
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }

        /// <summary>
        /// Handles linked-service changes: for Add and Replace it stamps each new item's
        /// XmlMapping.PropertyName with LinkedServices, then raises the change locally and forwards
        /// it to PropertyChangeNotificationTarget when one is set. Remove, Move and Reset only
        /// notify; nothing is done to the old items.
        /// </summary>
        private void _linkedServices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var newItem in e.NewItems)
                {
                    ((IFrameworkItem)newItem).XmlMapping.PropertyName = "LinkedServices";
                }
            }

            VulcanOnCollectionPropertyChanged("LinkedServices", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "LinkedServices", e);
            }
        }
        /// <summary>
        /// Same handling as the linked-service handler, with Datasets as the recorded property
        /// name.
        /// </summary>
        private void _datasets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var newItem in e.NewItems)
                {
                    ((IFrameworkItem)newItem).XmlMapping.PropertyName = "Datasets";
                }
            }

            VulcanOnCollectionPropertyChanged("Datasets", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Datasets", e);
            }
        }

        /// <summary>
        /// Key/value items take part in the symbol table. Items leaving through Remove or Replace
        /// are undefined, and items arriving through Add or Replace get their property name and
        /// then define their symbol. A Replace runs both branches, undefining the old items before
        /// the new ones are defined.
        /// </summary>
        private void _keyValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var oldItem in e.OldItems)
                {
                    ((IReferenceableItem)oldItem).Undefine();
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (IReferenceableItem newItem in e.NewItems)
                {
                    newItem.XmlMapping.PropertyName = "KeyValues";
					newItem.DefineSymbol();
                }
            }

            VulcanOnCollectionPropertyChanged("KeyValues", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "KeyValues", e);
            }
        }



        /// <summary>
        /// Copies by re-parenting, not by cloning. After the base copy, every item of a source of
        /// the same type is given this node as ParentItem and appended to the matching collection,
        /// after any items already present. A null source, or one of another type, gets only the
        /// base copy.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Push down to base class first.
            base.CopyFrom(frameworkItem, unboundReferences);

            var typedSource = frameworkItem as AstAdfWebActivityBodyNode;
			if (typedSource != null)
			{
                foreach (var item in typedSource.LinkedServices)
                {
                    item.ParentItem = this;
                    LinkedServices.Add(item);
                }

                foreach (var item in typedSource.Datasets)
                {
                    item.ParentItem = this;
                    Datasets.Add(item);
                }

                foreach (var item in typedSource.KeyValues)
                {
                    item.ParentItem = this;
                    KeyValues.Add(item);
                }
            }
        }

        /// <summary>
        /// Merges the base state first and then each of the three collections from a source of this
        /// type; a null source or one of another type gets only the base merge. Unlike CopyFrom,
        /// the source items are never inserted here; this node's own items are updated or freshly
        /// instantiated and then merged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Push down to base class first.
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            var typedSource = frameworkItem as AstAdfWebActivityBodyNode;
			if (typedSource != null)
			{
                LinkedServices_MergeCollectionProperty(typedSource.LinkedServices, unboundReferences, mergeBoundXObjects);
                Datasets_MergeCollectionProperty(typedSource.Datasets, unboundReferences, mergeBoundXObjects);
                KeyValues_MergeCollectionProperty(typedSource.KeyValues, unboundReferences, mergeBoundXObjects);
            }
        }

        /// <summary>
        /// Makes LinkedServices match sourceList position by position. sourceRemaining starts as
        /// the count difference. While it is positive, a fresh item of the source item's type is
        /// inserted at the current index; while it is negative, the item at that index is removed.
        /// The slot is then merged. With source [s0,s1,s2] and target [t0], items are inserted for
        /// s0 and s1, so s2 merges into t0. With source [s0] and target [t0,t1,t2], t0 is dropped,
        /// s0 merges into t1, and the trailing loop drops t2.
        /// </summary>
        private void LinkedServices_MergeCollectionProperty(VulcanCollection<AstAdfLinkedServiceReferenceNode> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int sourceRemaining = sourceList.Count - LinkedServices.Count;

            int i = 0;
            foreach (var sourceItem in sourceList)
            {
                if (sourceRemaining > 0)
                {
                    LinkedServices.Insert(i, (AstAdfLinkedServiceReferenceNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    sourceRemaining--;
                }
                else if (sourceRemaining < 0)
                {
                    LinkedServices.RemoveAt(i);
                    sourceRemaining++;
                }

                // An item is merged into only when the runtime types match exactly; otherwise the
                // slot is rebuilt with a fresh instance of the source item's type and that
                // instance is merged, so the slot ends up with the source item's type.
                if (LinkedServices[i].GetType() == sourceItem.GetType())
                {
                    LinkedServices[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    LinkedServices.RemoveAt(i);
                    LinkedServices.Insert(i, (AstAdfLinkedServiceReferenceNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    LinkedServices[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                ++i;
            }

            // Once every source item is placed, i equals sourceList.Count, and whatever a negative
            // sourceRemaining still counts sits from i onward, so it is removed one at a time at
            // the same index. An empty source skips the loop, and the collection is emptied here.
            while (sourceRemaining < 0)
            {
                LinkedServices.RemoveAt(i);
                sourceRemaining++;
            }
        }

        
        /// <summary>
        /// Same positional merge as the linked-service version, applied to Datasets; items are
        /// matched by position and runtime type only, never by name.
        /// </summary>
        private void Datasets_MergeCollectionProperty(VulcanCollection<AstAdfDatasetReferenceNode> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int sourceRemaining = sourceList.Count - Datasets.Count;

            int i = 0;
            foreach (var sourceItem in sourceList)
            {
                if (sourceRemaining > 0)
                {
                    Datasets.Insert(i, (AstAdfDatasetReferenceNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    sourceRemaining--;
                }
                else if (sourceRemaining < 0)
                {
                    Datasets.RemoveAt(i);
                    sourceRemaining++;
                }

                if (Datasets[i].GetType() == sourceItem.GetType())
                {
                    Datasets[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Datasets.RemoveAt(i);
                    Datasets.Insert(i, (AstAdfDatasetReferenceNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    Datasets[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                ++i;
            }

            while (sourceRemaining < 0)
            {
                Datasets.RemoveAt(i);
                sourceRemaining++;
            }
        }
        
        /// <summary>
        /// Positional merge like the others, but names steer it. An insert happens only when the
        /// item at i is missing or has a different Name. Removals continue while the item at i does
        /// not match the source item's Name, so same-named items keep their place and get merged.
        /// With target [a,b,c] and source [b,c], a is removed, then b and c merge into their
        /// namesakes. With target [a] and source [x,a], a fresh item is inserted for x, and a
        /// merges into a.
        /// </summary>
        private void KeyValues_MergeCollectionProperty(VulcanCollection<AstAdfWebActivityKeyValueNode> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int sourceRemaining = sourceList.Count - KeyValues.Count;

            int i = 0;
            foreach (var sourceItem in sourceList)
            {
                if (sourceRemaining > 0)
                {
                    // When items still need adding, an existing item whose Name matches the source
                    // item is reused, and the pending count stays for later positions.
                    if (i >= KeyValues.Count || KeyValues[i].Name != sourceItem.Name)
                    {
                        KeyValues.Insert(i, (AstAdfWebActivityKeyValueNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                        sourceRemaining--;
                    }
                }
                else if (sourceRemaining < 0 && (i >= KeyValues.Count || KeyValues[i].Name != sourceItem.Name))
                {
                    KeyValues.RemoveAt(i);
                    sourceRemaining++;
                    // Keeps removing while items remain to drop and the item now at i still
                    // differs in Name, stopping at a namesake or when the counts even out.
                    while (sourceRemaining < 0 && (i >= KeyValues.Count || KeyValues[i].Name != sourceItem.Name))
                    { 
                        KeyValues.RemoveAt(i);
                        sourceRemaining++;
                    }
                }

                
                if (KeyValues[i].GetType() == sourceItem.GetType())
                {
                    KeyValues[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // On a type mismatch the slot is rebuilt. When the fresh item carries the
                    // source item's Name after the merge, every reference held on it is redirected
                    // to the source item.
                    KeyValues.RemoveAt(i);
                    KeyValues.Insert(i, (AstAdfWebActivityKeyValueNode)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
                    KeyValues[i].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);

					// Update references
					if (KeyValues[i].Name == sourceItem.Name)
					{
						// Iterates a copy of References so the loop is not disturbed if
						// RedirectReference changes that collection.
						foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(KeyValues[i].References))
						{
							reference.RedirectReference(sourceItem);
						}
					}
				}

				++i;
            }

            // Trailing removal for items beyond the source's length, as in the other two merges.
            while (sourceRemaining < 0)
            {
                KeyValues.RemoveAt(i);
                sourceRemaining++;
            }
        }
        

        /// <summary>
        /// Applies a recorded engine action to the node's XML, but only once its mapping is
        /// complete; the base handles its own properties first. For any of the three collection
        /// names, the action is cast with as to AstEngineCollectionAction and the handler
        /// dereferences it, so such actions have to be collection actions.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);

                if (action.PropertyName == "LinkedServices")
                {
                    LinkedServices_EmitCollectionXml(action as AstEngineCollectionAction);
                }

                if (action.PropertyName == "Datasets")
                {
                    Datasets_EmitCollectionXml(action as AstEngineCollectionAction);
                }

                if (action.PropertyName == "KeyValues")
                {
                    KeyValues_EmitCollectionXml(action as AstEngineCollectionAction);
                }
            }
        }

        /// <summary>
        /// Rewrites the XML of the single collection entry at index through the replace routine,
        /// again only with a complete mapping and after the base has handled the property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForProperty(propertyName, index);

                if (propertyName == "LinkedServices")
                {
                    LinkedServices_EmitCollectionReplaceXml(index);
                }

                if (propertyName == "Datasets")
                {
                    Datasets_EmitCollectionReplaceXml(index);
                }

                if (propertyName == "KeyValues")
                {
                    KeyValues_EmitCollectionReplaceXml(index);
                }
            }
        }

        /// <summary>
        /// Turns one collection action on LinkedServices into edits of the mapped XML; since
        /// ActionType holds one value, at most one branch runs. Add goes through the wrapper-aware
        /// insert. Remove deletes the element for each old item, targeting OldStartingIndex plus
        /// the item's offset. Clear drops the wrapper. Move and Replace each update a single
        /// element.
        /// </summary>
        private void LinkedServices_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                LinkedServices_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == ActionType.Remove)
            {
                for (int i = 0; i < action.OldItems.Count; i++)
                {
                    LinkedServices_EmitCollectionRemoveXml(i, action);
                }

                // The wrapper is dropped only after all removals, and only when no items remain.
                if (LinkedServices.Count == 0)
                {
                    RemoveCollectionXmlElement("LinkedServices");
                }
            }

            if (action.ActionType == ActionType.Clear)
            {
                LinkedServices_EmitCollectionClearXml();
            }

            if (action.ActionType == ActionType.Move)
            {
                LinkedServices_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == ActionType.Replace)
            {
                LinkedServices_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Inserts the XML of the item at index into listElement with matching indentation. The
        /// element that GetTargetCollectionXElement returns for index serves as the anchor and its
        /// indent is copied; without an anchor, the list element's indent plus one is used, or zero
        /// when neither exists. The item is serialized to Biml text with its namespace declaration
        /// and parsed back with whitespace preserved, so its inner line breaks and indents survive.
        /// </summary>
        private void LinkedServices_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement previousSibling = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            AstAdfLinkedServiceReferenceNode item = LinkedServices[index];
            int indentCount = 0;

            if (previousSibling != null)
            {
                indentCount = XmlEmitter.GetLeftIndentCount(previousSibling);
            }
            else if (listElement != null)
            {
                indentCount = XmlEmitter.GetLeftIndentCount(listElement) + 1; // indent one inside of the parent if we can.
            }

            item.ParentItem = this;
            CulturedStringBuilder xml = new CulturedStringBuilder();
            item.GetBimlFragment(xml, indentCount, true);
            XElement newElement = XElement.Parse(xml.ToString(), LoadOptions.PreserveWhitespace);

            if (previousSibling == null && listElement != null)
            {
                // With no anchor, the item becomes the list's last child, preceded by its indent
                // and followed by a newline and an indent one level shallower, which lines up the
                // list's closing tag. For a list at indent 2, the item gets indent 3 and the
                // closing tag indent 2.
                listElement.Add(new XText(CulturedStringBuilder.GetIndent(indentCount, listElement.Value)), newElement, new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(indentCount - 1)));
            }
            else if (previousSibling != null)
            {
                // At index 0 the new element goes before the anchor and is followed by a newline;
                // at any other index it goes after the anchor, preceded by a newline and its
                // indent. When both anchor and listElement are null, nothing is inserted.
                if (index == 0)
                {
                    previousSibling.AddBeforeSelf(new XText(CulturedStringBuilder.GetIndent(indentCount)), newElement, new XText(Environment.NewLine));
                }
                else
                {
                    previousSibling.AddAfterSelf(new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(indentCount)), newElement);
                }
            }
            // The property name is stamped whether or not an element was inserted.
            item.XmlMapping.PropertyName = "LinkedServices";
        }
        /// <summary>
        /// Gets the LinkedServices wrapper from XmlEmitter, passing the current item count and the
        /// number being added, then emits the added items in ascending index order, so every
        /// earlier new item is already in the XML when the next one is placed.
        /// </summary>
        private void LinkedServices_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "LinkedServices", "http://schemas.ixvatro.com/biml.xsd", LinkedServices.Count, count);

            for (int i = 0; i < count; i++)
            {
                LinkedServices_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Deletes the XML element of one removed item. Any missing link does nothing: no mapping,
        /// no Biml file, a mapped object that is not an element, no LinkedServices wrapper, or no
        /// element at the target index.
        /// </summary>
        private void LinkedServices_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("LinkedServices", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {

                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, action.OldStartingIndex + index);
                        if (targetElement != null)
                        {
                            XText prevText = targetElement.PreviousNode as XText;
                            // Before the element goes, strips the run of whitespace-only text
                            // nodes directly in front of it so no blank line is left; the walk
                            // stops at the first non-text node or at text with visible content.
                            while(prevText != null && prevText.ToString().Trim().Length == 0)
                            {
                                XText nextPrevText = prevText.PreviousNode as XText;
                                prevText.Remove();
                                prevText = nextPrevText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear removes the whole LinkedServices wrapper element under the same guards as removal,
        /// leaving the text nodes around it in place.
        /// </summary>
        private void LinkedServices_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("LinkedServices", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        collectionContainer.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one element within the wrapper. Nothing is done when the wrapper is missing, when
        /// the collection has fewer than two items, or when the indexes are equal.
        /// </summary>
        private void LinkedServices_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("LinkedServices", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null && LinkedServices.Count > 1 && oldIndex != newIndex)
                    {
                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, oldIndex);
                        targetElement.Remove();
                        // After the removal the wrapper holds one element fewer, so a move to the
                        // last index goes after the element now at newIndex - 1, and any other
                        // move goes before the element now at newIndex. With lookups by position,
                        // for [A,B,C] moving 0 to 2 removes A and places it after C, and moving 2
                        // to 0 removes C and places it before A. Only the element moves; its
                        // surrounding whitespace stays where it was.
                        if (newIndex == LinkedServices.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(collectionContainer, newIndex - 1).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(collectionContainer, newIndex).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the element at index with the item's own mapped XObject, renamed to the
        /// LinkedService element in the biml namespace, so the XML follows the item now in that
        /// slot. Unlike the add path, the item is not re-serialized; its existing mapped XObject is
        /// reused.
        /// </summary>
        private void LinkedServices_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("LinkedServices", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, index);
                        AstAdfLinkedServiceReferenceNode item = LinkedServices[index];
                        XName elementName = XName.Get("LinkedService", "http://schemas.ixvatro.com/biml.xsd");

                        item.ParentItem = this;
                        XObject updatedItem = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), elementName);
                        item.XmlMapping.PropertyName = "LinkedServices";
                        targetElement.ReplaceWith(updatedItem);
                    }
                }
            }
        }
        /// <summary>
        /// Dataset counterpart of the linked-service action dispatch, editing the Datasets wrapper;
        /// after removals, an empty collection also drops the wrapper.
        /// </summary>
        private void Datasets_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                Datasets_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == ActionType.Remove)
            {
                for (int i = 0; i < action.OldItems.Count; i++)
                {
                    Datasets_EmitCollectionRemoveXml(i, action);
                }

                if (Datasets.Count == 0)
                {
                    RemoveCollectionXmlElement("Datasets");
                }
            }

            if (action.ActionType == ActionType.Clear)
            {
                Datasets_EmitCollectionClearXml();
            }

            if (action.ActionType == ActionType.Move)
            {
                Datasets_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == ActionType.Replace)
            {
                Datasets_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Same anchored, indentation-matching insert as for linked services, applied to the
        /// Dataset item at index.
        /// </summary>
        private void Datasets_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement previousSibling = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            AstAdfDatasetReferenceNode item = Datasets[index];
            int indentCount = 0;

            if (previousSibling != null)
            {
                indentCount = XmlEmitter.GetLeftIndentCount(previousSibling);
            }
            else if (listElement != null)
            {
                indentCount = XmlEmitter.GetLeftIndentCount(listElement) + 1; // indent one inside of the parent if we can.
            }

            item.ParentItem = this;
            CulturedStringBuilder xml = new CulturedStringBuilder();
            item.GetBimlFragment(xml, indentCount, true);
            XElement newElement = XElement.Parse(xml.ToString(), LoadOptions.PreserveWhitespace);

            if (previousSibling == null && listElement != null)
            {
                listElement.Add(new XText(CulturedStringBuilder.GetIndent(indentCount, listElement.Value)), newElement, new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(indentCount - 1)));
            }
            else if (previousSibling != null)
            {
                if (index == 0)
                {
                    previousSibling.AddBeforeSelf(new XText(CulturedStringBuilder.GetIndent(indentCount)), newElement, new XText(Environment.NewLine));
                }
                else
                {
                    previousSibling.AddAfterSelf(new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(indentCount)), newElement);
                }
            }
            item.XmlMapping.PropertyName = "Datasets";
        }
        /// <summary>
        /// Gets the Datasets wrapper from XmlEmitter and emits the new items in ascending index
        /// order.
        /// </summary>
        private void Datasets_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "Datasets", "http://schemas.ixvatro.com/biml.xsd", Datasets.Count, count);

            for (int i = 0; i < count; i++)
            {
                Datasets_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Removes one Dataset element and the whitespace-only text nodes just before it; a missing
        /// mapping, Biml file, wrapper or target element leaves the XML untouched.
        /// </summary>
        private void Datasets_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("Datasets", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {

                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, action.OldStartingIndex + index);
                        if (targetElement != null)
                        {
                            XText prevText = targetElement.PreviousNode as XText;
                            while(prevText != null && prevText.ToString().Trim().Length == 0)
                            {
                                XText nextPrevText = prevText.PreviousNode as XText;
                                prevText.Remove();
                                prevText = nextPrevText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the Datasets wrapper element as a whole when it exists.
        /// </summary>
        private void Datasets_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("Datasets", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        collectionContainer.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Same move logic as for linked services: remove at oldIndex, then reinsert after the new
        /// last element or before the element now at newIndex.
        /// </summary>
        private void Datasets_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("Datasets", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null && Datasets.Count > 1 && oldIndex != newIndex)
                    {
                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, oldIndex);
                        targetElement.Remove();
                        if (newIndex == Datasets.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(collectionContainer, newIndex - 1).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(collectionContainer, newIndex).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the element at index for the Dataset item's mapped XObject, renamed to Dataset in
        /// the biml namespace.
        /// </summary>
        private void Datasets_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("Datasets", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, index);
                        AstAdfDatasetReferenceNode item = Datasets[index];
                        XName elementName = XName.Get("Dataset", "http://schemas.ixvatro.com/biml.xsd");

                        item.ParentItem = this;
                        XObject updatedItem = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), elementName);
                        item.XmlMapping.PropertyName = "Datasets";
                        targetElement.ReplaceWith(updatedItem);
                    }
                }
            }
        }
        /// <summary>
        /// Routes a KeyValues action to the matching XML edit, as for the other two collections;
        /// removing the last key/value also drops the KeyValues wrapper unless it holds comments.
        /// </summary>
        private void KeyValues_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if (action.ActionType == ActionType.Add)
            {
                KeyValues_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }

            if (action.ActionType == ActionType.Remove)
            {
                for (int i = 0; i < action.OldItems.Count; i++)
                {
                    KeyValues_EmitCollectionRemoveXml(i, action);
                }

                if (KeyValues.Count == 0)
                {
                    RemoveCollectionXmlElement("KeyValues");
                }
            }

            if (action.ActionType == ActionType.Clear)
            {
                KeyValues_EmitCollectionClearXml();
            }

            if (action.ActionType == ActionType.Move)
            {
                KeyValues_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }

            if (action.ActionType == ActionType.Replace)
            {
                KeyValues_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }

        /// <summary>
        /// Inserts the KeyValue element for the item at index, copying the anchor element's indent
        /// or nesting one level inside the list, as the other add routines do.
        /// </summary>
        private void KeyValues_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement previousSibling = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            AstAdfWebActivityKeyValueNode item = KeyValues[index];
            int indentCount = 0;

            if (previousSibling != null)
            {
                indentCount = XmlEmitter.GetLeftIndentCount(previousSibling);
            }
            else if (listElement != null)
            {
                indentCount = XmlEmitter.GetLeftIndentCount(listElement) + 1; // indent one inside of the parent if we can.
            }

            item.ParentItem = this;
            CulturedStringBuilder xml = new CulturedStringBuilder();
            item.GetBimlFragment(xml, indentCount, true);
            XElement newElement = XElement.Parse(xml.ToString(), LoadOptions.PreserveWhitespace);

            if (previousSibling == null && listElement != null)
            {
                listElement.Add(new XText(CulturedStringBuilder.GetIndent(indentCount, listElement.Value)), newElement, new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(indentCount - 1)));
            }
            else if (previousSibling != null)
            {
                if (index == 0)
                {
                    previousSibling.AddBeforeSelf(new XText(CulturedStringBuilder.GetIndent(indentCount)), newElement, new XText(Environment.NewLine));
                }
                else
                {
                    previousSibling.AddAfterSelf(new XText(Environment.NewLine + CulturedStringBuilder.GetIndent(indentCount)), newElement);
                }
            }
            item.XmlMapping.PropertyName = "KeyValues";
        }
        /// <summary>
        /// Emits added key/values, in ascending order, into the KeyValues wrapper that XmlEmitter
        /// supplies.
        /// </summary>
        private void KeyValues_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(XmlMapping, BimlFile, "KeyValues", "http://schemas.ixvatro.com/biml.xsd", KeyValues.Count, count);

            for (int i = 0; i < count; i++)
            {
                KeyValues_EmitCollectionAddXml(startingIndex + i, listElement);
            }
        }

        /// <summary>
        /// Deletes the KeyValue element at OldStartingIndex plus index together with the blank text
        /// before it; a missing mapping, file, wrapper or element leaves the XML untouched.
        /// </summary>
        private void KeyValues_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("KeyValues", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {

                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, action.OldStartingIndex + index);
                        if (targetElement != null)
                        {
                            XText prevText = targetElement.PreviousNode as XText;
                            while(prevText != null && prevText.ToString().Trim().Length == 0)
                            {
                                XText nextPrevText = prevText.PreviousNode as XText;
                                prevText.Remove();
                                prevText = nextPrevText;
                            }

                            targetElement.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing key/values drops the KeyValues wrapper element when present.
        /// </summary>
        private void KeyValues_EmitCollectionClearXml()
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("KeyValues", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        collectionContainer.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Moves one KeyValue element; with fewer than two items or equal indexes, nothing changes.
        /// </summary>
        private void KeyValues_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("KeyValues", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null && KeyValues.Count > 1 && oldIndex != newIndex)
                    {
                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, oldIndex);
                        targetElement.Remove();
                        if (newIndex == KeyValues.Count - 1)
                        {
                            XmlEmitter.GetTargetCollectionXElement(collectionContainer, newIndex - 1).AddAfterSelf(targetElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(collectionContainer, newIndex).AddBeforeSelf(targetElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the key/value's mapped XObject, renamed to KeyValue, in place of the element at
        /// index.
        /// </summary>
        private void KeyValues_EmitCollectionReplaceXml(int index)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement bimlFile = XmlMapping.GetXObject() as XElement;
                if (bimlFile != null)
                {
                    XElement collectionContainer = bimlFile.Element(XName.Get("KeyValues", "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        XElement targetElement = XmlEmitter.GetTargetCollectionXElement(collectionContainer, index);
                        AstAdfWebActivityKeyValueNode item = KeyValues[index];
                        XName elementName = XName.Get("KeyValue", "http://schemas.ixvatro.com/biml.xsd");

                        item.ParentItem = this;
                        XObject updatedItem = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), elementName);
                        item.XmlMapping.PropertyName = "KeyValues";
                        targetElement.ReplaceWith(updatedItem);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an emptied collection's wrapper element, unless the wrapper contains comments,
        /// so those comments are not lost. All text nodes directly before the wrapper are removed
        /// with it, whatever their content, up to the first non-text node. Afterwards, if the
        /// parent has no child elements, no comments and only whitespace text, all its nodes are
        /// removed, and LINQ to XML then writes it as a self-closing element. The parent check runs
        /// even when no wrapper was found.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            if (XmlMapping != null && BimlFile != null)
            {
                XElement parentElement = XmlMapping.GetXObject() as XElement;
                if (parentElement != null)
                {
                    XElement collectionContainer = parentElement.Element(XName.Get(propertyName, "http://schemas.ixvatro.com/biml.xsd"));
                    if (collectionContainer != null)
                    {
                        if (!collectionContainer.Nodes().OfType<XComment>().Any())
                        {
                            XText prevText = collectionContainer.PreviousNode as XText;
                            while(prevText != null)
                            {
                                XText nextPrevText = prevText.PreviousNode as XText;
                                prevText.Remove();
                                prevText = nextPrevText;
                            }

                            collectionContainer.Remove();
                        }
                    }

                    if (!parentElement.HasElements && !parentElement.Nodes().OfType<XComment>().Any() && string.IsNullOrWhiteSpace(parentElement.Value))
                    {
                        parentElement.RemoveNodes();
                    }
                }
            }
        }


        /// <summary>
        /// Creates the three collections, each carrying this node as ParentItem and the same
        /// property name that NotifyCollectionPropertyChanged dispatches on.
        /// </summary>
        private void InitializeAstNode()
        {
            _linkedServices = new VulcanCollection<AstAdfLinkedServiceReferenceNode>() {ParentItem = this, PropertyName = "LinkedServices"};
            _datasets = new VulcanCollection<AstAdfDatasetReferenceNode>() {ParentItem = this, PropertyName = "Datasets"};
            _keyValues = new VulcanCollection<AstAdfWebActivityKeyValueNode>() {ParentItem = this, PropertyName = "KeyValues", IndexerPropertyName = "Name"};
        }

        /// <summary>
        /// Returns a new collection on each call: the base's defined nodes first, then linked
        /// services, datasets and key/values in collection order. The null checks skip any
        /// collection that has not been created yet.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> ret = new VulcanCollection<IFrameworkItem>();
            ret.AddRange(base.DefinedAstNodes());

            if (_linkedServices != null)
            {
                foreach (var item in _linkedServices)
                {
                    ret.Add(item);
                }
            }

            if (_datasets != null)
            {
                foreach (var item in _datasets)
                {
                    ret.Add(item);
                }
            }

            if (_keyValues != null)
            {
                foreach (var item in _keyValues)
                {
                    ret.Add(item);
                }
            }

            return ret;
        }

        /// <summary>
        /// The element name is Body when the node is held under a Body property; any other property
        /// name falls back to the base's schema name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (XmlMapping.PropertyName == "Body")
            {
                return "Body";
            }

            else if (XmlMapping.PropertyName == "Body")
            {
                return "Body";
            }
            return base.GetSchemaLocalName();
        }


        /// <summary>
        /// Returns a single boundary, this node's own ScopeBoundary, without the base's boundaries.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// Duplicates under the current parent; every overload ends in the four-argument form.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Starts a fresh source-to-copy mapping for a top-level duplicate.
        /// </summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// The symbol table fills duplicateMapping with target objects, including one for this
        /// node, under parentItem. DuplicateInto then copies content into them, and the copy of
        /// this node is returned. The dictionary indexer throws KeyNotFoundException if no entry
        /// for this node was created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>
        /// Fills targetItem from this node after the base part. A null target, or one not
        /// assignable to this type, throws ArgumentException, but only after the base call has run.
        /// For each child, the already-created copy is taken from duplicateMapping, added to the
        /// target's matching collection and then filled recursively, so every child needs an entry
        /// or the lookup throws KeyNotFoundException.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Push to base
            base.DuplicateInto(targetItem, duplicateMapping);

            if (targetItem == null || !typeof(AstAdfWebActivityBodyNode).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var typedTarget = targetItem as AstAdfWebActivityBodyNode;

            foreach (var item in LinkedServices)
            {
                var duplicatedItem = duplicateMapping[item];
                typedTarget.LinkedServices.Add((AstAdfLinkedServiceReferenceNode)duplicatedItem);
                item.DuplicateInto(duplicatedItem, duplicateMapping);
            }

            foreach (var item in Datasets)
            {
                var duplicatedItem = duplicateMapping[item];
                typedTarget.Datasets.Add((AstAdfDatasetReferenceNode)duplicatedItem);
                item.DuplicateInto(duplicatedItem, duplicateMapping);
            }

            foreach (var item in KeyValues)
            {
                var duplicatedItem = duplicateMapping[item];
                typedTarget.KeyValues.Add((AstAdfWebActivityKeyValueNode)duplicatedItem);
                item.DuplicateInto(duplicatedItem, duplicateMapping);
            }
        }

        /// <summary>
        /// Creates an empty node of this type under parentItem that carries only the mapping's
        /// property name and element name; no children are copied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new AstAdfWebActivityBodyNode(parentItem)
            {
                XmlMapping =
                {
                     PropertyName = XmlMapping.PropertyName,
                     XmlElementName = XmlMapping.XmlElementName
                }
            };
        }


        /// <summary>
        /// Appends this node's collections as JSON arrays after the base properties. A collection
        /// is written when it has items or when includeEmptyCollections is set. includeLeadingComma
        /// is passed by reference and set after each written array, so the next property starts
        /// with a comma and the caller learns that something was written. Example: the base wrote
        /// nothing, LinkedServices is empty and not forced, Datasets has two items and
        /// camelCaseNames is true; the output then starts "datasets": [ with no comma, and a
        /// non-empty KeyValues follows as ,"keyValues": [.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // Push down to base class first.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            if (includeEmptyCollections || LinkedServices.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "linkedServices" : "LinkedServices");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, LinkedServices);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || Datasets.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "datasets" : "Datasets");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Datasets);
                builder.AppendLine("]");
            }

            if (includeEmptyCollections || KeyValues.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "keyValues" : "KeyValues");
                builder.AppendLine();
                includeLeadingComma = true;
                JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, KeyValues);
                builder.AppendLine("]");
            }
        }

        /// <summary>
        /// Resolves a slash-separated Biml parse path to reflection info. A bare collection name
        /// yields that property's PropertyInfo. A wrapper name followed by its item element name
        /// yields the item type. Deeper paths are handed to the item type's own resolver with the
        /// rest of the path, so KeyValues/KeyValue gives the key/value node type and
        /// Datasets/Dataset/X asks the dataset reference node to resolve X. Anything unmatched goes
        /// to AstNode's resolver with the original input.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            int separatorIndex = input.IndexOf("/", StringComparison.Ordinal);
            if (separatorIndex < 0)
            {
                if (input == "LinkedServices")
                {
                    return typeof(AstAdfWebActivityBodyNode).GetProperty("LinkedServices");
                }

                if (input == "Datasets")
                {
                    return typeof(AstAdfWebActivityBodyNode).GetProperty("Datasets");
                }

                if (input == "KeyValues")
                {
                    return typeof(AstAdfWebActivityBodyNode).GetProperty("KeyValues");
                }

            }
            else
            {
                string topNode = input.Substring(0, separatorIndex);
                string remainingNodes = input.Substring(separatorIndex + 1);

                if (topNode == "LinkedServices")
                {
                    int remainingSeparatorIndex = remainingNodes.IndexOf("/", StringComparison.Ordinal);
                    if (remainingSeparatorIndex < 0)
                    {
                        if (remainingNodes == "LinkedService")
                        {
                            return typeof(AstAdfLinkedServiceReferenceNode);
                        }
                    }
                    else
                    {
                        topNode = remainingNodes.Substring(0, remainingSeparatorIndex);
                        remainingNodes = remainingNodes.Substring(remainingSeparatorIndex + 1);
                        
                        if (topNode == "LinkedService")
                        {
                            return AstAdfLinkedServiceReferenceNode.GetReflectionInfoFromXmlParsePath(remainingNodes);
                        }
                    }
                }

                if (topNode == "Datasets")
                {
                    int remainingSeparatorIndex = remainingNodes.IndexOf("/", StringComparison.Ordinal);
                    if (remainingSeparatorIndex < 0)
                    {
                        if (remainingNodes == "Dataset")
                        {
                            return typeof(AstAdfDatasetReferenceNode);
                        }
                    }
                    else
                    {
                        topNode = remainingNodes.Substring(0, remainingSeparatorIndex);
                        remainingNodes = remainingNodes.Substring(remainingSeparatorIndex + 1);
                        
                        if (topNode == "Dataset")
                        {
                            return AstAdfDatasetReferenceNode.GetReflectionInfoFromXmlParsePath(remainingNodes);
                        }
                    }
                }

                if (topNode == "KeyValues")
                {
                    int remainingSeparatorIndex = remainingNodes.IndexOf("/", StringComparison.Ordinal);
                    if (remainingSeparatorIndex < 0)
                    {
                        if (remainingNodes == "KeyValue")
                        {
                            return typeof(AstAdfWebActivityKeyValueNode);
                        }
                    }
                    else
                    {
                        topNode = remainingNodes.Substring(0, remainingSeparatorIndex);
                        remainingNodes = remainingNodes.Substring(remainingSeparatorIndex + 1);
                        
                        if (topNode == "KeyValue")
                        {
                            return AstAdfWebActivityKeyValueNode.GetReflectionInfoFromXmlParsePath(remainingNodes);
                        }
                    }
                }

            }
            
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// No parent properties are listed for this type; the result is always an empty list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>();
        }
        
        /// <summary>
        /// Any value that is not an instance of this type, including null, compares unequal.
        /// </summary>
        public override bool StructureEquals(Object value)
        {
            AstAdfWebActivityBodyNode source = value as AstAdfWebActivityBodyNode;
            return source != null && StructureEquals(source);
        }

        /// <summary>
        /// Structural comparison: base state first, then each collection must match in count and
        /// element by element in order, so the same items in another order compare unequal. Items
        /// that are the same reference count as equal without a deep compare, which also lets two
        /// null entries pass, while a null on this side facing a different item fails.
        /// </summary>
        private bool StructureEquals(AstAdfWebActivityBodyNode value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (LinkedServices.Count != value.LinkedServices.Count)
            {
                return false;
            }

            for (int i = 0; i < LinkedServices.Count; i++)
            {
                if (!ReferenceEquals(LinkedServices[i], value.LinkedServices[i])) 
                { 
                    if (LinkedServices[i] == null || !LinkedServices[i].StructureEquals(value.LinkedServices[i]))
                    {
                        return false; 
                    }
                }
            }
            
            if (Datasets.Count != value.Datasets.Count)
            {
                return false;
            }

            for (int i = 0; i < Datasets.Count; i++)
            {
                if (!ReferenceEquals(Datasets[i], value.Datasets[i])) 
                { 
                    if (Datasets[i] == null || !Datasets[i].StructureEquals(value.Datasets[i]))
                    {
                        return false; 
                    }
                }
            }
            
            if (KeyValues.Count != value.KeyValues.Count)
            {
                return false;
            }

            for (int i = 0; i < KeyValues.Count; i++)
            {
                if (!ReferenceEquals(KeyValues[i], value.KeyValues[i])) 
                { 
                    if (KeyValues[i] == null || !KeyValues[i].StructureEquals(value.KeyValues[i]))
                    {
                        return false; 
                    }
                }
            }
            
            return true;
        }


        /// <summary>
        /// Static form of the display name, readable without an instance; FriendlyTypeName returns
        /// the same string.
        /// </summary>
        public static String FriendlyTypeNameStatic { get { return "AdfWebActivityBody"; } }
        
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <summary>
        /// Collects what this node's defined successors reference: the base's results, then each
        /// child's results in collection order, with duplicates kept.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> retVal = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            retVal.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());


            foreach (var item in LinkedServices)
            {
                retVal.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (var item in Datasets)
            {
                retVal.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            foreach (var item in KeyValues)
            {
                retVal.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }

            return retVal;
        }

        /// <summary>
        /// Reads one child element of this node's XML. Wrapper and item names are compared in the
        /// language settings' default namespace. Items with other names inside a wrapper are
        /// skipped and do not use up an index, so XmlMapping.Index counts only matching items. Each
        /// item gets its file, index, property name and tracking flag, is parsed from a
        /// sub-context, and only then is added, so the collection receives a filled-in item. Any
        /// other child goes to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if (child.Name == XName.Get("Datasets", context.LanguageSettings.DefaultXmlNamespace))
            {
                int childIndex = 0;
                foreach (XElement subChild in child.Elements())
                {
                    if (subChild.Name == XName.Get("Dataset", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        AstAdfDatasetReferenceNode newChild = new AstAdfDatasetReferenceNode(this);
                        newChild.BimlFile = context.BimlFile;
                        newChild.XmlMapping.Index = childIndex++;
                        newChild.XmlMapping.PropertyName = "Datasets";
                        newChild.XmlMapping.FlowFile = context.BimlFile;
                        newChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext childContext = context.CreateSubContext(subChild, newChild);
                        newChild.ParseInto(childContext);
                        Datasets.Add(newChild);
                    }
                }
            }

            else if (child.Name == XName.Get("KeyValues", context.LanguageSettings.DefaultXmlNamespace))
            {
                int childIndex = 0;
                foreach (XElement subChild in child.Elements())
                {
                    if (subChild.Name == XName.Get("KeyValue", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        AstAdfWebActivityKeyValueNode newChild = new AstAdfWebActivityKeyValueNode(this);
                        newChild.BimlFile = context.BimlFile;
                        newChild.XmlMapping.Index = childIndex++;
                        newChild.XmlMapping.PropertyName = "KeyValues";
                        newChild.XmlMapping.FlowFile = context.BimlFile;
                        newChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext childContext = context.CreateSubContext(subChild, newChild);
                        newChild.ParseInto(childContext);
                        KeyValues.Add(newChild);
                    }
                }
            }

            else if (child.Name == XName.Get("LinkedServices", context.LanguageSettings.DefaultXmlNamespace))
            {
                int childIndex = 0;
                foreach (XElement subChild in child.Elements())
                {
                    if (subChild.Name == XName.Get("LinkedService", context.LanguageSettings.DefaultXmlNamespace))
                    {
                        AstAdfLinkedServiceReferenceNode newChild = new AstAdfLinkedServiceReferenceNode(this);
                        newChild.BimlFile = context.BimlFile;
                        newChild.XmlMapping.Index = childIndex++;
                        newChild.XmlMapping.PropertyName = "LinkedServices";
                        newChild.XmlMapping.FlowFile = context.BimlFile;
                        newChild.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext childContext = context.CreateSubContext(subChild, newChild);
                        newChild.ParseInto(childContext);
                        LinkedServices.Add(newChild);
                    }
                }
            }

            else
            {
                base.ParseChild(child, context);
            }
        }

        /// <summary>
        /// This type declares no defaults of its own; every name goes to AstNode.GetDefaultValue.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                default:
                    return AstNode.GetDefaultValue(propertyName);
            }
        }

        /// <summary>
        /// Casts the untyped default to T, so a mismatched type throws InvalidCastException, and a
        /// null default with a non-nullable value type T throws NullReferenceException.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Writes this node as a Biml element. The start tag takes its name from
        /// GetSchemaLocalName, followed by the attributes and, optionally, the xmlns declaration.
        /// With no child nodes the element ends self-closing; otherwise the children follow one
        /// level deeper and the closing tag returns to the original indent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string elementName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", elementName);

            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace) { builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\""); }

            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        /// <summary>
        /// Appends the base's children, then one wrapper element per non-empty collection, with
        /// each item one level deeper. Neither items nor wrappers declare their own xmlns, so they
        /// inherit the default namespace declared on an enclosing element. Returns whether the base
        /// or this method wrote anything; empty collections produce no wrapper.
        /// </summary>
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool add = base.GetBimlChildFragment(builder, indentCount);

            if (LinkedServices.Count > 0)
            {
                add = true;
                builder.AppendLine(indentCount, "<LinkedServices>");
                foreach (var item in LinkedServices)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</LinkedServices>");
            }
            if (Datasets.Count > 0)
            {
                add = true;
                builder.AppendLine(indentCount, "<Datasets>");
                foreach (var item in Datasets)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</Datasets>");
            }
            if (KeyValues.Count > 0)
            {
                add = true;
                builder.AppendLine(indentCount, "<KeyValues>");
                foreach (var item in KeyValues)
                {
                    item.GetBimlFragment(builder, indentCount + 1, false);
                }
                builder.AppendLine(indentCount, "</KeyValues>");
            }

            return add;
        }

        /// <summary>
        /// Has to agree with GetBimlChildFragment: any non-empty collection or any base child makes
        /// the element non-empty, so GetBimlFragment writes a full element instead of a
        /// self-closing one.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return (LinkedServices.Count > 0 || Datasets.Count > 0 || KeyValues.Count > 0 || base.HasAnyBimlChildNodes());
        }

    }
}
