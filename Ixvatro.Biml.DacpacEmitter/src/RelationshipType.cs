/*
 * Keeps a named model node's ordered list of Entry children in step with the XML element it is
 * bound to. Entries arrive through ParseChild or through copy and merge. Collection changes are
 * stamped with the "Entries" property name and forwarded, and engine actions are turned into
 * matching edits (add, remove, move, replace) on the bound XElement. Duplication, JSON output,
 * markup generation, reference gathering and structural comparison each call the base class first
 * and then walk Entries in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Text;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Collections;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Utility.Tuples;
using Ixvatro.Flow.FlowFramework.Engine.Binding;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
public class RelationshipType : NamedItem 
{
    /// <summary>
    /// Created by InitializeAstNode during construction, with this node as parent and "Entries" as
    /// the property name that collection events report.
    /// </summary>
    private VulcanCollection<Entry> _entries;
    #region Constructor/Clone
    public RelationshipType(IFrameworkItem parentItem) : base(parentItem) 
    {
        // Must run before anything reads Entries, because that getter returns the field directly
        // with no lazy creation.
        InitializeAstNode();
    }
    
    
    #endregion // Constructors
    [AstXNameBinding("Entry", PropertyRole.Child, SchemaType.Explicit, true)]
    public VulcanCollection<Entry> Entries { get { return _entries; } }
    
    /// <summary>
    /// Name-based property lookup: only "Entries" is answered here, and every other name falls
    /// through to the base class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
        switch (propertyName)
        {   
            case "Entries":
                return this.Entries;
        }

        return base.GetPropertyValue(propertyName);
    }

    /// <summary>
    /// Entries changes go to the local handler first, and then base is called for every property
    /// name, Entries included.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
    {
        switch (propertyName)
        {   
            case "Entries":
                this._entries_CollectionChanged(sender, e);
                break;
        }

        base.NotifyCollectionPropertyChanged(sender, propertyName, e);
    }

    private void _entries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Only Add and Replace carry new items, so only those tag each incoming item's mapping
        // with "Entries". Remove, Move and Reset leave the items alone.
        if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
        {
            foreach (IFrameworkItem item in e.NewItems)
            {
                item.XmlMapping.PropertyName = "Entries";
            }
        }
        // Raises the local notification, then forwards to the notification target only when one is
        // set.
        this.VulcanOnCollectionPropertyChanged("Entries", e);

        this.PropertyChangeNotificationTarget?.NotifyCollectionPropertyChanged(this, "Entries", e);
    }
    #region Merge Methods
    
    /// <summary>
    /// After the base copy, the source's Entry instances themselves are reparented to this node and
    /// appended after any entries already present. They are not duplicated, and nothing here
    /// removes them from the source.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
    {
        base.CopyFrom(frameworkItem, unboundReferences);
        // When the source is not a RelationshipType, only the base copy takes effect.
        var sourceObject = frameworkItem as RelationshipType;
        if (sourceObject != null)
        {
            foreach (var item in sourceObject.Entries)
            {
                item.ParentItem = this;
                this.Entries.Add(item);
            }
                
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
        base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
        var sourceObject = frameworkItem as RelationshipType;
        if (sourceObject != null)
        {
            this.Entries_MergeCollectionProperty(sourceObject.Entries, unboundReferences, mergeBoundXObjects);
        }
    }

    /// <summary>
    /// Aligns the target list to the source list by position. With a positive count difference,
    /// fresh instances are inserted at the front positions before merging, so existing entries
    /// shift toward the end. For source 3 and target [a], the steps are insert at 0, insert at 1,
    /// then a merges with source[2]. With a negative difference, surplus entries are removed from
    /// index 0 at the first item, so for source 2 and target 5 the last two old entries survive.
    /// </summary>
    private void Entries_MergeCollectionProperty(VulcanCollection<Entry> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
        var countDifference = sourceList.Count - this.Entries.Count;
        var collectionIndex = 0;
        foreach (var item in sourceList)
        {
            if (countDifference > 0)
            {
                this.Entries.Insert(collectionIndex, (Entry)AstNode.InstantiateForMerge(item.GetType(), this, null, this.ForceDisableIncrementalChangeTracking));
                countDifference--;
            }
            else if (countDifference < 0)
            {
                while (countDifference < 0)
                {
                    this.Entries.RemoveAt(collectionIndex);
                    countDifference++;
                }
            }
            // An entry of the same runtime type is merged in place. Otherwise it is replaced by a
            // new instance of the source item's type, which is then merged.
            if (this.Entries[collectionIndex].GetType() == item.GetType())
            {
                this.Entries[collectionIndex].MergeFrom(item, unboundReferences, mergeBoundXObjects);
            }
            else
            {
                this.Entries.RemoveAt(collectionIndex);
                this.Entries.Insert(collectionIndex, (Entry)AstNode.InstantiateForMerge(item.GetType(), this, null, this.ForceDisableIncrementalChangeTracking));
                this.Entries[collectionIndex].MergeFrom(item, unboundReferences, mergeBoundXObjects);
            }
            collectionIndex++;
        }
        // Still negative only when the source was empty and the loop never ran. It then removes at
        // index 0 until the target is empty.
        for (; countDifference < 0; countDifference++)
        {
            this.Entries.RemoveAt(collectionIndex);
        }
    }
    
    #endregion Merge Methods

    #region XMLBinding

    /// <summary>
    /// Base handles its own properties first. An Entries action is always a collection action, so
    /// the cast holds.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void EmitXmlForAction(AstEnginePropertyAction action)
    {
        base.EmitXmlForAction(action);
        switch (action.PropertyName)
        {
            case "Entries":
                this.Entries_EmitCollectionXml((AstEngineCollectionAction)action);
                break;
        }  
    }

    /// <summary>
    /// Re-emitting a single Entries position is done by swapping the element at that index.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void EmitXmlForProperty(string propertyName, int index)
    {
        base.EmitXmlForProperty(propertyName, index);
        switch (propertyName)
        {
            case "Entries":
                this.Entries_EmitCollectionReplaceXml(index);
                break;
        }  
    }

    /// <summary>
    /// Each action type is checked separately, and at most one matches a given action.
    /// </summary>
    private void Entries_EmitCollectionXml(AstEngineCollectionAction action)
    {
        if (action.ActionType == ActionType.Add)
        {
            this.Entries_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
        }

        if (action.ActionType == ActionType.Remove)
        {
            // Walks the removed items from last to first, at OldStartingIndex plus offset.
            // Removing the higher positions first keeps the lower ones pointing at the right
            // elements.
            for (int itemIndex = action.OldItems.Count - 1; itemIndex >= 0; itemIndex--)
            {
                this.Entries_EmitCollectionRemoveXml(itemIndex, action);
            }

            // Once the list is empty, the "Entries" child element and its leading text are removed
            // from this node's markup.
            if (this.Entries.Count == 0)
            {
                this.RemoveCollectionXmlElement("Entries");
            }
        }

        if (action.ActionType == ActionType.Clear)
        {
            this.Entries_EmitCollectionClearXml();
        }

        if (action.ActionType == ActionType.Move)
        {
            this.Entries_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
        }

        if (action.ActionType == ActionType.Replace)
        {
            this.Entries_EmitCollectionReplaceXml(action.NewStartingIndex);
        }
    }

    private void Entries_EmitCollectionAddXml(int index)
    {
        XElement wrapperElement = null;
        Entry item = this.Entries[index];
        XName localParentName = XName.Get("Entry");
        item.ParentItem = this;
        XObject xObject = null;

        // An entry that already has markup keeps its XObject, renamed to "Entry". Otherwise its
        // markup is generated from the model.
        if (item.XmlMapping.XPath != null)
        {
            xObject = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), localParentName);
        }
        else
        {
            var builder = new Ixvatro.Utility.Common.CulturedStringBuilder();
            item.GetBimlFragment(builder, 0, false);

            // An entry with no existing markup is serialized and reparsed. An element without a
            // namespace is moved into the package namespace so that it matches
            // its siblings in the file.
            var itemXml = XElement.Parse(builder.ToString());
            if (string.IsNullOrWhiteSpace(itemXml.Name.NamespaceName))
            {
                itemXml.Name = XName.Get(itemXml.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            }

            xObject = itemXml;
        }

        // When this node is bound to markup, the new element is appended as the last child of this
        // node's element.
        if (wrapperElement == null && this.XmlMapping.XPath != null)
        {
            var thisXml = (XElement)this.XmlMapping.GetXObject();
            thisXml.Add(xObject);
        }
        else if(wrapperElement != null)
        {
            if (index == 0)
            {
                wrapperElement.AddBeforeSelf(xObject);
            }
            else
            {
                var leftPadding = XmlEmitter.GetLeftPadding(wrapperElement, 0, true);

                if (leftPadding != null)
                {
                    var itemElement = xObject as XElement;

                    if (itemElement != null && itemElement.HasElements)
                    {
                        var rightPadding = XmlEmitter.GetLeftPadding(wrapperElement, 0, false);

                        foreach (var childElement in itemElement.Descendants())
                        {
                            childElement.AddBeforeSelf(rightPadding);
                        }

                        itemElement.LastNode.AddAfterSelf(rightPadding);

                        wrapperElement.AddAfterSelf(leftPadding, itemElement);
                    }
                    else
                    {
                        wrapperElement.AddAfterSelf(leftPadding, xObject);
                    }
                }
                else
                {
                    wrapperElement.AddAfterSelf(new XText(Environment.NewLine), xObject);
                }
            }
        }

        // Rebinds the entry to the node just placed, so later remove, move and replace steps find
        // it.
        item.XmlMapping = new XmlMapping(xObject, "Entries", this.BimlFile);
    }

    /// <summary>
    /// Emits one add per item in ascending index order. Each add reads Entries[index], so the
    /// collection must already hold the added items.
    /// </summary>
    private void Entries_EmitCollectionAddWithWrapperXml(int startingIndex, int count)
    {
        for (int itemOffset = 0; itemOffset < count; itemOffset++)
        {
            this.Entries_EmitCollectionAddXml(startingIndex + itemOffset);
        }
    }

    /// <summary>
    /// Does nothing unless this node is bound to markup and belongs to a file.
    /// </summary>
    private void Entries_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action)
    {
        if (this.XmlMapping != null && this.BimlFile != null)
        {
            var thisXml = this.XmlMapping.GetXObject() as XElement;

            if (thisXml != null)
            {
                var collectionElement = thisXml;

                if (collectionElement != null)
                {
                    // The position is the removed block's OldStartingIndex plus the item's offset
                    // within that block.
                    var removeElement = XmlEmitter.GetTargetCollectionXElement(collectionElement, action.OldStartingIndex + index, true);

                    if (removeElement != null)
                    {
                        // The whitespace-only text node just before the element goes with it, so
                        // removed entries do not leave blank indentation behind.
                        var previousWhitespaceNode = removeElement.PreviousNode as XText;
                        while (previousWhitespaceNode != null && previousWhitespaceNode.ToString().Trim().Length == 0)
                        {
                            previousWhitespaceNode.Remove();
                            previousWhitespaceNode = previousWhitespaceNode.PreviousNode as XText;
                        }

                        removeElement.Remove();
                    }
                }
            }
        }
    }

    private void Entries_EmitCollectionClearXml()
    {
        if (this.XmlMapping != null && this.BimlFile != null)
        {
            var thisXml = this.XmlMapping.GetXObject() as XElement;
        }
    }

    /// <summary>
    /// Skipped for a single entry or an unchanged index, since then there is nothing to reorder.
    /// </summary>
    private void Entries_EmitCollectionMoveXml(int oldIndex, int newIndex)
    {
        if (this.XmlMapping != null && this.BimlFile != null)
        {
            var thisXml = this.XmlMapping.GetXObject() as XElement;

            if (thisXml != null)
            {
                var collectionElement = thisXml;

                if (collectionElement != null && this.Entries.Count > 1 && oldIndex != newIndex)
                {
                    var targetElement = XmlEmitter.GetTargetCollectionXElement(collectionElement, oldIndex, true);

                    // After removal there is one fewer element, so a move to the last position
                    // cannot find an element at newIndex. It is placed after element newIndex-1
                    // instead. For example, moving 0 to 2 in three entries removes the first
                    // element and then adds it after the element now at 1.
                    targetElement.Remove();

                    if (newIndex == this.Entries.Count-1)
                    {
                        XmlEmitter.GetTargetCollectionXElement(collectionElement, newIndex-1, true).AddAfterSelf(targetElement);
                    }
                    else
                    {
                        // Any other target goes before the element currently at newIndex. For
                        // example, moving 2 to 0 puts the removed third element before the first.
                        XmlEmitter.GetTargetCollectionXElement(collectionElement, newIndex, true).AddBeforeSelf(targetElement);
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Requires the entry at index to already have markup, because its existing XObject is renamed
    /// to the namespaced "Entry" and swapped into place.
    /// </summary>
    private void Entries_EmitCollectionReplaceXml(int index)
    {
        if (this.XmlMapping != null && this.BimlFile != null)
        {
            var thisXml = this.XmlMapping.GetXObject() as XElement;

            if (thisXml != null)
            {
                var collectionElement = thisXml;

                if (collectionElement != null)
                {
                    var replaceElement = XmlEmitter.GetTargetCollectionXElement(collectionElement, index, true);
                    Entry item = this.Entries[index];
                    XName localParentName = XName.Get("Entry", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
                    item.ParentItem = this;
                    var xObject = XmlEmitter.ChangeXObjectName(item.XmlMapping.GetXObject(), localParentName);
                    // The mapping is updated before the swap, so the entry points at the node that
                    // ends up in the document.
                    item.XmlMapping = new XmlMapping(xObject, "Entries", this.BimlFile);

                    replaceElement.ReplaceWith(xObject);
                }
            }
        }
    }

    /// <summary>
    /// Looks for a child named after the property in the package namespace, not for the entry
    /// elements themselves.
    /// </summary>
    private void RemoveCollectionXmlElement(string propertyName)
    {
        if (this.XmlMapping != null && this.BimlFile != null)
        {
            var thisXml = this.XmlMapping.GetXObject() as XElement;

            if (thisXml != null)
            {
                var collectionElement = thisXml.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));

                if (collectionElement != null)
                {
                    // Every consecutive text node directly before the collection element is
                    // removed along with it.
                    var previousWhitespaceNode = collectionElement.PreviousNode as XText;
                    while (previousWhitespaceNode != null)
                    {
                        var nextPreviousWhitespaceNode = previousWhitespaceNode.PreviousNode as XText;
                        previousWhitespaceNode.Remove();
                        previousWhitespaceNode = nextPreviousWhitespaceNode;
                    }

                    collectionElement.Remove();
                }

                // When only whitespace text is left, the element is emptied so that it serializes
                // as a self-closing element.
                if (!thisXml.HasElements && thisXml.Value.IsNullOrWhiteSpace())
                {
                    thisXml.RemoveNodes();
                }
            }
        }
    }

    #endregion // XMLBinding

    private void InitializeAstNode()
    {
        this._entries = new VulcanCollection<Entry> { ParentItem = this, PropertyName = "Entries" };
    }

    /// <summary>
    /// Builds a new collection on each call, with the base nodes first and then the entries in list
    /// order.
    /// </summary>
    public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
    {
        var returnCollection = new VulcanCollection<IFrameworkItem>();
        returnCollection.AddRange(base.DefinedAstNodes());
        if (this._entries != null) foreach (var item in this._entries) { returnCollection.Add(item); }
        return returnCollection;
    }

    public override string GetSchemaLocalName()
    {
		// Named "Relationship" when it sits in an ElementType's Relationships collection. Every
		// other placement uses the base name.
		if(this.ParentItem is ElementType && this.XmlMapping.PropertyName == "Relationships")
        {
            return "Relationship";
        }
        else
        {
            return base.GetSchemaLocalName();
        }
    }
    /// <summary>
    /// The only scope boundary reported is this node's own.
    /// </summary>
    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
        return new List<IScopeBoundary> { this.ScopeBoundary };
    }
    /// <summary>
    /// All overloads funnel into the two-argument form, with the current parent and a new mapping
    /// as defaults.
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
        // The code expects this call to have put this node and every entry into the mapping. The
        // dictionary is then indexed directly, and a missing key throws KeyNotFoundException.
        SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
        this.DuplicateInto(duplicateMapping[this], duplicateMapping);
        return duplicateMapping[this];
    }
    /// <summary>
    /// The base copy runs before the type check. A null target or one that is not a
    /// RelationshipType then throws ArgumentException.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        base.DuplicateInto(targetItem, duplicateMapping);
        
        if(targetItem == null || !(typeof(RelationshipType).IsAssignableFrom(targetItem.GetType())))
        {
            throw new ArgumentException("Provided target node is not of the correct type.");
        }

        var castTargetItem = (RelationshipType) targetItem;
        // Each entry's duplicate is added to the target's list first and then filled recursively,
        // which keeps the entry order.
        foreach (var item in this.Entries)
        {
            var newNode = duplicateMapping[item];
            castTargetItem.Entries.Add((Entry)newNode);
            item.DuplicateInto(newNode, duplicateMapping);
        }
        
    }
    /// <summary>
    /// Creates an empty node that keeps only the mapping's property name, so GetSchemaLocalName
    /// picks the same element name.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
        return new RelationshipType(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName } };
    }
    /// <summary>
    /// The array is written when it has items or when empty collections are requested. The key is
    /// "entries" when camelCaseNames is set and "Entries" otherwise.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
        base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        
        if (includeEmptyCollections || this.Entries.Count > 0)
        {
            builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "entries" : "Entries");
            builder.AppendLine();

            // Properties written after this array need a leading comma, so the caller's flag is
            // set to true.
            includeLeadingComma = true;
            var leadingCommaForCollectionItem = true;
            foreach (var item in this.Entries)
            {
                // Every item except the first gets a leading comma, and each item is wrapped in
                // braces. Two entries therefore produce "{ ... }" followed by ",{ ... }" before
                // "]".
                builder.AppendFormat("{0}{{ ", leadingCommaForCollectionItem ? string.Empty : ",");
                // Each item starts its own property list with no leading comma.
                var includeCommaForCollectionItem = false;
                item.GetJson(builder, ref includeCommaForCollectionItem, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                builder.Append(" }");
                leadingCommaForCollectionItem = false;
            }

            builder.AppendLine("]");
        }
    }
    /// <summary>
    /// Only the exact path "Entries" resolves to the Entries property here. Any other path is
    /// passed to NamedItem.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
        if (-1 == input.IndexOf("/", StringComparison.Ordinal) && input == "Entries")
        {
            return typeof(RelationshipType).GetProperty("Entries");
        }

        return NamedItem.GetReflectionInfoFromXmlParsePath(input);
    }
    /// <summary>
    /// ElementType.Relationships is the only parent property listed.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
        return new List<PropertyInfo> { typeof(ElementType).GetProperty("Relationships") };
    }
    #region DiffCompare Methods

    /// <summary>
    /// Any value that is not a RelationshipType, null included, compares as unequal.
    /// </summary>
    public override bool StructureEquals(object value)
    {
        var testItem = value as RelationshipType;
        return testItem != null && this.StructureEquals(testItem);
    }

    private bool StructureEquals(RelationshipType value)
    {
        if (!base.StructureEquals(value))
        {
            return false;
        }
        
        // Lists of different lengths are unequal. Equal-length lists are compared position by
        // position, and the same instance at a position counts as equal without a deeper check.
        if(this.Entries.Count != value.Entries.Count) return false; 
        for(int collectionIndex = 0; collectionIndex < this.Entries.Count; collectionIndex++)
        {
            if(this.Entries[collectionIndex] != value.Entries[collectionIndex])
            {
                // A null on this side facing a different value fails. Otherwise the entry's own
                // StructureEquals decides.
                if (this.Entries[collectionIndex] == null || !this.Entries[collectionIndex].StructureEquals(value.Entries[collectionIndex])) return false;
            }
        }
        
        return true;
    }

    #endregion // DiffCompare
    #region Helper Methods

    public static string FriendlyTypeNameStatic
    {
        get
        {
            return "RelationshipType";
        }
    }
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName
    {
        get
        {
            return FriendlyTypeNameStatic;
        }
    }
    #endregion // Helper Methods
    /// <summary>
    /// Collects the base results first, then each entry's results in list order.
    /// </summary>
    public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
    {
        var returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
        returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
        foreach(var item in this.Entries)
        {
            returnValue.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
        }
        return returnValue;
    }
    protected override void ParseChild(XElement child, ParserContext context)
    {
        // Custom strongly typed child parsing for the Entries node (handles differing xml names for this collection)
        var localName = XName.Get("Entry", context.LanguageSettings.DefaultXmlNamespace);
        // Only children named "Entry" in the language's default namespace become entries. All
        // other children are parsed by the base class.
        if (child.Name == localName)
        {
            var astNode = new Entry(this);
            astNode.BimlFile = context.BimlFile;
            // When rebinding is disabled, the new entry's own mapping object is used instead of
            // the parsed child element.
            astNode.XmlMapping = new XmlMapping(
                context.DisableXObjectRebinding
                    ? astNode.XmlMapping?.GetXObject()
                    : child,
                "Entries",
                context.BimlFile);

            astNode.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;

            var entriesContext = context.CreateSubContext(child, astNode);
            // The entry is parsed completely in its own subcontext before it is added. The
            // collection-change handlers therefore see a finished entry.
            astNode.ParseInto(entriesContext);
            this.Entries.Add(astNode);

            return;
        }

        base.ParseChild(child, context);
    }
    /// <summary>
    /// Defines no defaults of its own and returns NamedItem's value.
    /// </summary>
    public static object GetDefaultValue(string propertyName)
    {
        return NamedItem.GetDefaultValue(propertyName);
    }
    /// <summary>
    /// The result is cast to T, so a default of another type makes the cast throw.
    /// </summary>
    public static T GetDefaultValue<T>(string propertyName)
    {
        return (T)RelationshipType.GetDefaultValue(propertyName);
    }
    #region BimlFile Methods

    /// <summary>
    /// The element name comes from GetSchemaLocalName, so under ElementType.Relationships it is
    /// written as "Relationship".
    /// </summary>
    public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        var elementName = this.GetSchemaLocalName();
        builder.Append(indentCount, @"<{0}", elementName);
        this.GetBimlAttributeFragment(builder);
        if (includeDefaultNamespace) { builder.Append(@" xmlns=""http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02""");}

        // Without children the element is written self-closing. Otherwise its children are
        // indented one level deeper and the element is closed.
        if (!this.HasAnyBimlChildNodes())
        {
            builder.AppendLine(@" />");
        }
        else
        {
            builder.AppendLine(@">");
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, @"</{0}>", elementName);
        }
    }

    /// <summary>
    /// Inherited children are written first, then each entry, and none of them repeats the
    /// namespace declaration. The method returns true whatever was written.
    /// </summary>
    public override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
    {
        // GetBimlChildFragment for all inherited class members
        base.GetBimlChildFragment(builder, indentCount);
        if (this.Entries.Count > 0)
        {
            foreach (var item in this.Entries) { item.GetBimlFragment(builder, indentCount, false); }
        }

        return true;
    }

    /// <summary>
    /// Children are reported when entries exist or the base class has any.
    /// </summary>
    public override bool HasAnyBimlChildNodes()
    {
        return (this.Entries.Count > 0) || base.HasAnyBimlChildNodes();
    }
    #endregion // BimlFile Methods
}}
