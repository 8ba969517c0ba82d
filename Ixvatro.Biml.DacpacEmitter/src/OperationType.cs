/*
 * Models one operation entry as a node in an XML-backed tree. The node has three string attributes
 * (Name, Key, ChangeDateTime) and an ordered collection of OperationTypeProperty children. Values
 * enter through ParseAttribute and ParseChild, or through the property setters. Each setter counts
 * its calls for Validate and raises change notifications. The EmitXml methods respond to those
 * notifications by patching the bound XElement in place, so the stored markup follows the
 * in-memory values. The node can also be written out fresh as Biml text or JSON, and compared,
 * copied, merged or duplicated. Collection markup sits under a Properties wrapper element in the
 * DAC serialization namespace.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System.Xml.Linq;
    using Ixvatro;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Extensions;
    using Ixvatro.Utility.Files;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Tuples;
    using Ixvatro.Utility.Xml;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Collections.Specialized;
    using Ixvatro.Utility.Common;
    
    /// <summary>
    /// A tree node whose child elements, apart from those handled by the base class, are the
    /// Property entries held in Properties. Each scalar has the same triple of fields: a value, a
    /// first-set flag and a set counter. The flag forces the first notifying set to raise events.
    /// The counter is read only by Validate.
    /// </summary>
    public class OperationType : AstNode
    {
        private string _name;
        
        /// <summary>
        /// Stays false until the first set that goes through change notification. Because of it,
        /// the very first assignment raises events even when the value equals the current one, for
        /// example assigning null over the initial null.
        /// </summary>
        private bool __isNotFirstSet__name;
        
        /// <summary>
        /// Counts every accepted set, including sets that store an unchanged value and sets taken
        /// on the fast path. Sets refused on a read-only node are not counted. Validate treats a
        /// count of zero as "Name was never supplied".
        /// </summary>
        private int _countSetName;
        
        private string _key;
        
        /// <summary>
        /// Same role as the Name flag: it makes the first notifying set of Key raise events.
        /// </summary>
        private bool __isNotFirstSet__key;
        
        /// <summary>
        /// Set counter for Key, read by Validate in the same way as the Name counter.
        /// </summary>
        private int _countSetKey;
        
        private string _changeDateTime;
        
        /// <summary>
        /// First-set flag for ChangeDateTime, with the same role as the Name flag.
        /// </summary>
        private bool __isNotFirstSet__changeDateTime;
        
        /// <summary>
        /// Set counter for ChangeDateTime, read by Validate.
        /// </summary>
        private int _countSetChangeDateTime;
        
        /// <summary>
        /// Created once in InitializeAstNode and never reassigned, because Properties exposes only
        /// a getter. Callers change the contents, not the instance.
        /// </summary>
        private VulcanCollection<OperationTypeProperty> _properties;
        
        public OperationType(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // Runs before any parsing or setter call, so Properties is never null on a constructed
            // node.
            this.InitializeAstNode();
        }
        
        /// <summary>
        /// Bound to an XML attribute named Name, holding a single value rather than a collection.
        /// </summary>
        [AstXNameBinding("Name", PropertyRole.Singleton, SchemaType.Attribute, false)]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                // On a read-only node the assignment is silently dropped unless the global
                // override flag is on. A dropped assignment also leaves the counter unchanged.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems
                            || (this.IsAstNodeReadOnly == false)))
                {
                    // The count is taken before the fast-path check, so Validate still sees
                    // assignments made while the change infrastructure is disabled.
                    this._countSetName++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // On the fast path the value is stored without raising events and without
                        // setting the first-set flag. The next notifying set will therefore raise
                        // events even if it assigns the same value.
                        this._name = value;
                        return;
                    }
                    // String inequality compares values, not references. Assigning an equal string
                    // after the first set is counted but raises nothing.
                    if (((this._name != value) 
                                || (this.__isNotFirstSet__name == false)))
                    {
                        this.__isNotFirstSet__name = true;
                        string old_name = this._name;
                        this._name = value;
                        // The node's own change event receives the old and new values. The
                        // external notification target below is told only the property names.
                        this.VulcanOnPropertyChanged("Name", old_name, this._name);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            // Name is the only one of the three scalars that also announces
                            // ScopedName and ItemLabel to the target.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Name"));
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScopedName"));
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ItemLabel"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Follows the same gate, counter, fast path and first-set rule as Name, but announces only
        /// Key.
        /// </summary>
        [AstXNameBinding("Key", PropertyRole.Singleton, SchemaType.Attribute, false)]
        public string Key
        {
            get
            {
                return this._key;
            }
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems
                            || (this.IsAstNodeReadOnly == false)))
                {
                    this._countSetKey++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._key = value;
                        return;
                    }
                    if (((this._key != value) 
                                || (this.__isNotFirstSet__key == false)))
                    {
                        this.__isNotFirstSet__key = true;
                        string old_key = this._key;
                        this._key = value;
                        this.VulcanOnPropertyChanged("Key", old_key, this._key);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Key"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Held as raw text. Neither the setter nor ParseAttribute parses or checks it as a date.
        /// </summary>
        [AstXNameBinding("ChangeDateTime", PropertyRole.Singleton, SchemaType.Attribute, false)]
        public string ChangeDateTime
        {
            get
            {
                return this._changeDateTime;
            }
            set
            {
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems
                            || (this.IsAstNodeReadOnly == false)))
                {
                    this._countSetChangeDateTime++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        this._changeDateTime = value;
                        return;
                    }
                    if (((this._changeDateTime != value) 
                                || (this.__isNotFirstSet__changeDateTime == false)))
                    {
                        this.__isNotFirstSet__changeDateTime = true;
                        string old_changeDateTime = this._changeDateTime;
                        this._changeDateTime = value;
                        this.VulcanOnPropertyChanged("ChangeDateTime", old_changeDateTime, this._changeDateTime);
                        if ((this.PropertyChangeNotificationTarget != null))
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ChangeDateTime"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The collection bound to the Property child elements. It has no setter; changes made
        /// through its methods reach the node through NotifyCollectionPropertyChanged.
        /// </summary>
        [AstXNameBinding("Property", PropertyRole.Singleton, SchemaType.Element, true)]
        public VulcanCollection<OperationTypeProperty> Properties
        {
            get
            {
                return this._properties;
            }
        }
        
        /// <summary>
        /// Looks up a value by the C# property name through a fixed chain of string comparisons.
        /// Names it does not know go to the base class. For "Properties" it returns the same
        /// collection object this node holds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if ((propertyName == "Name"))
            {
                return this.Name;
            }
            if ((propertyName == "Key"))
            {
                return this.Key;
            }
            if ((propertyName == "ChangeDateTime"))
            {
                return this.ChangeDateTime;
            }
            if ((propertyName == "Properties"))
            {
                return this.Properties;
            }
            return base.GetPropertyValue(propertyName);
        }
        
        /// <summary>
        /// Collection events for "Properties" are handled here first, then every event, including
        /// those for other names, is passed on to the base class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if ((propertyName == "Properties"))
            {
                this._properties_CollectionChanged(sender, e);
            }
            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        
        /// <summary>
        /// Runs for each change to Properties. New items are tagged with the collection name first,
        /// then the event is raised on this node and forwarded to the notification target.
        /// </summary>
        private void _properties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace carry new items. Remove, Move and Reset events skip the tagging
            // and are only forwarded.
            if (((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) 
                        || (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)))
            {
                System.Collections.IList addedItems = e.NewItems;
                int index;
                // Each added item's mapping is given the property name "Properties".
                // XmlMapping.PropertyName is the value that decides which collection an item
                // belongs to in GetSchemaLocalName-style lookups.
                for (index = 0; (index < addedItems.Count); index = (index + 1))
                {
                    ((IXObjectMappingProvider)(((IFrameworkItem)(addedItems[index])))).XmlMapping.PropertyName = "Properties";
                }
            }
            // Listeners on this node are notified before the external target.
            this.VulcanOnCollectionPropertyChanged("Properties", e);
            if ((this.PropertyChangeNotificationTarget != null))
            {
                this.PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Properties", e);
            }
        }
        
        /// <summary>
        /// Copies only when the source is an OperationType; any other source gets just the
        /// base-class copy. Scalars go through the setters, so they count for Validate and raise
        /// events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);
            OperationType source = (frameworkItem as OperationType);
            if ((source != null))
            {
                this.Name = source.Name;
                this.Key = source.Key;
                this.ChangeDateTime = source.ChangeDateTime;
                OperationTypeProperty item0;
                // The source's own item objects are re-parented to this node and appended, not
                // cloned. Items already present here are kept, so the result is the old items
                // followed by the source's items.
                using (System.Collections.Generic.IEnumerator<OperationTypeProperty> enumerator0 = source.Properties.GetEnumerator())
                {
                    for (
                    ; enumerator0.MoveNext(); 
                    )
                    {
                        item0 = enumerator0.Current;
                        item0.ParentItem = this;
                        this.Properties.Add(item0);
                    }
                }
            }
        }
        
        /// <summary>
        /// Brings this node's values in line with another OperationType while keeping its own
        /// markup. For each attribute the XML annotation is rebound to this node before the value
        /// is assigned, and then the collection is aligned item by item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            OperationType source = (frameworkItem as OperationType);
            if ((source != null))
            {
                // Null when this node has no bound element. In that case the annotation steps are
                // skipped and only the values are assigned.
                XElement xObject = (this.XmlMapping.GetXObject() as XElement);
                XName xName = XName.Get("Name");
                if ((xObject != null))
                {
                    XAttribute xFrameworkItemAttribute = xObject.Attribute(xName);
                    if ((xFrameworkItemAttribute != null))
                    {
                        // RemoveAnnotations with a type removes every IFrameworkItem annotation,
                        // so the attribute is left pointing only at this node.
                        xFrameworkItemAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xFrameworkItemAttribute.AddAnnotation(this);
                    }
                }
                this.Name = source.Name;
                // The same rebind-then-assign sequence is repeated for Key and then
                // ChangeDateTime.
                xName = XName.Get("Key");
                if ((xObject != null))
                {
                    XAttribute xFrameworkItemAttribute = xObject.Attribute(xName);
                    if ((xFrameworkItemAttribute != null))
                    {
                        xFrameworkItemAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xFrameworkItemAttribute.AddAnnotation(this);
                    }
                }
                this.Key = source.Key;
                xName = XName.Get("ChangeDateTime");
                if ((xObject != null))
                {
                    XAttribute xFrameworkItemAttribute = xObject.Attribute(xName);
                    if ((xFrameworkItemAttribute != null))
                    {
                        xFrameworkItemAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                        xFrameworkItemAttribute.AddAnnotation(this);
                    }
                }
                this.ChangeDateTime = source.ChangeDateTime;
                // The collection is merged last, after all three scalars are in place.
                this.Properties_MergeCollectionProperty(source.Properties, unboundReferences, mergeBoundXObjects);
            }
        }
        
        /// <summary>
        /// Aligns Properties with sourceList by position. childrenToChange is the length
        /// difference. A positive value inserts fresh items at the front, one per source item until
        /// the difference is used up. A negative value removes targets at index 0. Example with
        /// source length 3 and target length 1: new items are inserted at 0 and 1, and the original
        /// target ends up at index 2, merged with the last source item.
        /// </summary>
        private void Properties_MergeCollectionProperty(VulcanCollection<OperationTypeProperty> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            int childrenToChange = (sourceList.Count - this.Properties.Count);
            int xPathIndex = 0;
            OperationTypeProperty target;
            foreach (OperationTypeProperty source in sourceList)
            {
                if ((childrenToChange != 0))
                {
                    // Each insert uses a new instance of the source item's runtime type and uses
                    // up one unit of the difference. That instance is then filled by the MergeFrom
                    // call below.
                    if ((0 < childrenToChange))
                    {
                        // Insert a target into the parent at index
                        this.Properties.Insert(xPathIndex, ((OperationTypeProperty)(AstNode.InstantiateForMerge(source.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                        childrenToChange = (childrenToChange - 1);
                    }
                    else
                    {
                        // Remove targets from the parent at index
                        for (
                        ; (childrenToChange < 0); 
                        )
                        {
                            this.Properties.RemoveAt(xPathIndex);
                            childrenToChange = (childrenToChange + 1);
                        }
                    }
                }
                // The runtime types must match exactly; a subclass does not count. On a match the
                // existing child is merged in place, which keeps its markup binding.
                if ((this.Properties[xPathIndex].GetType() == source.GetType()))
                {
                    this.Properties[xPathIndex].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                else
                {
                    // On a type mismatch the child is replaced by a new instance of the source's
                    // type, which is then filled by MergeFrom.
                    this.Properties.RemoveAt(xPathIndex);
                    this.Properties.Insert(xPathIndex, ((OperationTypeProperty)(AstNode.InstantiateForMerge(source.GetType(), this, null, this.ForceDisableIncrementalChangeTracking))));
                    this.Properties[xPathIndex].MergeFrom(source, unboundReferences, mergeBoundXObjects);
                }
                xPathIndex = (xPathIndex + 1);
            }
            // Reached with a negative count only when sourceList is empty, since the loop body
            // never ran. Every target is then removed at index 0. Example: 0 sources and 2 targets
            // remove both.
            for (
            ; (childrenToChange < 0); 
            )
            {
                // Remove a target from the parent at index
                this.Properties.RemoveAt(xPathIndex);
                childrenToChange = (childrenToChange + 1);
            }
        }
        
        /// <summary>
        /// Applies one engine action to the markup after the base class has handled its own part.
        /// Scalars rewrite their attribute. For Properties the action must be an
        /// AstEngineCollectionAction, because it is cast without a check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            base.EmitXmlForAction(action);
            if ((action.PropertyName == "Name"))
            {
                this.Name_EmitSingletonXml();
            }
            if ((action.PropertyName == "Key"))
            {
                this.Key_EmitSingletonXml();
            }
            if ((action.PropertyName == "ChangeDateTime"))
            {
                this.ChangeDateTime_EmitSingletonXml();
            }
            if ((action.PropertyName == "Properties"))
            {
                this.Properties_EmitCollectionXml(((AstEngineCollectionAction)(action)));
            }
        }
        
        /// <summary>
        /// Re-emits one property by name. For Properties the element at index is treated as a
        /// replacement, not an insertion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            base.EmitXmlForProperty(propertyName, index);
            if ((propertyName == "Name"))
            {
                this.Name_EmitSingletonXml();
            }
            if ((propertyName == "Key"))
            {
                this.Key_EmitSingletonXml();
            }
            if ((propertyName == "ChangeDateTime"))
            {
                this.ChangeDateTime_EmitSingletonXml();
            }
            if ((propertyName == "Properties"))
            {
                this.Properties_EmitCollectionReplaceXml(index);
            }
        }
        
        /// <summary>
        /// Writes Name into the bound element's attribute and does nothing when no element is
        /// bound. A null Name removes the attribute. Any other value creates the attribute or
        /// overwrites it through SetAttributeValue, so an empty string leaves an empty attribute.
        /// </summary>
        private void Name_EmitSingletonXml()
        {
            XElement xElement = (this.XmlMapping.GetXObject() as XElement);
            if ((xElement != null))
            {
                if ((this.Name == null))
                {
                    XAttribute xAttribute = xElement.Attribute(XName.Get("Name"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                    return;
                }
                XName xName = XName.Get("Name");
                xElement.SetAttributeValue(xName, (this.Name == null ? string.Empty : this.Name.ToString()));
            }
        }
        
        /// <summary>
        /// Same rule as Name_EmitSingletonXml: null removes the Key attribute, and any other value
        /// writes it.
        /// </summary>
        private void Key_EmitSingletonXml()
        {
            XElement xElement = (this.XmlMapping.GetXObject() as XElement);
            if ((xElement != null))
            {
                if ((this.Key == null))
                {
                    XAttribute xAttribute = xElement.Attribute(XName.Get("Key"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                    return;
                }
                XName xName = XName.Get("Key");
                xElement.SetAttributeValue(xName, (this.Key == null ? string.Empty : this.Key.ToString()));
            }
        }
        
        /// <summary>
        /// Same rule for ChangeDateTime: null removes the attribute, and any other value is written
        /// as it stands.
        /// </summary>
        private void ChangeDateTime_EmitSingletonXml()
        {
            XElement xElement = (this.XmlMapping.GetXObject() as XElement);
            if ((xElement != null))
            {
                if ((this.ChangeDateTime == null))
                {
                    XAttribute xAttribute = xElement.Attribute(XName.Get("ChangeDateTime"));
                    if ((xAttribute != null))
                    {
                        xAttribute.Remove();
                    }
                    return;
                }
                XName xName = XName.Get("ChangeDateTime");
                xElement.SetAttributeValue(xName, (this.ChangeDateTime == null ? string.Empty : this.ChangeDateTime.ToString()));
            }
        }
        
        /// <summary>
        /// Dispatches on the collection action type. The checks are separate if statements, but an
        /// action has one type, so exactly one branch runs.
        /// </summary>
        private void Properties_EmitCollectionXml(AstEngineCollectionAction action)
        {
            if ((action.ActionType == ActionType.Add))
            {
                this.Properties_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
            }
            if ((action.ActionType == ActionType.Remove))
            {
                int indexCounter;
                // Removal runs from the last removed item down to the first, so removing one
                // element does not shift the positions still to be removed. Example:
                // OldStartingIndex 2 with 3 old items removes the elements at 4, 3 and then 2.
                for (indexCounter = (action.OldItems.Count - 1); (indexCounter >= 0); indexCounter = (indexCounter - 1))
                {
                    this.Properties_EmitCollectionRemoveXml(indexCounter, action);
                }
                // Once the collection is empty, the Properties wrapper element itself is removed
                // too.
                if ((this.Properties.Count == 0))
                {
                    RemoveCollectionXmlElement("Properties");
                }
            }
            if ((action.ActionType == ActionType.Clear))
            {
                this.Properties_EmitCollectionClearXml();
            }
            if ((action.ActionType == ActionType.Move))
            {
                this.Properties_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
            }
            if ((action.ActionType == ActionType.Replace))
            {
                // Only the position at NewStartingIndex is re-emitted, whatever the number of new
                // items.
                this.Properties_EmitCollectionReplaceXml(action.NewStartingIndex);
            }
        }
        
        /// <summary>
        /// Writes the item at index into the markup: an item already bound to markup has its
        /// element renamed into the package namespace and reused, otherwise its markup is built,
        /// parsed, and given the package namespace when it has none.
        /// </summary>
        private void Properties_EmitCollectionAddXml(int index, XElement listElement)
        {
            // The anchor element for position index inside listElement. The branches below take a
            // null anchor to mean "append at the end of listElement".
            XElement appendToElement = XmlEmitter.GetTargetCollectionXElement(listElement, index, false);
            OperationTypeProperty newProperties = this.Properties[index];
            // Every emitted item is named Property in the DAC serialization namespace, whatever
            // name its own markup had.
            XName xName = XName.Get("Property", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            // Parenting is set before the markup is built, so the item's fragment and its name
            // lookup see this node as parent.
            newProperties.ParentItem = this;
            XObject newPropertiesXObject;
            // A non-null XPath means the item is already bound to markup, so that node is renamed
            // and reused instead of being serialized again.
            if ((newProperties.XmlMapping.XPath != null))
            {
                newPropertiesXObject = XmlEmitter.ChangeXObjectName(newProperties.XmlMapping.GetXObject(), xName);
            }
            else
            {
                CulturedStringBuilder bimlBuilder = new CulturedStringBuilder();
                // The item is written at indent 0 without an xmlns declaration. Its elements
                // therefore parse with no namespace, and only the root is moved into the DAC
                // namespace below.
                newProperties.GetBimlFragment(bimlBuilder, 0, false);
                XElement newPropertiesXElement = XElement.Parse(bimlBuilder.ToString());
                if (string.IsNullOrWhiteSpace(newPropertiesXElement.Name.NamespaceName))
                {
                    newPropertiesXElement.Name = XName.Get(newPropertiesXElement.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                }
                newPropertiesXObject = newPropertiesXElement;
            }
            // There is no anchor, so the item is appended as the last child of the wrapper.
            if (((appendToElement == null) 
                        && (listElement != null)))
            {
                XElement collectionParentElement = listElement;
                // Tab or space indentation is detected from the existing wrapper, so the added
                // text matches it.
                bool usingTabs = XmlEmitter.UsesTabSpacing(collectionParentElement);
                // If the wrapper already holds nodes, a single tab is placed before the new item.
                // Otherwise the padding is computed one level deeper than the wrapper. The right
                // padder, at the wrapper's own level, keeps the closing tag aligned.
                XText collectionLeftPadder = ((collectionParentElement.Nodes().Count() > 0) 
                            ? new XText("\t") : XmlEmitter.GetLeftPadding(collectionParentElement, 1, true, usingTabs));
                XText collectionRightPadder = XmlEmitter.GetLeftPadding(collectionParentElement, 0, true, usingTabs);
                // Padding is added only when both sides could be computed; otherwise the item is
                // appended bare.
                if (((collectionLeftPadder != null) 
                            && (collectionRightPadder != null)))
                {
                    XElement xElement = (newPropertiesXObject as XElement);
                    if (((xElement != null) 
                                && xElement.HasElements))
                    {
                        // For items with nested elements, a padding node is placed before every
                        // descendant and after the last child node, so the inner lines are
                        // indented.
                        XText paddingForDescendants = ((collectionParentElement.Nodes().Count() > 0) 
                                    ? new XText("\t") : XmlEmitter.GetLeftPadding(collectionParentElement, 1, false, usingTabs));
                        System.Collections.Generic.IEnumerable<XElement> descendants = xElement.Descendants();
                        foreach (XElement xNode in descendants)
                        {
                            xNode.AddBeforeSelf(paddingForDescendants);
                        }
                        xElement.LastNode.AddAfterSelf(paddingForDescendants);
                        collectionParentElement.Add(collectionLeftPadder, xElement, collectionRightPadder);
                    }
                    else
                    {
                        collectionParentElement.Add(collectionLeftPadder, newPropertiesXObject, collectionRightPadder);
                    }
                }
                else
                {
                    collectionParentElement.Add(newPropertiesXObject);
                }
            }
            else if ((appendToElement != null))
            {
                // At index 0 the item goes directly in front of the anchor, and no padding is
                // added.
                if ((index == 0))
                {
                    appendToElement.AddBeforeSelf(newPropertiesXObject);
                }
                else
                {
                    // At any other index the item goes after the anchor, preceded by padding
                    // derived from the anchor's own indentation.
                    XText applyToLeft = XmlEmitter.GetLeftPadding(appendToElement, 0, true);
                    if ((applyToLeft != null))
                    {
                        XElement xElement = (newPropertiesXObject as XElement);
                        if (((xElement != null) 
                                    && xElement.HasElements))
                        {
                            XText paddingForDescendants = XmlEmitter.GetLeftPadding(appendToElement, 0, false);
                            System.Collections.Generic.IEnumerable<XElement> descendants = xElement.Descendants();
                            foreach (XElement xNode in descendants)
                            {
                                xNode.AddBeforeSelf(paddingForDescendants);
                            }
                            xElement.LastNode.AddAfterSelf(paddingForDescendants);
                            appendToElement.AddAfterSelf(applyToLeft, xElement);
                        }
                        else
                        {
                            appendToElement.AddAfterSelf(applyToLeft, newPropertiesXObject);
                        }
                    }
                    else
                    {
                        // If no padding could be derived, a plain line break separates the item
                        // from the anchor.
                        appendToElement.AddAfterSelf(new XText(System.Environment.NewLine), newPropertiesXObject);
                    }
                }
            }
            // The item is rebound to the node just placed, so later value changes on the item
            // patch this markup.
            newProperties.XmlMapping = new XmlMapping(newPropertiesXObject, "Properties", this.BimlFile);
        }
        
        /// <summary>
        /// Fetches the Properties wrapper through GetListElement, passing the new total count and
        /// the number added. The items are then emitted one at a time in ascending order, for
        /// example startingIndex 3 with count 2 emits 3 and then 4. Ascending order means each
        /// insert can anchor on the one placed before it.
        /// </summary>
        private void Properties_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
        {
            XElement listElement = XmlEmitter.GetListElement(this.XmlMapping, this.BimlFile, "Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02", this.Properties.Count, count);
            int indexCounter;
            for (indexCounter = 0; (indexCounter < count); indexCounter = (indexCounter + 1))
            {
                this.Properties_EmitCollectionAddXml((startingIndex + indexCounter), listElement);
            }
        }
        
        private void Properties_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
        {
            // Removal needs both a markup mapping and a file. Without either, or without a bound
            // element or wrapper, nothing happens.
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement xElement = (this.XmlMapping.GetXObject() as XElement);
                if ((xElement != null))
                {
                    XElement nestedCollectionWrapperElement = xElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((nestedCollectionWrapperElement != null))
                    {
                        // The element's position is the action's starting index plus the offset
                        // passed in by the descending loop in Properties_EmitCollectionXml.
                        XElement listElement = XmlEmitter.GetTargetCollectionXElement(nestedCollectionWrapperElement, (action.OldStartingIndex + index), true);
                        if ((listElement != null))
                        {
                            // Whitespace-only text directly in front of the element is removed
                            // before the element itself, so its indentation does not remain as a
                            // blank gap.
                            XText prevNode = listElement.PreviousNode as XText;
                            while (((prevNode != null) 
                                        && (prevNode.ToString().Trim().Length == 0)))
                            {
                                prevNode.Remove();
                                prevNode = prevNode.PreviousNode as XText;
                            }
                            listElement.Remove();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Clearing removes the whole Properties wrapper element together with every item element
        /// in it.
        /// </summary>
        private void Properties_EmitCollectionClearXml()
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement xElement = (this.XmlMapping.GetXObject() as XElement);
                if ((xElement != null))
                {
                    XElement nestedCollectionWrapperElement = xElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((nestedCollectionWrapperElement != null))
                    {
                        nestedCollectionWrapperElement.Remove();
                    }
                }
            }
        }
        
        /// <summary>
        /// Moves one item element within the wrapper. Nothing happens when there is no wrapper,
        /// when fewer than two items exist, or when the two positions are equal.
        /// </summary>
        private void Properties_EmitCollectionMoveXml(int oldIndex, int newIndex)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement xElement = (this.XmlMapping.GetXObject() as XElement);
                if ((xElement != null))
                {
                    XElement nestedCollectionWrapperElement = xElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if (((nestedCollectionWrapperElement != null) 
                                && ((this.Properties.Count > 1) 
                                && (oldIndex != newIndex))))
                    {
                        // The element is detached first, so the remaining elements are numbered as
                        // if it were gone.
                        XElement moveElement = XmlEmitter.GetTargetCollectionXElement(nestedCollectionWrapperElement, oldIndex, true);
                        moveElement.Remove();
                        // A move to the last position inserts after the element now at newIndex -
                        // 1, because position newIndex no longer exists once the element is
                        // detached. Example: with 3 items, moving 0 to 2 detaches the first
                        // element and places it after the element now at index 1. Any other target
                        // is inserted in front of the element now at newIndex.
                        if ((newIndex == (this.Properties.Count - 1)))
                        {
                            XmlEmitter.GetTargetCollectionXElement(nestedCollectionWrapperElement, (newIndex - 1), true).AddAfterSelf(moveElement);
                        }
                        else
                        {
                            XmlEmitter.GetTargetCollectionXElement(nestedCollectionWrapperElement, newIndex, true).AddBeforeSelf(moveElement);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The current item's markup is renamed into the package namespace, rebound, and swapped for
        /// the element at index; the item must already have a markup node.
        /// </summary>
        private void Properties_EmitCollectionReplaceXml(int index)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement xElement = (this.XmlMapping.GetXObject() as XElement);
                if ((xElement != null))
                {
                    XElement nestedCollectionWrapperElement = xElement.Element(XName.Get("Properties", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((nestedCollectionWrapperElement != null))
                    {
                        // The element currently at index inside the wrapper; it is swapped out
                        // below.
                        XElement listElement = XmlEmitter.GetTargetCollectionXElement(nestedCollectionWrapperElement, index, true);
                        OperationTypeProperty items = this.Properties[index];
                        XName xName = XName.Get("Property", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                        items.ParentItem = this;
                        XObject itemsXObject = XmlEmitter.ChangeXObjectName(items.XmlMapping.GetXObject(), xName);
                        // The mapping is pointed at the renamed node before the swap, so the item
                        // is already bound when the node enters the tree.
                        items.XmlMapping = new XmlMapping(itemsXObject, "Properties", this.BimlFile);
                        listElement.ReplaceWith(itemsXObject);
                    }
                }
            }
        }
        
        /// <summary>
        /// Removes the named wrapper element from the bound element, together with every text node
        /// directly in front of it.
        /// </summary>
        private void RemoveCollectionXmlElement(string propertyName)
        {
            if (((this.XmlMapping != null) 
                        && (this.BimlFile != null)))
            {
                XElement xElement = (this.XmlMapping.GetXObject() as XElement);
                if ((xElement != null))
                {
                    XElement nestedCollectionWrapperElement = xElement.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
                    if ((nestedCollectionWrapperElement != null))
                    {
                        // Iterate until there are no more padding nodes between the previous non-whitespace node and the list element
                        XText prevNode = nestedCollectionWrapperElement.PreviousNode as XText;
                        while ((prevNode != null))
                        {
                            // The previous sibling is read before the current node is removed,
                            // because a removed node has no siblings to step back through.
                            XText recedingPrevNode = prevNode.PreviousNode as XText;
                            prevNode.Remove();
                            prevNode = recedingPrevNode;
                        }
                        nestedCollectionWrapperElement.Remove();
                    }
                    // If nothing is left but whitespace, the element is emptied entirely, so it
                    // has no stray text.
                    if (((xElement.HasElements == false) 
                                && StringChecker.IsNullOrWhiteSpace(xElement.Value)))
                    {
                        xElement.RemoveNodes();
                    }
                }
            }
        }
        
        /// <summary>
        /// Gives the collection its owner and the name "Properties", which is the same name the
        /// change and emit handlers in this class match on.
        /// </summary>
        private void InitializeAstNode()
        {
            this._properties = new VulcanCollection<OperationTypeProperty>();
            this._properties.ParentItem = this;
            this._properties.PropertyName = "Properties";
        }
        
        /// <summary>
        /// Reports one error for each of Name, Key and ChangeDateTime that was never set. This
        /// checks the set counters, not the values, so an explicit null still counts as supplied.
        /// Example: markup with Name and Key but no ChangeDateTime attribute yields a single error,
        /// for ChangeDateTime.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);
            if ((this._countSetName < 1))
            {
                validationReporter.Report(this, "Name", Severity.Error, ValidationCode.RequiredPropertyNotSet, ("Required property \'Name\' was not supplied for \'" + (this.ItemLabel + "\'.")), "Supply a value for \'Name\'.");
            }
            if ((this._countSetKey < 1))
            {
                validationReporter.Report(this, "Key", Severity.Error, ValidationCode.RequiredPropertyNotSet, ("Required property \'Key\' was not supplied for \'" + (this.ItemLabel + "\'.")), "Supply a value for \'Key\'.");
            }
            if ((this._countSetChangeDateTime < 1))
            {
                validationReporter.Report(this, "ChangeDateTime", Severity.Error, ValidationCode.RequiredPropertyNotSet, ("Required property \'ChangeDateTime\' was not supplied for \'" + (this.ItemLabel + "\'.")), "Supply a value for \'ChangeDateTime\'.");
            }
        }
        
        /// <summary>
        /// Returns the base class's defined nodes followed by each item in Properties. The items'
        /// own children are not added here.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> myDefinedNodes = new VulcanCollection<IFrameworkItem>();
            myDefinedNodes.AddRange(base.DefinedAstNodes());
            if ((this._properties != null))
            {
                OperationTypeProperty item0;
                using (System.Collections.Generic.IEnumerator<OperationTypeProperty> enumerator0 = this._properties.GetEnumerator())
                {
                    for (
                    ; enumerator0.MoveNext(); 
                    )
                    {
                        item0 = enumerator0.Current;
                        myDefinedNodes.Add(item0);
                    }
                }
            }
            return myDefinedNodes;
        }
        
        /// <summary>
        /// Picks the element name from where the node sits. Under an OperationsType, a mapping
        /// property name of "OperationChildren" gives "Operation" and "Operations" gives
        /// "Operations". Any other placement uses the base name. GetBimlFragment writes this name
        /// as the tag.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (((this.ParentItem is OperationsType) 
                        && (this.XmlMapping.PropertyName == "OperationChildren")))
            {
                return "Operation";
            }
            if (((this.ParentItem is OperationsType) 
                        && (this.XmlMapping.PropertyName == "Operations")))
            {
                return "Operations";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Only this node's own scope boundary is returned.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            System.Collections.Generic.List<IScopeBoundary> boundaries = new System.Collections.Generic.List<IScopeBoundary>();
            boundaries.Add(this.ScopeBoundary);
            return boundaries;
        }
        
        /// <summary>
        /// The Duplicate overloads all end in the four-argument form. The parent defaults to the
        /// current parent, and the mapping defaults to an empty dictionary.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }
        
        public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills duplicateMapping with a target for each source node.
            // DuplicateInto indexes that mapping directly, so a missing entry for this node or any
            // item throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// Fills an existing target node from this one. The base class runs first, then the target
        /// must be an OperationType or a subclass; null or any other type throws ArgumentException.
        /// Scalars are assigned through the setters, so the target's counters see them.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (((targetItem == null) 
                        || (typeof(OperationType).IsAssignableFrom(targetItem.GetType()) == false)))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            OperationType ttargetItem = ((OperationType)(targetItem));
            ttargetItem.Name = this.Name;
            ttargetItem.Key = this.Key;
            ttargetItem.ChangeDateTime = this.ChangeDateTime;
            OperationTypeProperty item0;
            using (System.Collections.Generic.IEnumerator<OperationTypeProperty> enumerator0 = this.Properties.GetEnumerator())
            {
                for (
                ; enumerator0.MoveNext(); 
                )
                {
                    item0 = enumerator0.Current;
                    // Each item's pre-made duplicate is added to the target first and then filled
                    // recursively from the original item.
                    IFrameworkItem Duplicated0 = duplicateMapping[item0];
                    ttargetItem.Properties.Add(((OperationTypeProperty)(Duplicated0)));
                    item0.DuplicateInto(Duplicated0, duplicateMapping);
                }
            }
        }
        
        /// <summary>
        /// Creates an empty node under the given parent that carries over only the mapping's
        /// PropertyName. GetSchemaLocalName can therefore give the same element name before any
        /// values are copied.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new OperationType(parentItem) {
                    XmlMapping = {
                            PropertyName = this.XmlMapping.PropertyName}};
        }
        
        /// <summary>
        /// Appends this node's fields as JSON members after the base class's members, using
        /// includeLeadingComma to place the separators. Null scalars are left out unless
        /// includeNullValues is set. Example: with Name "A", Key null, the flag false and nulls
        /// excluded, only "Name": "A" is written, and the flag becomes true.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if (((this.Name != null) 
                        || includeNullValues))
            {
                // String values are JSON-escaped and quoted. A null included because of
                // includeNullValues is written as the bare literal null.
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "name" : "Name"), (this.Name == null ? "null" : "\"" + (this.Name.ToString()).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (((this.Key != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "key" : "Key"), (this.Key == null ? "null" : "\"" + (this.Key.ToString()).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            if (((this.ChangeDateTime != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "changeDateTime" : "ChangeDateTime"), (this.ChangeDateTime == null ? "null" : "\"" + (this.ChangeDateTime.ToString()).JsonEscape() + "\""));
                includeLeadingComma = true;
            }
            // The array is written when it has items or when includeEmptyCollections is set, so an
            // empty list can appear as an empty array.
            if ((includeEmptyCollections || (this.Properties.Count > 0)))
            {
                builder.AppendFormat("{0}\"{1}\": [", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "properties" : "Properties"));
                builder.AppendLine();
                includeLeadingComma = true;
                bool firstInCollection = true;
                OperationTypeProperty item0;
                using (System.Collections.Generic.IEnumerator<OperationTypeProperty> enumerator0 = this.Properties.GetEnumerator())
                {
                    for (
                    ; enumerator0.MoveNext(); 
                    )
                    {
                        item0 = enumerator0.Current;
                        // Each item is wrapped in braces and preceded by a comma except the first.
                        // Its own leading-comma flag starts false because it opens a fresh object.
                        builder.AppendFormat("{0}{{ ", (firstInCollection ? string.Empty : ","));
                        bool innerIncludeLeadingComma = false;
                        item0.GetJson(builder, ref innerIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                        builder.Append(" }");
                        firstInCollection = false;
                    }
                }
                builder.AppendLine("]");
            }
        }
        
        /// <summary>
        /// Resolves a slash-separated markup path to reflection data using ordinal searches. A
        /// single segment naming one of the four properties returns its PropertyInfo.
        /// "Properties/Property" returns the OperationTypeProperty type. "Properties/Property/Name"
        /// hands "Name" to OperationTypeProperty. Every other path goes to AstNode.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            int indexSeparator = input.IndexOf("/", System.StringComparison.Ordinal);
            if ((indexSeparator < 0))
            {
                if ((input == "Name"))
                {
                    return typeof(OperationType).GetProperty("Name");
                }
                if ((input == "Key"))
                {
                    return typeof(OperationType).GetProperty("Key");
                }
                if ((input == "ChangeDateTime"))
                {
                    return typeof(OperationType).GetProperty("ChangeDateTime");
                }
                if ((input == "Properties"))
                {
                    return typeof(OperationType).GetProperty("Properties");
                }
            }
            else
            {
                // Only the first segment is consumed here; the rest is parsed by the next level.
                string currentParseArea = input.Substring(0, indexSeparator);
                string remainder = input.Substring((indexSeparator + 1));
                if ((currentParseArea == "Properties"))
                {
                    int subIndexSeparator = remainder.IndexOf("/", System.StringComparison.Ordinal);
                    if ((subIndexSeparator < 0))
                    {
                        if ((remainder == "Property"))
                        {
                            return typeof(OperationTypeProperty);
                        }
                    }
                    else
                    {
                        currentParseArea = remainder.Substring(0, subIndexSeparator);
                        remainder = remainder.Substring((subIndexSeparator + 1));
                        if ((currentParseArea == "Property"))
                        {
                            return OperationTypeProperty.GetReflectionInfoFromXmlParsePath(remainder);
                        }
                    }
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }
        
        /// <summary>
        /// Lists OperationChildren on OperationsType as the only property that can hold this node.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new System.Collections.Generic.IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            System.Collections.Generic.List<PropertyInfo> properties = new System.Collections.Generic.List<PropertyInfo>();
            properties.Add(typeof(OperationsType).GetProperty("OperationChildren"));
            return properties;
        }
        
        /// <summary>
        /// Returns false for null or for any object that is not an OperationType, before any field
        /// is compared.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            OperationType objValue = (value as OperationType);
            return ((objValue != null) 
                        && this.StructureEquals(objValue));
        }
        
        /// <summary>
        /// The comparison runs in order: base fields, the three strings by value, then the item
        /// count, then the items by position. The same items in a different order are not equal.
        /// </summary>
        private bool StructureEquals(OperationType value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            if ((this.Name != value.Name))
            {
                return false;
            }
            if ((this.Key != value.Key))
            {
                return false;
            }
            if ((this.ChangeDateTime != value.ChangeDateTime))
            {
                return false;
            }
            if ((this.Properties.Count != value.Properties.Count))
            {
                return false;
            }
            int index;
            for (index = 0; (index < this.Properties.Count); index = (index + 1))
            {
                // Pairs that the != operator reports as equal pass without a deep check. Otherwise
                // a null left item fails, and any other pair is compared with StructureEquals.
                if ((this.Properties[index] != value.Properties[index]))
                {
                    if (((this.Properties[index] == null) 
                                || (this.Properties[index].StructureEquals(value.Properties[index]) == false)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// A fixed type label that hides the base class's static property of the same name.
        /// </summary>
        public new static string FriendlyTypeNameStatic
        {
            get
            {
                return "OperationType";
            }
        }
        
        /// <summary>
        /// The instance form returns the static label, so every OperationType reports the same
        /// name.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        
        /// <summary>
        /// Returns the base class's references followed by each Properties item's references,
        /// concatenated in collection order without removing duplicates.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Tuple<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, string, Ixvatro.Flow.FlowFramework.Model.IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            System.Collections.Generic.List<Tuple<IFrameworkItem, string, IReferenceableItem>> target = new System.Collections.Generic.List<Tuple<IFrameworkItem, string, IReferenceableItem>>();
            target.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            foreach (OperationTypeProperty item in this.Properties)
            {
                target.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
            }
            return target;
        }
        
        /// <summary>
        /// Matches attributes with no namespace, in the order ChangeDateTime, Key, Name. The value
        /// goes through the setter, so it counts for Validate. The attribute is then annotated with
        /// this node and the property name. Unmatched attributes go to the base class.
        /// </summary>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if ((attribute.Name == ((XName)("ChangeDateTime"))))
            {
                this.ChangeDateTime = attribute.Value;
                // The annotations let code that starts from the attribute find the owning node and
                // property, as MergeFrom does when it rebinds them.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("ChangeDateTime");
            }
            else
            {
                if ((attribute.Name == ((XName)("Key"))))
                {
                    this.Key = attribute.Value;
                    attribute.AddAnnotation(this);
                    attribute.AddAnnotation("Key");
                }
                else
                {
                    if ((attribute.Name == ((XName)("Name"))))
                    {
                        this.Name = attribute.Value;
                        attribute.AddAnnotation(this);
                        attribute.AddAnnotation("Name");
                    }
                    else
                    {
                        base.ParseAttribute(attribute, context);
                    }
                }
            }
        }
        
        /// <summary>
        /// Only a Properties wrapper in the language's default namespace is handled here, and only
        /// its Property children in that namespace become items. Other children of the wrapper are
        /// skipped without a report. Anything else goes to the base class.
        /// </summary>
        protected override void ParseChild(XElement child, ParserContext context)
        {
            if ((child.Name == XName.Get("Properties", context.LanguageSettings.DefaultXmlNamespace)))
            {
                System.Collections.Generic.IEnumerable<XElement> elements = child.Elements();
                foreach (XElement xNode in elements)
                {
                    if ((xNode.Name == XName.Get("Property", context.LanguageSettings.DefaultXmlNamespace)))
                    {
                        OperationTypeProperty collectionItems = new OperationTypeProperty(this);
                        collectionItems.BimlFile = context.BimlFile;
                        // The item is bound to its source element, unless rebinding is disabled,
                        // in which case it keeps whatever node its own mapping already holds.
                        collectionItems.XmlMapping = new XmlMapping((context.DisableXObjectRebinding ? ((collectionItems.XmlMapping == null) ? null : collectionItems.XmlMapping.GetXObject()) : xNode), "Properties", context.BimlFile);
                        collectionItems.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
                        ParserContext childContext = context.CreateSubContext(xNode, collectionItems);
                        // The item is fully parsed before it is added, so the Add notification and
                        // the tagging handler see a populated item.
                        collectionItems.ParseInto(childContext);
                        this.Properties.Add(collectionItems);
                    }
                }
            }
            else
            {
                base.ParseChild(child, context);
            }
        }
        
        /// <summary>
        /// Required properties have no default, so each of the three default getters returns null.
        /// </summary>
        public static string NameDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        public static string KeyDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        public static string ChangeDateTimeDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Maps a property name to its default and sends unknown names to AstNode.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "Name"))
            {
                return NameDefaultValue;
            }
            if ((propertyName == "Key"))
            {
                return KeyDefaultValue;
            }
            if ((propertyName == "ChangeDateTime"))
            {
                return ChangeDateTimeDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }
        
        /// <summary>
        /// The object result is cast to T. Casting the null defaults to a non-nullable value type
        /// throws, so T should be a reference or nullable type for these three names.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(GetDefaultValue(propertyName)));
        }
        
        /// <summary>
        /// Writes this node as Biml text: the opening tag using GetSchemaLocalName, the attributes,
        /// and an optional xmlns for the DAC namespace. With no child content it self-closes.
        /// Otherwise the children go one indent deeper and a closing tag follows. Example: with no
        /// items and no base children this gives one self-closing line.
        /// </summary>
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
            }
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }
        
        /// <summary>
        /// All three attributes are always written, escaped, and a null becomes an empty value.
        /// This differs from the singleton emitters, which remove the attribute when the value is
        /// null.
        /// </summary>
        public override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            builder.Append(" Name=\"{0}\"", UnencodedXml.EscapeXmlAttribute((this.Name == null ? string.Empty : this.Name.ToString())));
            builder.Append(" Key=\"{0}\"", UnencodedXml.EscapeXmlAttribute((this.Key == null ? string.Empty : this.Key.ToString())));
            builder.Append(" ChangeDateTime=\"{0}\"", UnencodedXml.EscapeXmlAttribute((this.ChangeDateTime == null ? string.Empty : this.ChangeDateTime.ToString())));
        }
        
        /// <summary>
        /// Base children come first, then a Properties wrapper containing each item one level
        /// deeper. No wrapper is written for an empty list. The return value tells the caller
        /// whether anything was written.
        /// </summary>
        public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool childNodes = base.GetBimlChildFragment(builder, indentCount);
            if ((this.Properties.Count > 0))
            {
                childNodes = true;
                builder.AppendLine(indentCount, "<Properties>");
                OperationTypeProperty item0;
                using (System.Collections.Generic.IEnumerator<OperationTypeProperty> enumerator0 = this.Properties.GetEnumerator())
                {
                    for (
                    ; enumerator0.MoveNext(); 
                    )
                    {
                        item0 = enumerator0.Current;
                        item0.GetBimlFragment(builder, (indentCount + 1), false);
                    }
                }
                builder.AppendLine(indentCount, "</Properties>");
            }
            return childNodes;
        }
        
        /// <summary>
        /// Tests the same conditions that GetBimlChildFragment writes for, so GetBimlFragment
        /// self-closes only when no child content exists.
        /// </summary>
        public override bool HasAnyBimlChildNodes()
        {
            return ((this.Properties.Count > 0) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
