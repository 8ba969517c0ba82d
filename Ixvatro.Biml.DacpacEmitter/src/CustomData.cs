/*
 * Represents a CustomData element in the DAC serialization namespace as an AST node with a
 * required Category string, an optional Type string and an ordered list of Metadata children, and
 * keeps the node, its change notifications and its bound XML in step. Parsing reads the two
 * attributes and the Metadatas wrapper into the properties. After that, setters raise change
 * events, and the engine calls EmitXmlForAction or EmitXmlForProperty to patch the bound XElement
 * in place. Changes to the Metadatas collection arrive through NotifyCollectionPropertyChanged,
 * which defines or undefines each Metadata symbol before forwarding the event. The remaining
 * members serve the framework: copying, merging and duplicating, structural comparison, Category
 * validation, JSON and Biml text output, and reflection lookup by parse path.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System.Xml.Linq;
    using System.ComponentModel;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using Ixvatro.Utility.Common;
    using Ixvatro.Flow.FlowFramework.Model;
    using System.Collections;
    using Ixvatro.Utility.Extensions;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Utility.Collections;
    using System.Collections.Specialized;
    using Ixvatro.Utility.Online;
    using System.ComponentModel.Design.Serialization;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Validation;
    using System.Reflection;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Files;
    
    
    
    /// <summary>
    /// Category and Type are plain strings, while Metadatas is a collection created in the
    /// constructor; the XML names each one binds to are given in the AstXNameBinding attributes on
    /// the properties.
    /// </summary>
    public class CustomData : AstNode
    {
        private string _category;
        
        /// <summary>
        /// Starts false, so the first assignment through the notifying path raises a change even
        /// when the value equals the current one, for example null assigned over the initial null.
        /// </summary>
        private bool __isNotFirstSet__category;
        
        /// <summary>
        /// Counts every assignment that passes the read-only check, whether or not the value
        /// changed; Validate reports Category as missing while this is 0, so an explicit null
        /// assignment still satisfies it.
        /// </summary>
        private int _countSetCategory;

        
        private string _type;
        /// <summary>
        /// Becomes true once the setter has changed Type; until then Type_EmitSingletonXml writes
        /// no Type attribute, even if Type is non-null.
        /// </summary>
        private bool _isTypeExplicitlySet;
        
        /// <summary>
        /// Counts accepted Type assignments in the same way as the Category counter.
        /// </summary>
        private int _countSetType;

        
        /// <summary>
        /// Created once in InitializeAstNode with this node as ParentItem; the property has no
        /// setter, so callers change its contents but never the instance.
        /// </summary>
        private Ixvatro.Utility.Collections.VulcanCollection<Metadata> _metadatas;
        
        public CustomData(IFrameworkItem parentItem)
                : 
                base(parentItem)
        {
            // Must run in the constructor so that Metadatas is non-null before parsing, copying or
            // merging adds items.
            this.InitializeAstNode();
        }
        
        [AstXNameBinding("Category", PropertyRole.Attribute, SchemaType.Simple, false)]
        public string Category
        {
            get
            {
                return this._category;
            }

            set
            {
                // When the node is read-only and the global override is off, the write is dropped
                // silently: the value does not change and the assignment does not count toward
                // validation.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    this._countSetCategory++;

                    // With the change infrastructure disabled, the value is stored without events
                    // and without setting the first-set flag, so the next notifying assignment
                    // still raises a change.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._category = value;
                        return;
                    }

                    if (((this._category != value) 
                                || (__isNotFirstSet__category != true)))
                    {
                        __isNotFirstSet__category = true;
                        string oldValue = this._category;
                        this._category = value;
                        // VulcanOnPropertyChanged receives the old and new values and runs before
                        // the notification target is told; the target receives only the property
                        // name.
                        this.VulcanOnPropertyChanged("Category", oldValue, this._category);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Category"));
                        }
                    }
                }
            }
        }

        [AstXNameBinding("Type", PropertyRole.Attribute, SchemaType.Simple, false)]
        public string Type
        {
            get
            {
                return this._type;
            }

            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    this._countSetType++;

                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In both paths the explicit flag is set only when the value differs, so
                        // assigning the value Type already holds leaves the attribute unwritten in
                        // XML.
                        if (this._type != value) { this._isTypeExplicitlySet = true; }
                        this._type = value;
                        return;
                    }

                    // Type has no first-set flag, so assigning the current value, null over null
                    // included, raises no change, unlike Category.
                    if ((this._type != value))
                    {
                        string oldValue = this._type;
                        this._type = value;
                        this._isTypeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Type", oldValue, this._type);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                        }
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Dispatches on the exact, case-sensitive property name; any other name, such as
            // "category", goes to the base lookup.
            if ((propertyName == "Category"))
            {
                return this.Category;
            }
            if ((propertyName == "Type"))
            {
                return this.Type;
            }
            if ((propertyName == "Metadatas"))
            {
                return this.Metadatas;
            }
            return base.GetPropertyValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Metadatas changes are handled here first, so symbols are defined or undefined before
            // the base implementation sees the event.
            if ((propertyName == "Metadatas"))
            {
                this._metadatas_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        private void _metadatas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed and replaced items are undefined first, then added and replaced items are
            // defined; on Replace both loops run, old items before new.
            if (((e.Action == NotifyCollectionChangedAction.Remove) 
                        || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (Metadata removeItem in e.OldItems)
                {
                    removeItem.Undefine();
                }
            }
            if (((e.Action == NotifyCollectionChangedAction.Add) 
                        || (e.Action == NotifyCollectionChangedAction.Replace)))
            {
                foreach (Metadata newItem in e.NewItems)
                {
                    // Sets the mapping's property name to Metadatas before defining the symbol, so
                    // an item that came from elsewhere is mapped under this collection.
                    newItem.XmlMapping.PropertyName = "Metadatas";
                    newItem.DefineSymbol();
                }
            }
            // The change is raised again under the name Metadatas on this node, then forwarded to
            // the notification target if one is attached.
            this.VulcanOnCollectionPropertyChanged("Metadatas", e);
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Metadatas", e);
            }
        }

        [AstXNameBinding("Metadata", PropertyRole.Attribute, SchemaType.Type, true)]
        public Ixvatro.Utility.Collections.VulcanCollection<Metadata> Metadatas
        {
            get
            {
                return this._metadatas;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);
            // When the source is of another type, only the base copy is applied.
            CustomData source = (frameworkItem as CustomData);
            if ((source != null))
            {
                this.Category = source.Category;
                this.Type = source.Type;
                // The source's own Metadata instances are reparented to this node and added here;
                // they are not duplicated.
                foreach (Metadata originalObject in source.Metadatas)
                {
                    originalObject.ParentItem = this;
                    this.Metadatas.Add(originalObject);
                }
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            CustomData source = (frameworkItem as CustomData);
            if ((source != null))
            {
                // When this node is bound to an element, its existing Category and Type attributes
                // are annotated with this node, replacing any earlier item annotation, before the
                // values are assigned. This keeps the attributes pointing at the merge target.
                XElement xObject = (XmlMapping.GetXObject() as XElement);
                XName xName;
                if ((xObject != null))
                {
                    xName = XName.Get("Category");
                    XAttribute attrib = xObject.Attribute(xName);
                    if ((attrib != null))
                    {
                        attrib.RemoveAnnotations<IFrameworkItem>();
                        attrib.AddAnnotation(this);
                    }
                }
                this.Category = source.Category;
                if ((xObject != null))
                {
                    xName = XName.Get("Type");
                    XAttribute attrib = xObject.Attribute(xName);
                    if ((attrib != null))
                    {
                        attrib.RemoveAnnotations<IFrameworkItem>();
                        attrib.AddAnnotation(this);
                    }
                }
                this.Type = source.Type;
                // The collection is merged by position and Name rather than rebuilt, so matching
                // items keep their identity and references.
                this.Metadatas_MergeCollectionProperty(((VulcanCollection<Metadata>)(source.Metadatas)), unboundReferences, mergeBoundXObjects);
            }
        }
        
        /// <summary>
        /// Aligns this list with sourceList in one pass. replaceItemCount starts as the length
        /// difference: positive means items must be inserted, negative means they must be removed.
        /// While it is nonzero, a Name mismatch at the current position triggers an insert or a
        /// removal. Example: this list is [A, C] and the source is [A, B, C], giving 1. A merges; B
        /// does not match C, so a new B is inserted at index 1 and the count drops to 0; then B and
        /// C merge in place.
        /// </summary>
        private void Metadatas_MergeCollectionProperty(VulcanCollection<Metadata> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int replaceItemCount = (sourceList.Count - this.Metadatas.Count);
            int replaceIndex = 0;
            foreach (Metadata currentNode in sourceList)
            {
                // Once replaceItemCount reaches 0, names are no longer compared and items merge
                // purely by position.
                if (((replaceItemCount != 0) 
                            && ((replaceIndex >= this.Metadatas.Count) 
                            || (this.Metadatas[replaceIndex].Name != currentNode.Name))))
                {
                    if ((replaceItemCount > 0))
                    {
                        // The inserted item is a new node of the source item's runtime type, and
                        // the MergeFrom call below fills it.
                        this.Metadatas.Insert(replaceIndex, ((Metadata)(AstNode.InstantiateForMerge(currentNode.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                        replaceItemCount = (replaceItemCount - 1);
                    }
                    else
                    {
                        // Removes items at the current position until one matches the source name
                        // or enough items are gone. For this list [A, B, C] and source [A, C], the
                        // count is -1; at index 1, B is removed and C lines up.
                        while (((replaceItemCount < 0) 
                                    && ((replaceIndex >= this.Metadatas.Count) 
                                    || (this.Metadatas[replaceIndex].Name != currentNode.Name))))
                        {
                            this.Metadatas.RemoveAt(replaceIndex);
                            replaceItemCount = (replaceItemCount + 1);
                        }
                    }
                }
                // An item merges in place only when the runtime types match; otherwise the slot is
                // replaced by a new node of the source type.
                if ((this.Metadatas[replaceIndex].GetType() == currentNode.GetType()))
                {
                    this.Metadatas[replaceIndex].MergeFrom(currentNode, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    Metadata oldItem = this.Metadatas[replaceIndex];
                    this.Metadatas.RemoveAt(replaceIndex);
                    this.Metadatas.Insert(replaceIndex, ((Metadata)(AstNode.InstantiateForMerge(currentNode.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                    this.Metadatas[replaceIndex].MergeFrom(currentNode, unboundReferences, mergeBoundXObjects);
                    // When the Name is the same, references are pointed at the new item. The
                    // references list is copied first because redirecting changes the collection
                    // being iterated.
                    if ((oldItem.Name == currentNode.Name))
                    {
                        foreach (FrameworkItemReference reference in new List<FrameworkItemReference>(oldItem.References))
                        {
                            reference.RedirectReference(this.Metadatas[replaceIndex]);
                        }
                    }
                }
                replaceIndex = (replaceIndex + 1);
            }
            // Items left beyond the last source position are removed from the end. For this list
            // [A, B, C] and source [A, B], the count is still -1 after the loop, and C at index 2
            // is removed.
            while ((replaceItemCount < 0))
            {
                this.Metadatas.RemoveAt(replaceIndex);
                replaceItemCount = (replaceItemCount + 1);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // The base emission runs first. The action's property name then selects one handler,
            // and a Metadatas action is cast to a collection action, which it must be.
            base.EmitXmlForAction(action);
            if ((action.PropertyName == "Category"))
            {
                this.Category_EmitSingletonXml();
            }
            if ((action.PropertyName == "Type"))
            {
                this.Type_EmitSingletonXml();
            }
            if ((action.PropertyName == "Metadatas"))
            {
                this.Metadatas_EmitCollectionXml(((AstEngineCollectionAction)(action)));
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // For Metadatas, the index names the one item whose XML is replaced; for the two
            // attributes the index is not used.
            base.EmitXmlForProperty(propertyName, index);
            if ((propertyName == "Category"))
            {
                this.Category_EmitSingletonXml();
            }
            if ((propertyName == "Type"))
            {
                this.Type_EmitSingletonXml();
            }
            if ((propertyName == "Metadatas"))
            {
                this.Metadatas_EmitCollectionReplaceXml(index);
            }
        }
        
        private void Category_EmitSingletonXml()
        {
            // Does nothing when the node has no bound element. A null Category removes the
            // attribute; any other value, including the empty string, is written.
            XElement parentXElement = (XmlMapping.GetXObject() as XElement);
            if ((parentXElement != null))
            {
                if ((this.Category == null))
                {
                    XAttribute targetAttribute = parentXElement.Attribute(XName.Get("Category"));
                    if ((targetAttribute != null))
                    {
                        targetAttribute.Remove();
                    }
                }
                else
                {
                    XName xName = XName.Get("Category");
                    parentXElement.SetAttributeValue(xName, ((this.Category == null) ? string.Empty : this.Category));
                }
            }
        }
        
        private void Type_EmitSingletonXml()
        {
            // Works like the Category version, except that a non-null Type is written only after
            // the setter has changed it; a null Type always removes the attribute.
            XElement parentXElement = (XmlMapping.GetXObject() as XElement);
            if ((parentXElement != null))
            {
                if ((this.Type == null))
                {
                    XAttribute targetAttribute = parentXElement.Attribute(XName.Get("Type"));
                    if ((targetAttribute != null))
                    {
                        targetAttribute.Remove();
                    }
                }
                else
                {
                    XName xName = XName.Get("Type");
                    if (this._isTypeExplicitlySet)
                    {
                        parentXElement.SetAttributeValue(xName, ((this.Type == null) ? string.Empty : this.Type));
                    }
                }
            }
        }
        
        private void Metadatas_EmitCollectionXml(AstEngineCollectionAction action)
        {
            // The branches test ActionType separately, so at most one runs; action types not
            // listed here emit nothing.
            if ((action.ActionType == ActionType.Add))
            {
                this.Metadatas_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if ((action.ActionType == ActionType.Remove))
            {
                // Each removal targets OldStartingIndex + i against the current list element.
                // Removals run from the last index back to the first, so earlier removals do not
                // shift the targets still to come.
                for (int i = (action.OldItems.Count - 1); (i >= 0); i = (i - 1))
                {
                    this.Metadatas_EmitCollectionRemoveXml(i, action);
                }
                // Once the last item is gone, the empty Metadatas wrapper is removed together with
                // the text before it.
                if ((this.Metadatas.Count == 0))
                {
                    this.RemoveCollectionXmlElement("Metadatas");
                }
            }
            if ((action.ActionType == ActionType.Clear))
            {
                this.Metadatas_EmitCollectionClearXml();
            }
            if ((action.ActionType == ActionType.Move))
            {
                this.Metadatas_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            // Only the item at NewStartingIndex is emitted again.
            if ((action.ActionType == ActionType.Replace))
            {
                this.Metadatas_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        
        /// <summary>
        /// Inserts XML for the item now at index into listElement, then binds the item's mapping to
        /// the inserted node. previousElement is the sibling that XmlEmitter finds for placing the
        /// new node; when none is found, the node is appended to the list element.
        /// </summary>
        private void Metadatas_EmitCollectionAddXml(int index, XElement listElement)
        {
            XElement previousElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            Metadata newItem = this.Metadatas[index];
            XName xName = XName.Get("Metadata", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            newItem.ParentItem = this;
            XObject newXObject = null;
            // An item that already has a bound XPath reuses its XObject, renamed to Metadata in
            // the DAC namespace; otherwise its XML is generated from its Biml text and parsed.
            if ((newItem.XmlMapping.XPath != null))
            {
                newXObject = XmlEmitter.ChangeXObjectName(newItem.XmlMapping.GetXObject(), xName);
            }
            else
            {
                CulturedStringBuilder fragmentBuilder = new CulturedStringBuilder();
                newItem.GetBimlFragment(fragmentBuilder, 0, false);
                XElement fragmentXElement = XElement.Parse(fragmentBuilder.ToString());
                // The fragment is produced without an xmlns attribute, so an unqualified name is
                // moved into the package namespace to match its siblings.
                if (string.IsNullOrWhiteSpace(fragmentXElement.Name.NamespaceName))
                {
                    fragmentXElement.Name = XName.Get(fragmentXElement.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newXObject = fragmentXElement;
            }
            // With no anchor element, the node is appended at the end of the list element, wrapped
            // in indentation text when XmlEmitter can supply it; if the list already has children,
            // a single tab goes before the item.
            if (((previousElement == null) 
                        && (listElement != null)))
            {
                XElement parentElement = listElement;
                bool useTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
                XText outerPadding = ((parentElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, useTabSpacing));
                XText endPadding = XmlEmitter.GetLeftPadding(parentElement, 0, true, useTabSpacing);
                if (((outerPadding != null) 
                            && (endPadding != null)))
                {
                    XElement childXElement = (newXObject as XElement);
                    // For an item with child elements, indentation text is added before each
                    // descendant and after its last node. LINQ to XML clones a text node that
                    // already has a parent, so the one XText instance can be added at several
                    // places.
                    if (((childXElement != null) 
                                && childXElement.HasElements))
                    {
                        XText innerPadding = ((parentElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, false, useTabSpacing));
                        foreach (XElement descendant in childXElement.Descendants())
                        {
                            descendant.AddBeforeSelf(innerPadding);
                        }
                        childXElement.LastNode.AddAfterSelf(innerPadding);
                        parentElement.Add(outerPadding, childXElement, endPadding);
                    }
                    else
                    {
                        parentElement.Add(outerPadding, newXObject, endPadding);
                    }
                }
                else
                {
                    // When no padding is available, the node is appended with no surrounding
                    // whitespace.
                    parentElement.Add(newXObject);
                }
            }
            else if ((previousElement != null))
            {
                // At index 0 the new node goes before the anchor with no added whitespace. At
                // other indexes it goes after the anchor, preceded by the anchor's indentation or,
                // when none is found, by a newline.
                if ((index == 0))
                {
                    previousElement.AddBeforeSelf(newXObject);
                }
                else
                {
                    XText listPadding = XmlEmitter.GetLeftPadding(previousElement, 0, true);
                    if ((listPadding != null))
                    {
                        XElement childXElement = (newXObject as XElement);
                        if (((childXElement != null) 
                                    && childXElement.HasElements))
                        {
                            XText innerPadding = XmlEmitter.GetLeftPadding(previousElement, 0, false);
                            foreach (XElement descendant in childXElement.Descendants())
                            {
                                descendant.AddBeforeSelf(innerPadding);
                            }
                            childXElement.LastNode.AddAfterSelf(innerPadding);
                            previousElement.AddAfterSelf(listPadding, childXElement);
                        }
                        else
                        {
                            previousElement.AddAfterSelf(listPadding, newXObject);
                        }
                    }
                    else
                    {
                        previousElement.AddAfterSelf(new XText(System.Environment.NewLine), newXObject);
                    }
                }
            }
            // Binding the mapping last makes it point at the node that is now in the tree, under
            // the Metadatas property.
            newItem.XmlMapping = new XmlMapping(newXObject, "Metadatas", BimlFile);
        }
        
        private void Metadatas_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            // The wrapper element is obtained by passing both the current count and the number of
            // added items; the new items are then inserted in ascending index order from
            // startingIndex.
            XElement listXElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, "Metadatas", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Metadatas.Count, count);
            for (int i = 0; (i < count); i = (i + 1))
            {
                this.Metadatas_EmitCollectionAddXml((startingIndex + i), listXElement);
            }
        }
        
        private void Metadatas_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            // Does nothing unless the node has a mapping, a file and a bound element with a
            // Metadatas child. The removed element is the one at OldStartingIndex + index in the
            // list's current XML, and whitespace-only text just before it is removed with it.
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement parentXElement = (this.XmlMapping.GetXObject() as XElement);
                if ((parentXElement != null))
                {
                    XElement listXElement = parentXElement.Element(XName.Get("Metadatas", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listXElement != null))
                    {
                        XElement elementToEmit = XmlEmitter.GetTargetCollectionXElement(listXElement, (action.OldStartingIndex + index), true);
                        if ((elementToEmit != null))
                        {
                            XText whitespace = elementToEmit.PreviousNode as XText;
                            while (((whitespace != null) 
                                        && (whitespace.ToString().Trim().Length == 0)))
                            {
                                whitespace.Remove();
                                whitespace = whitespace.PreviousNode as XText;
                            }
                            elementToEmit.Remove();
                        }
                    }
                }
            }
        }
        
        private void Metadatas_EmitCollectionClearXml()
        {
            // Removes the whole Metadatas wrapper in one step; the text nodes around it stay in
            // place.
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement parentXElement = (this.XmlMapping.GetXObject() as XElement);
                if ((parentXElement != null))
                {
                    XElement listElement = parentXElement.Element(XName.Get("Metadatas", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        listElement.Remove();
                    }
                }
            }
        }
        
        private void Metadatas_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement parentXElement = (this.XmlMapping.GetXObject() as XElement);
                if ((parentXElement != null))
                {
                    XElement listElement = parentXElement.Element(XName.Get("Metadatas", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    // Skipped when there is no wrapper, fewer than two items or equal indexes. The
                    // element is detached first, so the remaining indexes cover one fewer element.
                    // In a list of three, moving 0 to 2 removes the first element and adds it
                    // after the one now at index 1; moving 2 to 0 adds it before the one at index
                    // 0.
                    if (((listElement != null) 
                                && ((this.Metadatas.Count > 1) 
                                && (oldIndex != newIndex))))
                    {
                        XElement oldElement = XmlEmitter.GetTargetCollectionXElement(listElement, oldIndex, true);
                        oldElement.Remove();
                        if ((newIndex == (this.Metadatas.Count - 1)))
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, (newIndex - 1), true).AddAfterSelf(oldElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(listElement, newIndex, true).AddBeforeSelf(oldElement);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Swaps the element at index for the XObject already bound to the item now at that
        /// position, renamed to Metadata in the DAC namespace; the item must already carry an XML
        /// mapping.
        /// </summary>
        private void Metadatas_EmitCollectionReplaceXml(int index)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement parentXElement = (this.XmlMapping.GetXObject() as XElement);
                if ((parentXElement != null))
                {
                    XElement listElement = parentXElement.Element(XName.Get("Metadatas", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        XElement elementToReplace = XmlEmitter.GetTargetCollectionXElement(listElement, index, true);
                        Metadata newItem = this.Metadatas[index];
                        XName xName = XName.Get("Metadata", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        newItem.ParentItem = this;
                        XObject newXObject = XmlEmitter.ChangeXObjectName(newItem.XmlMapping.GetXObject(), xName);
                        newItem.XmlMapping = new XmlMapping(newXObject, "Metadatas", BimlFile);
                        elementToReplace.ReplaceWith(newXObject);
                    }
                }
            }
        }
        
        private void RemoveCollectionXmlElement(string propertyName)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement parentXElement = (this.XmlMapping.GetXObject() as XElement);
                if ((parentXElement != null))
                {
                    XElement listElement = parentXElement.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((listElement != null))
                    {
                        // Removes every text node directly before the wrapper, walking back until
                        // it reaches a node that is not text. The previous node is read before
                        // each removal because a detached node has no siblings.
                        XText whitespace = listElement.PreviousNode as XText;
                        while ((whitespace != null))
                        {
                            XText whitespace2 = whitespace.PreviousNode as XText;
                            whitespace.Remove();
                            whitespace = whitespace2;
                        }
                        listElement.Remove();
                    }
                    // If the parent is left with no elements and only whitespace text, its
                    // remaining nodes are cleared so it has no content.
                    if (((parentXElement.HasElements == false) 
                                && parentXElement.Value.IsNullOrWhiteSpace()))
                    {
                        parentXElement.RemoveNodes();
                    }
                }
            }
        }
        
        private void InitializeAstNode()
        {
            this._metadatas = new Ixvatro.Utility.Collections.VulcanCollection<Metadata>() { ParentItem = this, PropertyName = "Metadatas" };
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            // The error fires only if no accepted assignment ever happened: Category set to null
            // passes, while a Category attribute that was never parsed fails.
            if ((this._countSetCategory < 1))
            {
                validationReporter.Report(this, "Category", Ixvatro.Flow.FlowFramework.Severity.Error, ValidationCode.MissingRequiredProperty, string.Concat("Required property \'Category\' was not supplied for \'", this.ItemLabel, "\'."), "Supply a value for \'Category\'.");
            }
        }
        
        public override Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            // Returns a new list with the base nodes first, then the Metadata items in collection
            // order; changing the list does not change Metadatas.
            Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem> itemList = new Ixvatro.Utility.Collections.VulcanCollection<IFrameworkItem>();
            itemList.AddRange(base.DefinedAstNodes());
            if ((this._metadatas != null))
            {
                foreach (Metadata currentNode in this._metadatas)
                {
                    itemList.Add(currentNode);
                }
            }
            return itemList;
        }
        
        public override string GetSchemaLocalName()
        {
            // Uses the local name CustomData only when the parent is a HeaderType and this node is
            // mapped under its CustomDatas property; otherwise the base decides. In that case
            // XmlMapping must be non-null.
            if ((((this.ParentItem is HeaderType) 
                        && (this.XmlMapping.PropertyName == "CustomDatas")) 
                        == true))
            {
                return "CustomData";
            }
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            List<IScopeBoundary> scopeBoundaries = new List<IScopeBoundary>();
            // The only boundary returned is this node's own ScopeBoundary.
            scopeBoundaries.Add(this.ScopeBoundary);
            return scopeBoundaries;
        }

        public override IFrameworkItem Duplicate()
        {
            // Every Duplicate overload ends in the four-argument one; the forms without a parent
            // keep the current parent, and those without a mapping start with an empty one.
            return this.Duplicate(ParentItem);
        }

        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills duplicateMapping with a target for this node and for the
            // items beneath it. This method and DuplicateInto both index the mapping directly, so
            // a missing entry throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base part is copied before the target type is checked, so a wrong target throws
            // ArgumentException only after the base fields are set.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || typeof(CustomData).IsAssignableFrom(targetItem.GetType()) == false))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }

            var typedTarget = ((CustomData)(targetItem));
            typedTarget.Category = this.Category;
            typedTarget.Type = this.Type;
            // Each duplicate Metadata is added to the target before its own contents are filled
            // in, so it is already in the target's list when DuplicateInto runs on it.
            foreach (Metadata originalObject in this.Metadatas)
            {
                var duplicateObject = (Metadata)(duplicateMapping[originalObject]);
                typedTarget.Metadatas.Add(duplicateObject);
                originalObject.DuplicateInto(duplicateObject, duplicateMapping);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node under parentItem that carries only the mapping's property
            // name, which GetSchemaLocalName reads.
            return new CustomData(parentItem)
            {
                XmlMapping = {PropertyName = XmlMapping.PropertyName}
            };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null string property is written as JSON null only when includeNullValues is set;
            // otherwise it is left out. includeLeadingComma is set after each write, so the next
            // field gets a separating comma.
            if ((this.Category != null | includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "category" : "Category", this.Category == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Category.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if ((this.Type != null | includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", this.Type == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Type.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // The Metadatas array is written when it is non-empty or when empty collections are
            // requested. The first element has no leading comma and later ones do; each element
            // writes its fields inside braces, starting with its own comma flag set to false.
            if (includeEmptyCollections || this.Metadatas.Count > 0)
            {
                builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "metadatas" : "Metadatas");
                builder.AppendLine();
                includeLeadingComma = true;
                bool listIncludeCommas = true;
                foreach (Metadata obj in this.Metadatas)
                {
                    builder.AppendFormat("{0}{{ ", listIncludeCommas ? string.Empty : ",");
                    bool includeObjCommas = false;
                    obj.GetJson(builder, ref includeObjCommas, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                    builder.Append(" }");
                    listIncludeCommas = false;
                }
                builder.AppendLine("]");
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Splits the path at the first slash. "Category", "Type" and "Metadatas" resolve to
            // this class's properties, and "Metadatas/Metadata" resolves to the Metadata type.
            // "Metadatas/Metadata/Name" passes "Name" to Metadata's own lookup, and any other path
            // goes to AstNode's lookup.
            int index = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((index < 0))
            {
                if ((input == "Category"))
                {
                    return typeof(CustomData).GetProperty("Category");
                }
                if ((input == "Type"))
                {
                    return typeof(CustomData).GetProperty("Type");
                }
                if ((input == "Metadatas"))
                {
                    return typeof(CustomData).GetProperty("Metadatas");
                }
            }
            else
            {
                string parent = input.Substring(0, index);
                string child = input.Substring((index + 1));
                if ((parent == "Metadatas"))
                {
                    int nextIndex = child.IndexOf("/", System.StringComparison.Ordinal);
                    if ((nextIndex < 0))
                    {
                        if ((child == "Metadata"))
                        {
                            return typeof(Metadata);
                        }
                    }
                    else
                    {
                        parent = child.Substring(0, nextIndex);
                        child = child.Substring((nextIndex + 1));
                        if ((parent == "Metadata"))
                        {
                            return Metadata.GetReflectionInfoFromXmlParsePath(child);
                        }
                    }
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The only property listed as a possible parent is HeaderType.CustomDatas.
            List<PropertyInfo> propertyInfos = new List<PropertyInfo>();
            propertyInfos.Add(typeof(HeaderType).GetProperty("CustomDatas"));
            return propertyInfos;
        }

        public override bool StructureEquals(object value)
        {
            // Any object that is not a CustomData, null included, compares unequal.
            CustomData typedValue = (value as CustomData);
            if ((typedValue == null))
            {
                return false;
            }
            return this.StructureEquals(typedValue);
        }

        private bool StructureEquals(CustomData value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.Category != value.Category))
            {
                return false;
            }
            if ((this.Type != value.Type))
            {
                return false;
            }
            // The Metadata lists must have equal length and match pairwise in order; identical
            // references at a position count as equal without further checks.
            if ((this.Metadatas.Count != value.Metadatas.Count))
            {
                return false;
            }
            for (int i = 0; (i < this.Metadatas.Count); i = (i + 1))
            {
                if ((this.Metadatas[i] != value.Metadatas[i]))
                {
                    // Where the references differ and this side holds null, the lists are unequal.
                    if (((this.Metadatas[i] == null) 
                                || (this.Metadatas[i].StructureEquals((object)(value.Metadatas[i])) == false)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "CustomData";
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        ///   Gets references to items whose symbols are referenced by this item's defined successors.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects the base items first, then each Metadata's items in collection order, into
            // a new list.
            var buffer = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            buffer.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (Metadata node in Metadatas)
            {
                buffer.AddRange(node.GetAllItemsReferencedByDefinedSuccessors());
            }
            return buffer;
        }

        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // Assigns through the setter, so the value counts for validation and raises change
            // events, then annotates the attribute with this node and its property name.
            // Attributes not handled here go to the base parser.
            if ((attribute.Name == (XName)"Category"))
            {
                this.Category = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Category");
                return;
            }
            if ((attribute.Name == (XName)"Type"))
            {
                this.Type = attribute.Value;
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("Type");
                return;
            }
            base.ParseAttribute(attribute, context);
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Only children of the Metadatas wrapper named Metadata in the default namespace
            // become items, and other children of the wrapper are skipped without error. Any other
            // child element goes to the base parser.
            if ((child.Name == XName.Get("Metadatas", context.LanguageSettings.DefaultXmlNamespace)))
            {
                foreach (XElement metadataElement in child.Elements())
                {
                    if ((metadataElement.Name == XName.Get("Metadata", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        Metadata metadataEntry = new Metadata(this);
                        metadataEntry.BimlFile = context.BimlFile;
                        // With rebinding disabled, the new entry keeps whatever XObject its
                        // mapping already holds, or null, instead of binding to metadataElement.
                        metadataEntry.XmlMapping = new XmlMapping((context.DisableXObjectRebinding ? ((metadataEntry.XmlMapping == null ? null : metadataEntry.XmlMapping.GetXObject())) : metadataElement), "Metadatas", context.BimlFile);
                        metadataEntry.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext metadataContext = context.CreateSubContext(metadataElement, metadataEntry);
                        // The entry is parsed in its own sub-context and only then added to
                        // Metadatas.
                        metadataEntry.ParseInto(metadataContext);
                        this.Metadatas.Add(metadataEntry);
                    }
                }
            }
            else
            {
                base.ParseChild(child, context);
            }
        }
        
        /// <summary>
        /// Both attributes default to null, so an unset Category or Type reads as null.
        /// </summary>
        public static string CategoryDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static string TypeDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Category"))
            {
                return CustomData.CategoryDefaultValue;
            }
            if ((propertyName == "Type"))
            {
                return CustomData.TypeDefaultValue;
            }
            // Names other than Category and Type fall back to AstNode's defaults.
            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the untyped default; when T is a non-nullable value type, a null default
            // cannot be unboxed and the cast throws.
            return ((T)(GetDefaultValue(propertyName)));
        }

        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the start tag with its attributes, then either closes it as empty or writes
            // the children and an end tag. The xmlns attribute is added only when
            // includeDefaultNamespace is true.
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            if ((HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, (indentCount + 1));
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Category is always written, as an empty value when null, while Type is written only
            // when non-null; both values are escaped for use in an attribute.
            builder.Append(" Category=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(((this.Category == null) ? string.Empty : this.Category)));
            if ((this.Type != null))
            {
                builder.Append(" Type=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(((this.Type == null) ? string.Empty : this.Type)));
            }
        }

        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Output follows the base's children, and the result is true if either part wrote
            // anything. Each Metadata is written one indent deeper inside a Metadatas wrapper,
            // without a namespace declaration.
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);
            if ((this.Metadatas.Count > 0))
            {
                hasChildren = true;
                builder.AppendLine(indentCount, "<Metadatas>");
                foreach (Metadata child in this.Metadatas)
                {
                    child.GetBimlFragment(builder, (indentCount + 1), false);
                }
                builder.AppendLine(indentCount, "</Metadatas>");
            }
            return hasChildren;
        }

        public override bool HasAnyBimlChildNodes()
        {
            // Must agree with GetBimlChildFragment, so that GetBimlFragment never writes an open
            // tag with no children.
            return ((this.Metadatas.Count > 0) || base.HasAnyBimlChildNodes());
        }
    }
}
