/*
 * Models a node that holds an ordered list of annotation children and keeps that list in step with
 * a parsed XML tree, a symbol table and a parent's change notifications. Parsing fills the list
 * from an Annotations wrapper element, and each later add, remove, move, replace or clear on the
 * collection is replayed onto the bound XML by the Emit methods, which try to keep the existing
 * indentation. Collection changes also undefine or define symbols for the affected items and are
 * forwarded to PropertyChangeNotificationTarget. Merge, copy, duplicate, structural equality, JSON
 * and fragment output each walk the annotations after handing the inherited state to the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Security;
using Ixvatro.Utility.Tuples;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml.Linq;
using static Ixvatro.Flow.FlowFramework.Engine.XmlEmitter;
#pragma warning disable 1591
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// Each override here handles the single Annotations collection and then defers to AstNode, so
    /// any new child property needs a matching case in every one of these switches and builders.
    /// </summary>
    public class Unattached : AstNode
    {
        /// <summary>
        /// Created once in InitializeAstNode and never replaced, since Annotations has no setter;
        /// callers change its contents, not the instance.
        /// </summary>
        private VulcanCollection<AnnotationType> _annotations;
        
        public Unattached(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Must run in the constructor so Annotations is non-null for every other member,
            // several of which read Count without a null check.
            InitializeAstNode();
        }
        
        /// <summary>
        /// Binds the Annotation child elements to this collection; the wrapper element in the XML
        /// is named Annotations.
        /// </summary>
        [AstXNameBinding("Annotation", PropertyRole.None, SchemaType.Child, true)]
        public VulcanCollection<AnnotationType> Annotations { get { return this._annotations; } }
        /// <summary>
        /// Reflection-free property lookup by name; only Annotations is answered here and every
        /// other name falls through to the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "Annotations":
                    return this.Annotations;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// The Annotations case runs the local handler first and then the base still sees every
        /// change, including Annotations changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            switch (propertyName)
            {
                case "Annotations":
                    this._annotations_CollectionChanged(sender, e);
                    break;
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        /// <summary>
        /// On Replace both branches run, so old items are undefined before new items are defined,
        /// which avoids a name clash when the replacement reuses the old name.
        /// </summary>
        private void _annotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.OldItems)
                {
                    ((IReferenceableItem)item).Undefine();
                }
            }
            // Stamping PropertyName as Annotations lets the XML mapping of a newly added item
            // report which parent collection it belongs to, as GetSchemaLocalName-style checks do
            // for this node.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
            {
                foreach (var item in e.NewItems)
                {
                    ((IXObjectMappingProvider)item).XmlMapping.PropertyName = "Annotations";
                    ((IReferenceableItem)item).DefineSymbol();
                }
            }
            // Raises the node's own notification first, then forwards the same event to the
            // parent's target with this node as sender, so listeners higher up see where the
            // change happened.
            this.VulcanOnCollectionPropertyChanged("Annotations", e);
            if (PropertyChangeNotificationTarget != null)
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Annotations", e);
            }
        }
        
        /// <summary>
        /// The same annotation instances are added here, not copies, and each is reparented to this
        /// node; the loop does not remove them from the source collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);
            Unattached typedItem = frameworkItem as Unattached;
            if ((typedItem != null))
            {
                foreach (AnnotationType item in typedItem.Annotations)
                {
                    item.ParentItem = this;
                    this.Annotations.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Merging is positional with name matching; see Annotations_MergeCollectionProperty for
        /// how the two lists are aligned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            Unattached typedItem = frameworkItem as Unattached;
            if ((typedItem != null))
            {
                this.Annotations_MergeCollectionProperty(typedItem.Annotations, unboundReferences, mergeBoundXObjects);
            }
        }
        
        /// <summary>
        /// Aligns this list to sourceList by inserting placeholders or deleting items, then merges
        /// item by item. Example: source [A,B,C], target [B]: surplus 2, so at i=0 a placeholder is
        /// inserted for A (surplus 1), B matches at i=1, and at i=2 the index is past the end so
        /// C's placeholder is inserted (surplus 0). Source [B], target [A,B,C]: surplus -2, A is
        /// removed at i=0, B matches, and the trailing loop removes C.
        /// </summary>
        private void Annotations_MergeCollectionProperty(VulcanCollection<AnnotationType> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Positive means the source has more items to place, negative means the target has
            // surplus items to drop; zero means lists align purely by position, names are not
            // compared.
            int overMatchCount = sourceList.Count - this.Annotations.Count;
            int i = 0;
            foreach (AnnotationType srcItem in sourceList)
            {
                // Once the counts have been balanced, no further inserts or removals happen and
                // the remaining items pair up by index.
                if ((overMatchCount != 0))
                {
                    // If a match is not found, optimistically assume that the target node contains
                    // placeholder items and mess with it as little as possible.
                    if (((i >= this.Annotations.Count) 
                                || (this.Annotations[i].Name != srcItem.Name)))
                    {
                        // A placeholder is instantiated with the source item's runtime type, so
                        // the type check below always takes the direct merge branch for it.
                        if ((overMatchCount > 0))
                        {
                            this.Annotations.Insert(i, ((AnnotationType)(AstNode.InstantiateForMerge(srcItem.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                            overMatchCount = (overMatchCount - 1);
                        }
                        else
                        {
                            // Removes target items at i until one matches the source name or the
                            // surplus is used up, so an unmatched item is only dropped while there
                            // are extra items to spare.
                            while (((overMatchCount < 0) 
                                        && ((i >= this.Annotations.Count) 
                                        || (this.Annotations[i].Name != srcItem.Name))))
                            {
                                this.Annotations.RemoveAt(i);
                                overMatchCount = (overMatchCount + 1);
                            }

                        }
                        
                    }
                    
                }
                
                // Same runtime type means an in-place merge that keeps the existing instance and
                // its references intact.
                if ((this.Annotations[i].GetType() == srcItem.GetType()))
                {
                    this.Annotations[i].MergeFrom(srcItem, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // In the case where a simple node has a derived node mixed with it, remove and
                    // replace along with redirecting any references to the original node.
                    AnnotationType oldItem = this.Annotations[i];
                    this.Annotations.RemoveAt(i);
                    this.Annotations.Insert(i, ((AnnotationType)(AstNode.InstantiateForMerge(srcItem.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                    this.Annotations[i].MergeFrom(srcItem, unboundReferences, mergeBoundXObjects);
                    // References are redirected only when the name is unchanged, since a renamed
                    // item is treated as a different definition.
                    if ((oldItem.Name == srcItem.Name))
                    {
                        // The references list is copied first because RedirectReference can change
                        // oldItem.References while it is being enumerated.
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference(((IReferenceableItem)(this.Annotations[i])));
                        }
                        
                    }
                    
                }

                // Any target items left beyond the last source position are removed by the loop
                // after this one, one per remaining negative surplus.
                i = (i + 1);
            }
            
            // We found more items to remove than to add.
            while ((overMatchCount < 0))
            {
                this.Annotations.RemoveAt(i);
                overMatchCount = (overMatchCount + 1);
            }
        }
        /// <summary>
        /// The base emits its own properties first; an Annotations action is assumed to be an
        /// AstEngineCollectionAction and the cast throws otherwise.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            base.EmitXmlForAction(action);
            switch (action.PropertyName)
            {
                case "Annotations":
                    this.Annotations_EmitCollectionXml(((AstEngineCollectionAction)(action)));
                    break;
            }
        }
        
        /// <summary>
        /// Used to re-emit a single collection slot, which for Annotations means swapping the XML
        /// of the item at index.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            base.EmitXmlForProperty(propertyName, index);
            switch (propertyName)
            {
                case "Annotations":
                    this.Annotations_EmitCollectionReplaceXml(index);
                    break;
            }
        }
        
        /// <summary>
        /// Exactly one branch runs per action type; an action type not listed here emits nothing.
        /// </summary>
        private void Annotations_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if ((action.ActionType == ActionType.Add))
            {
                this.Annotations_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            
            if ((action.ActionType == ActionType.Remove))
            {
                // Items are removed from the highest offset down so that removing one does not
                // shift the positions of those still to be removed. Example: removing two items
                // starting at 3 removes position 4 and then 3.
                for (int i = (action.OldItems.Count - 1); (i >= 0); i--)
                {
                    this.Annotations_EmitCollectionRemoveXml(i, action);
                }
                
                // When the last annotation is gone the now-empty Annotations wrapper element is
                // also dropped from the XML.
                if ((this.Annotations.Count == 0))
                {
                    this.RemoveCollectionXmlElement("Annotations");
                }
                
            }
            
            if ((action.ActionType == ActionType.Clear))
            {
                this.Annotations_EmitCollectionClearXml();
            }
            
            if ((action.ActionType == ActionType.Move))
            {
                this.Annotations_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            
            if ((action.ActionType == ActionType.Replace))
            {
                this.Annotations_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        
        /// <summary>
        /// Inserts the XML for the item at index into listElement, reusing the item's bound XObject
        /// when it has one or serializing it to a fresh element otherwise, and finally rebinds the
        /// item to whatever XObject was inserted.
        /// </summary>
        private void Annotations_EmitCollectionAddXml(int index, XElement listElement)
        {
            // The element found here is the anchor: at index 0 the new item goes in front of it,
            // otherwise it goes after it.
            XElement existingListElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            AnnotationType item = this.Annotations[index];
            XName name = XName.Get("Annotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            item.ParentItem = this;
            XObject xObject = null;

            // If the node has a binding to an existing xml element, use the existing element name
            // in case of any subtle naming differences.
            if ((item.XmlMapping.XPath != null))
            {
                // The bound XObject is renamed to Annotation so an item coming from another
                // collection still fits this list.
                xObject = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), name);
            }
            else
            {
                // Without an existing binding the item is serialized to text and reparsed, giving
                // a standalone element that can be attached to the tree.
                CulturedStringBuilder emissionBuilder = new CulturedStringBuilder();
                item.GetBimlFragment(emissionBuilder, 0, false);
                XElement parsedElement = XElement.Parse(emissionBuilder.ToString());
                // Fragments are built without the default namespace, so an unqualified root is
                // moved into the package namespace to match its siblings.
                if (string.IsNullOrWhiteSpace(parsedElement.Name.NamespaceName))
                {
                    parsedElement.Name = XName.Get(parsedElement.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                
                xObject = parsedElement;
            }
            
            // If the closest list element doesn't exist yet, create it and any necessary wrappers.
            if (((existingListElement == null) 
                        && (listElement != null)))
            {
                // Need to create this list element, but there are no items yet, so it will have no indentation to match.
                XElement currentElement = listElement;
                // Whitespace for the new list is derived from the parent element's padding,
                // matching tabs or spaces to what is already used.
                bool useTabs = XmlEmitter.UsesTabSpacing(currentElement);
                // If the list element already has nodes a single tab is used; otherwise padding
                // one level deeper than the list element is computed.
                XText newIndent = ((currentElement.Nodes().Count() > 0) 
                            ? new XText("\t") : XmlEmitter.GetLeftPadding(currentElement, 1, true, useTabs));
                // This padding goes after the item so the closing tag of the list element lines up
                // with its opening tag.
                XText closeIndent = XmlEmitter.GetLeftPadding(currentElement, 0, true, useTabs);
                if (((newIndent != null) 
                            && (closeIndent != null)))
                {
                    // A nested element gets padding before each descendant and before its own
                    // closing tag, so its children are not left flush against the margin.
                    XElement xObjectElement = (xObject as XElement);
                    if (((xObjectElement != null) 
                                && xObjectElement.HasElements))
                    {
                        
                        // The xobject may be an element containing child elements, so allocate whitespace appropriately.
                        XText paddingInObject = ((currentElement.Nodes().Count() > 0) 
                                    ? new XText("\t") : XmlEmitter.GetLeftPadding(currentElement, 1, false, useTabs));
                        // LINQ to XML copies a node that already has a parent, so reusing one
                        // XText here places a separate copy at each descendant.
                        foreach (XElement childElement in xObjectElement.Descendants())
                        {
                            childElement.AddBeforeSelf(paddingInObject);
                        }
                        
                        xObjectElement.LastNode.AddAfterSelf(paddingInObject);
                        currentElement.Add(new Object[] {
                                    newIndent,
                                    xObjectElement,
                                    closeIndent});
                    }
                    else
                    {
                        
                        // The xobject is not an element.
                        currentElement.Add(new Object[] {
                                    newIndent,
                                    xObject,
                                    closeIndent});
                    }
                    
                }
                else
                {
                    // When no padding could be computed the item is added bare rather than not at
                    // all.
                    currentElement.Add(xObject);
                }
                
            }
            else
            {
                // If neither an anchor nor a list element exists, the XObject is attached to no
                // tree here but still becomes the item's mapping below.
                if ((existingListElement != null))
                {
                    // Add the single item.
                    if ((index == 0))
                    {
                        // No padding is added in front of the first item, so it takes over the
                        // whitespace that already preceded the anchor.
                        existingListElement.AddBeforeSelf(xObject);
                    }
                    else
                    {
                        // Padding is taken from the anchor so the new sibling gets the same
                        // indentation as the item before it.
                        XText paddingBetweenItems = XmlEmitter.GetLeftPadding(existingListElement, 0, true);
                        if ((paddingBetweenItems != null))
                        {
                            XElement xObjectElement = (xObject as XElement);
                            if (((xObjectElement != null) 
                                        && xObjectElement.HasElements))
                            {
                                
                                // The xobject may be an element containing child elements, so allocate whitespace appropriately.
                                XText paddingInObject = XmlEmitter.GetLeftPadding(existingListElement, 0, false);
                                foreach (XElement childElement in xObjectElement.Descendants())
                                {
                                    childElement.AddBeforeSelf(paddingInObject);
                                }
                                
                                xObjectElement.LastNode.AddAfterSelf(paddingInObject);
                                existingListElement.AddAfterSelf(new Object[] {
                                            paddingBetweenItems,
                                            xObjectElement});
                            }
                            else
                            {
                                existingListElement.AddAfterSelf(new Object[] {
                                            paddingBetweenItems,
                                            xObject});
                            }
                            
                        }
                        else
                        {
                            // A newline is the fallback separator when the anchor has no padding
                            // to copy.
                            existingListElement.AddAfterSelf(new Object[] {
                                        new XText(Environment.NewLine),
                                        xObject});
                        }
                        
                    }
                    
                }
                
            }

            // Rebinding here means later edits to this item find its element through the new
            // mapping, whichever way the XObject was produced.
            item.XmlMapping = new XmlMapping(xObject, "Annotations", this.BimlFile);
        }
        
        /// <summary>
        /// The list element is looked up once for the whole batch and each item is emitted in
        /// rising index order, so each item's anchor is already in place when it is added.
        /// </summary>
        private void Annotations_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, "Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Annotations.Count, count);
            for (int i = 0; (i < count); i++)
            {
                this.Annotations_EmitCollectionAddXml((startingIndex + i), listElement);
            }
            
        }
        
        /// <summary>
        /// Index is relative to the action's OldStartingIndex, so the caller can pass offsets
        /// within the removed range.
        /// </summary>
        private void Annotations_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement bindingElement = (this.XmlMapping.GetXObject() as XElement);
                if ((bindingElement != null))
                {
                    XElement listElement = bindingElement.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, (action.OldStartingIndex + index), true);
                        if ((targetNode != null))
                        {
                            // All whitespace-only text nodes directly before the item are removed
                            // with it, so no blank lines are left where it stood.
                            XText padding = (targetNode.PreviousNode as XText);
                            while (((padding != null) 
                                        && (padding.ToString().Trim().Length == 0)))
                            {
                                XText nextPadding = (padding.PreviousNode as XText);
                                padding.Remove();
                                padding = nextPadding;
                            }
                            
                            // Nothing happens when the node is unbound, has no BimlFile, or the
                            // target element cannot be found.
                            targetNode.Remove();
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Clear drops the whole Annotations wrapper element, leaving the whitespace around it
        /// untouched.
        /// </summary>
        private void Annotations_EmitCollectionClearXml()
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement bindingElement = (this.XmlMapping.GetXObject() as XElement);
                if ((bindingElement != null))
                {
                    XElement listElement = bindingElement.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        listElement.Remove();
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Moves one item's element by detaching it and reinserting it; skipped when there is no
        /// list element, fewer than two items, or no actual move.
        /// </summary>
        private void Annotations_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement bindingElement = (this.XmlMapping.GetXObject() as XElement);
                if ((bindingElement != null))
                {
                    XElement listElement = bindingElement.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (((listElement != null) 
                                && ((this.Annotations.Count > 1) 
                                && (oldIndex != newIndex))))
                    {
                        XElement targetNode = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        targetNode.Remove();
                        // After removal there is no element at the last position, so the item is
                        // anchored after the one before it. Example: three items, move 0 to 2:
                        // after removal two elements remain at 0 and 1, and the item goes after
                        // element 1.
                        if ((newIndex == (this.Annotations.Count - 1)))
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, (newIndex - 1), true).AddAfterSelf(targetNode);
                        }
                        else
                        {
                            // For any other target the item goes in front of the element now at
                            // newIndex. Example: move 2 to 0 inserts before element 0.
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(targetNode);
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Reuses the replacement item's current XObject rather than serializing it, so that item
        /// is expected to carry a mapping already.
        /// </summary>
        private void Annotations_EmitCollectionReplaceXml(int index)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement bindingElement = (this.XmlMapping.GetXObject() as XElement);
                if ((bindingElement != null))
                {
                    XElement listElement = bindingElement.Element(XName.Get("Annotations", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        XElement existingListElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);
                        AnnotationType item = this.Annotations[index];
                        XName name = XName.Get("Annotation", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        item.ParentItem = this;
                        // The renamed XObject becomes the item's new binding before it is swapped
                        // into the list element's place.
                        XObject xObject = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), name);
                        item.XmlMapping = new XmlMapping(xObject, "Annotations", this.BimlFile);
                        existingListElement.ReplaceWith(xObject);
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Removes the named wrapper element and every text node directly before it, then empties
        /// the bound element when no child elements or non-whitespace text remain.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement bindingElement = (this.XmlMapping.GetXObject() as XElement);
                if ((bindingElement != null))
                {
                    XElement listElement = bindingElement.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        // Unlike removal of a single item, any text node before the wrapper is
                        // removed here, not only whitespace.
                        XText padding = (listElement.PreviousNode as XText);
                        while ((padding != null))
                        {
                            XText nextPadding = (padding.PreviousNode as XText);
                            padding.Remove();
                            padding = nextPadding;
                        }
                        
                        listElement.Remove();
                    }
                    
                    // Clearing whitespace-only leftovers means the bound element keeps no stray
                    // indentation once its last child element is gone.
                    if (((bindingElement.HasElements == false) 
                                && bindingElement.Value.IsNullOrWhiteSpace()))
                    {
                        bindingElement.RemoveNodes();
                    }
                    
                }
                
            }
            
        }
        /// <summary>
        /// Sets up the single collection; ParentItem and PropertyName must stay as set because
        /// NotifyCollectionPropertyChanged dispatches on the exact string Annotations.
        /// </summary>
        private void InitializeAstNode()
        {
            this._annotations = new VulcanCollection<AnnotationType>();
            this._annotations.ParentItem = this;
            this._annotations.PropertyName = "Annotations";
        }
        /// <summary>
        /// Returns the base's defined nodes followed by the direct annotation children only; the
        /// annotations' own descendants are not added here.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> definedItems = new VulcanCollection<IFrameworkItem>();
            definedItems.AddRange(base.DefinedAstNodes());
            if ((this._annotations != null))
            {
                foreach (AnnotationType item in this._annotations)
                {
                    definedItems.Add(item);
                }
                
            }
            
            return definedItems;
        }
        
        /// <summary>
        /// The Unattached name is used only when this node sits in a ModelType's Unattacheds
        /// collection, matching GetPotentialParentProperties; elsewhere the base decides.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (((this.ParentItem is ModelType) 
                        && (this.XmlMapping.PropertyName == "Unattacheds")))
            {
                return "Unattached";
            }
            
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Binding resolution from this node uses only its own scope boundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() {
                    this.ScopeBoundary};
        }
        
        /// <summary>
        /// Each overload fills in the missing parent or mapping and ends in the four-argument form.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }
        
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The mapping must hold entries for this node and each annotation after this call,
            // because they are read with the dictionary indexer, which throws KeyNotFoundException
            // for a missing key.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The type check runs after the base has already copied its part, so a wrong target
            // type throws only after base state has been written into it.
            if (((targetItem == null) 
                        || (typeof(Unattached).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            
            Unattached typedTarget = ((Unattached)(targetItem));
            foreach (AnnotationType item in this.Annotations)
            {
                // Each duplicate is added to the target before its own contents are copied, so it
                // is already parented when its DuplicateInto runs.
                IFrameworkItem duplicatedItem = duplicateMapping[item];
                typedTarget.Annotations.Add(((AnnotationType)(duplicatedItem)));
                item.DuplicateInto(duplicatedItem, duplicateMapping);
            }
            
        }
        
        /// <summary>
        /// Returns an empty node of this type that keeps only the mapping's PropertyName, as a
        /// shell for DuplicateInto to fill.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new Unattached(parentItem) {
                    XmlMapping = {
                        PropertyName = XmlMapping.PropertyName}};
        }
        /// <summary>
        /// Writes the annotations as a JSON array after the base's properties. Example with
        /// camelCaseNames and a leading comma: ,"annotations": [ then a newline, then { ... } for
        /// the first item and ,{ ... } for each later one, then ] and a newline.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if ((includeEmptyCollections || (this.Annotations.Count > 0)))
            {
                // Skipped entirely when the collection is empty unless includeEmptyCollections is
                // set.
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "annotations" : "Annotations"));
                builder.AppendLine();
                // Set to true so any property written after this array by a caller gets its
                // separating comma.
                includeLeadingComma = true;
                bool firstItem = true;
                foreach (AnnotationType item in this.Annotations)
                {
                    builder.AppendFormat("{0}{{ ", (firstItem ? string.Empty : ","));
                    // Each item starts with its own false flag, so its first property has no
                    // leading comma inside the braces.
                    bool localIncludeLeadingComma = false;
                    item.GetJson(builder, ref localIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    firstItem = false;
                }
                
                builder.AppendLine("]");
            }
            
        }
        
        /// <summary>
        /// Resolves a slash-separated XML path to reflection info. Example: Annotations gives the
        /// property, Annotations/Annotation gives the AnnotationType type, and
        /// Annotations/Annotation/Name hands Name to AnnotationType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            int firstForwardSlash = input.IndexOf("/", StringComparison.Ordinal);
            if ((firstForwardSlash < 0))
            {
                if ((input == "Annotations"))
                {
                    return typeof(Unattached).GetProperty("Annotations");
                }
                
            }
            else
            {
                // Only the first two path steps are examined here; everything after Annotation is
                // resolved by AnnotationType.
                string steppedXPath = input.Substring(0, firstForwardSlash);
                string remainingPath = input.Substring((firstForwardSlash + 1));
                if ((steppedXPath == "Annotations"))
                {
                    int firstForwardSlash2 = remainingPath.IndexOf("/", StringComparison.Ordinal);
                    if ((firstForwardSlash2 < 0))
                    {
                        if ((remainingPath == "Annotation"))
                        {
                            return typeof(AnnotationType);
                        }
                        
                    }
                    else
                    {
                        steppedXPath = remainingPath.Substring(0, firstForwardSlash2);
                        remainingPath = remainingPath.Substring((firstForwardSlash2 + 1));
                        if ((steppedXPath == "Annotation"))
                        {
                            return AnnotationType.GetReflectionInfoFromXmlParsePath(remainingPath);
                        }
                        
                    }
                    
                }
                
            }
            
            // Any path not matched above, including Annotations followed by an unknown step, is
            // passed whole to AstNode.
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <summary>
        /// Lists only ModelType.Unattacheds as a parent property, the same placement
        /// GetSchemaLocalName checks for.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>() {
                    typeof(ModelType).GetProperty("Unattacheds")};
        }
        
        /// <summary>
        /// Any object that is not an Unattached, including null, is structurally unequal.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            Unattached typedValue = (value as Unattached);
            if ((typedValue != null))
            {
                return this.StructureEquals(typedValue);
            }
            
            return false;
        }
        
        /// <summary>
        /// Equal when the base state matches and the annotation lists have the same length and
        /// pairwise equal items in the same order.
        /// </summary>
        private bool StructureEquals(Unattached value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            
            if ((this.Annotations.Count != value.Annotations.Count))
            {
                return false;
            }
            
            for (int i = 0; (i < this.Annotations.Count); i++)
            {
                // Identical references skip the deeper comparison; a null on this side with a
                // non-null on the other makes the lists unequal.
                if ((this.Annotations[i] != value.Annotations[i]))
                {
                    if (((this.Annotations[i] == null) 
                                || (this.Annotations[i].StructureEquals(value.Annotations[i]) == false)))
                    {
                        return false;
                    }
                    
                }
                
            }
            
            return true;
        }
        
        /// <summary>
        /// The static and instance names are the same string, so callers without an instance get
        /// the same value.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "Unattached"; } }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }
        /// <summary>
        /// Collects base results first and then each annotation's, in collection order.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> successors = new System.Collections.Generic.List<Ixvatro.Utility.Tuples.Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>>();
            successors.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (var item1 in this.Annotations)
            {
                successors.AddRange(item1.GetAllItemsReferencedByDefinedSuccessors());
            }
            
            return successors;
        }
        /// <summary>
        /// Only Annotation elements inside the Annotations wrapper become items; other elements
        /// inside the wrapper are ignored, while other children of this node go to the base parser.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if ((child.Name == XName.Get("Annotations", context.LanguageSettings.DefaultXmlNamespace)))
            {
                foreach (XElement arrayElement in child.Elements())
                {
                    if ((arrayElement.Name == XName.Get("Annotation", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        AnnotationType arrayItem = new AnnotationType(this);
                        arrayItem.BimlFile = context.BimlFile;
                        // With rebinding disabled the new item keeps whatever XObject its own
                        // mapping already has, or none; otherwise it is bound to the parsed
                        // element.
                        arrayItem.XmlMapping = new XmlMapping((context.DisableXObjectRebinding ? ((arrayItem.XmlMapping == null) ? null : arrayItem.XmlMapping.GetXObject()) : arrayElement), "Annotations", context.BimlFile);
                        arrayItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext subContext = context.CreateSubContext(arrayElement, arrayItem);
                        // The item is parsed before it is added, so whatever runs on Add, such as
                        // symbol definition, sees its parsed state.
                        arrayItem.ParseInto(subContext);
                        this.Annotations.Add(arrayItem);
                    }
                    
                }
                
            }
            else
            {
                base.ParseChild(child, context);
            }
            
        }
        
        /// <summary>
        /// This node adds no defaults of its own, so every lookup goes to AstNode.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// The cast throws InvalidCastException for a mismatched type, and NullReferenceException
        /// when a null default is unboxed to a value type.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(Unattached.GetDefaultValue(propertyName)));
        }
        #pragma warning restore 1591
        
        /// <summary>
        /// Writes this node as markup. Example with one annotation: &lt;Unattached ...&gt; then an
        /// indented &lt;Annotations&gt; block holding the annotation, then &lt;/Unattached&gt;;
        /// with no child nodes it collapses to &lt;Unattached ... /&gt;.
        /// </summary>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            
            // HasAnyBimlChildNodes must agree with GetBimlChildFragment, or an element would
            // self-close while children exist, or open with nothing inside.
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", schemaName);
        }
        
        /// <summary>
        /// The Annotations wrapper is written without a namespace, so it takes the default
        /// namespace only when an enclosing element declares one.
        /// </summary>
        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool hasSubNodes = base.GetBimlChildFragment(builder, indentCount);
            // An empty collection writes no wrapper at all, and the result reflects whether the
            // base or the annotations produced anything.
            if ((this.Annotations.Count > 0))
            {
                hasSubNodes = true;
                builder.AppendLine(indentCount, "<Annotations>");
                foreach (AnnotationType item in this.Annotations)
                {
                    item.GetBimlFragment(builder, (indentCount + 1), false);
                }
                
                builder.AppendLine(indentCount, "</Annotations>");
            }
            
            return hasSubNodes;
        }
        
        /// <summary>
        /// True when there is at least one annotation or the base reports child nodes of its own.
        /// </summary>
        public override bool HasAnyBimlChildNodes()
        {
            return ((this.Annotations.Count > 0) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
