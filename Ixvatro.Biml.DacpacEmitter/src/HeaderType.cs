/*
 * Models a Header node of the DACPAC object model, whose only child collection is a list of
 * CustomData items, and keeps that list in step with the node's mapped XML, its BIML text, its
 * JSON and any copies. Changes reach the XML along one path: collection events arrive in
 * NotifyCollectionPropertyChanged, which tags each new item and raises change notifications;
 * engine actions then come back through EmitXmlForAction or EmitXmlForProperty, which add, remove,
 * move or replace the matching child XElements. Duplicate, CopyFrom and MergeFrom each build or
 * reshape the CustomDatas list, and every later walk of it follows list order (parsing, fragments,
 * JSON, structural equality, reference gathering).
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>
    /// AST node for a Header element; the CustomDatas collection is created in the constructor, so
    /// every member below can read it without a null check except DefinedAstNodes.
    /// </summary>
    public class HeaderType : AstNode
    {
        /// <summary>
        /// Backing value for IsInBrokenLiveBimlScript; the setter compares against it so that
        /// notifications fire only on a real change.
        /// </summary>
        private bool _isInBrokenLiveBimlScript;

        public HeaderType(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

    private void InitializeAstNode()
    {
      // The collection is told its owner and property name, which it can hand back when raising
      // changes for its items.
      this._customDatas = new Ixvatro.Utility.Collections.VulcanCollection<global::Ixvatro.Biml.DacpacEmitter.Model.CustomData>() { ParentItem = this, PropertyName = "CustomDatas" };
    }

    public override bool IsInBrokenLiveBimlScript
    {
      get { return _isInBrokenLiveBimlScript; }
      // Setting the same value again does nothing; a new value raises a change for this property
      // and, when a notification target is attached, also reports TemplateIcon16 as changed on
      // this node.
      set
      {
        if (_isInBrokenLiveBimlScript != value)
        {
          bool oldValue = _isInBrokenLiveBimlScript;
          _isInBrokenLiveBimlScript = value;
          VulcanOnPropertyChanged("IsInBrokenLiveBimlScript", oldValue, _isInBrokenLiveBimlScript);

          if (PropertyChangeNotificationTarget != null)
          {
            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TemplateIcon16"));
          }
        }
      }
    }

        /// <summary>
        /// Returns the base node's defined children followed by each CustomData in list order, as a
        /// new collection, so callers may change the result without touching this node.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            var definedAstNodes = new VulcanCollection<IFrameworkItem>();
            definedAstNodes.AddRange(base.DefinedAstNodes());

            if (_customDatas != null)
            {
                foreach (CustomData item in _customDatas)
                {
                    definedAstNodes.Add(item);
                }
            }

            return definedAstNodes;
        }

        /// <summary>
        /// A Header takes "Header" as its element name when it hangs off a DataSchemaModel under
        /// the "Header" property; because &amp;&amp; binds before ||, a null PropertyName alone is
        /// also enough, and every other case uses the base name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // special case handling for when a Header element is inserted as the root node
            if (this.ParentItem is DataSchemaModel && this.XmlMapping.PropertyName == "Header" || this.XmlMapping.PropertyName == null)
            {
                return "Header";
            }

            return base.GetSchemaLocalName();
        }

    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
      // The node's own ScopeBoundary is its only binding scope.
      return new List<IScopeBoundary> { this.ScopeBoundary };
    }

    /// <summary>
    /// Copies the node under its current parent with a fresh mapping table.
    /// </summary>
    public override IFrameworkItem Duplicate()
    {
      return Duplicate(ParentItem);
    }

    public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      return Duplicate(ParentItem, duplicateMapping);
    }

    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
      return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
    }

    /// <summary>
    /// Once the mapping has been filled, it must hold an entry for this node and for every
    /// CustomData under it, because both this method and DuplicateInto read it with the dictionary
    /// indexer and a missing key throws KeyNotFoundException.
    /// </summary>
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
      this.DuplicateInto(duplicateMapping[this], duplicateMapping);
      return duplicateMapping[this];
    }

    /// <summary>
    /// Copies the base state, then walks CustomDatas in order, appends each mapped duplicate to the
    /// target's list and only then fills it from its source, so the copy keeps the source order and
    /// each child is already inside its new parent while it is filled.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      base.DuplicateInto(targetItem, duplicateMapping);

      // A null target or one not assignable to HeaderType is rejected before any child is touched;
      // the base copy above has already run by then.
      if ((null == targetItem) || (false == typeof(global::Ixvatro.Biml.DacpacEmitter.Model.HeaderType).IsAssignableFrom(targetItem.GetType())))
      {
        throw new ArgumentException("Provided target node is not of the correct type.");
      }

      global::Ixvatro.Biml.DacpacEmitter.Model.HeaderType target = (global::Ixvatro.Biml.DacpacEmitter.Model.HeaderType)targetItem;

      foreach (global::Ixvatro.Biml.DacpacEmitter.Model.CustomData sourceItem in this.CustomDatas)
      {
        global::Ixvatro.Biml.DacpacEmitter.Model.CustomData targetDuplicate = (global::Ixvatro.Biml.DacpacEmitter.Model.CustomData)duplicateMapping[sourceItem];
        target.CustomDatas.Add(targetDuplicate);
        sourceItem.DuplicateInto(targetDuplicate, duplicateMapping);
      }
    }

    /// <summary>
    /// Makes an empty HeaderType under the given parent that carries only the source's XML property
    /// name; Duplicate fills in the children later.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
      HeaderType copy = new HeaderType(parentItem);

      copy.XmlMapping.PropertyName = this.XmlMapping.PropertyName;

      return copy;
    }

    private VulcanCollection<global::Ixvatro.Biml.DacpacEmitter.Model.CustomData> _customDatas;

    /// <summary>
    /// Maps each CustomData child element onto an item of this collection.
    /// </summary>
    [AstXNameBinding("CustomData", default(PropertyRole), SchemaType.Element, true)]
    public VulcanCollection<global::Ixvatro.Biml.DacpacEmitter.Model.CustomData> CustomDatas
    {
      get { return _customDatas; }
    }

    /// <summary>
    /// Answers lookups by property name; only "CustomDatas" is handled here, and every other name
    /// goes to the base node.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override object GetPropertyValue(string propertyName)
    {
      if (propertyName == "CustomDatas")
      {
        return this.CustomDatas;
      }
      return base.GetPropertyValue(propertyName);
    }

    /// <summary>
    /// Runs this node's own handling for CustomDatas first, then always forwards to the base so
    /// base listeners see every collection change too.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
    {
      if (propertyName == "CustomDatas")
      {
        _customDatas_CollectionChanged(sender, e);
      }
      // Forward to base implementation. 
      base.NotifyCollectionPropertyChanged(sender, propertyName, e);
    }

    /// <summary>
    /// Items added or swapped in get the property name "CustomDatas" on their XML mapping before
    /// anyone is notified, so the XML emit code sees correctly tagged items; removals and clears
    /// skip the tagging but are still reported.
    /// </summary>
    private void _customDatas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
      {
        foreach (IFrameworkItem newItem in e.NewItems)
        {
          ((IXObjectMappingProvider)newItem).XmlMapping.PropertyName = "CustomDatas";
        }
      }

      VulcanOnCollectionPropertyChanged("CustomDatas", e);

      if (PropertyChangeNotificationTarget != null)
      {
        PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "CustomDatas", e);
      }
    }

    /// <summary>
    /// The same CustomData instances from the source are re-parented to this node and appended
    /// after any existing items; this method makes no copies of them.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
    {
      base.CopyFrom(frameworkItem, unboundReferences);

      HeaderType sourceHeaderType = frameworkItem as HeaderType;
      if (sourceHeaderType != null)
      {
        foreach (CustomData sourceCustomDataItem in sourceHeaderType.CustomDatas)
        {
          sourceCustomDataItem.ParentItem = this;
          this.CustomDatas.Add(sourceCustomDataItem);
        }
      }
    }

    /// <summary>
    /// After the base merge, the source's CustomDatas are merged into this list by position.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
      base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

      HeaderType sourceHeaderType = frameworkItem as HeaderType;
      if (sourceHeaderType != null)
      {
        this.CustomDatas_MergeCollectionProperty(sourceHeaderType.CustomDatas, unboundReferences, mergeBoundXObjects);
      }
    }

    /// <summary>
    /// Reshapes this list to the source's length and merges item by item. Example: source 3 items,
    /// this 1: delta is 2, so an empty item is inserted at 0 and at 1 and merged from the first two
    /// sources, and the original item, now at 2, merges from the third. Source 1 item, this 3: in
    /// the first pass two items are removed at 0 and the remaining one merges. Source empty, this
    /// 2: the loop never runs and the last loop removes both.
    /// </summary>
    private void CustomDatas_MergeCollectionProperty(VulcanCollection<global::Ixvatro.Biml.DacpacEmitter.Model.CustomData> sourceList, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
      int delta = sourceList.Count - this.CustomDatas.Count;
      int outputIndex = 0;

      foreach (CustomData sourceItem in sourceList)
      {
        if (delta > 0)
        {
          // Add one item per source item until the counts are equal.
          this.CustomDatas.Insert(outputIndex, (CustomData)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
          delta--;
        }

        for (; delta < 0; delta++)
        {
          // Remove enough copies of the item to reach equal counts.
          this.CustomDatas.RemoveAt(outputIndex);
        }

        // An item of the same runtime type is merged in place; one of another type is swapped for
        // a new instance of the source's type and then merged.
        if (this.CustomDatas[outputIndex].GetType() == sourceItem.GetType())
        {
          // If they're the same, do the normal merge.
          this.CustomDatas[outputIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
        }
        else
        {
          // If they aren't the same, remove dest and insert new item of source type.
          this.CustomDatas.RemoveAt(outputIndex);
          this.CustomDatas.Insert(outputIndex, (CustomData)AstNode.InstantiateForMerge(sourceItem.GetType(), this, null, ForceDisableIncrementalChangeTracking));
          this.CustomDatas[outputIndex].MergeFrom(sourceItem, unboundReferences, mergeBoundXObjects);
        }

        outputIndex++;
      }

      // Only reached with delta below zero when the source list is empty, because any non-empty
      // source uses up a negative delta in its first pass.
      for (; delta < 0; delta++)
      {
        this.CustomDatas.RemoveAt(outputIndex);
      }
    }

    /// <summary>
    /// The base emits its own XML first; collection actions on CustomDatas are then turned into
    /// edits of this node's XML.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void EmitXmlForAction(AstEnginePropertyAction action)
    {
      // Forward to base implementation. 
      base.EmitXmlForAction(action);

      if (action.PropertyName == "CustomDatas")
      {
        this.CustomDatas_EmitCollectionXml((AstEngineCollectionAction)action);
      }
    }

    /// <summary>
    /// A single-index request for CustomDatas is handled as a replace of the element at that index.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void EmitXmlForProperty(string propertyName, int index)
    {
      // Forward to base implementation. 
      base.EmitXmlForProperty(propertyName, index);

      if (propertyName == "CustomDatas")
      {
        this.CustomDatas_EmitCollectionReplaceXml(index);
      }
    }

    /// <summary>
    /// Sends each kind of collection action to the matching XML edit; the action kinds are tested
    /// one after another, and each action has a single kind.
    /// </summary>
    private void CustomDatas_EmitCollectionXml(AstEngineCollectionAction action) 
    {
      if (action.ActionType == ActionType.CollectionInsert) 
      {
        this.CustomDatas_EmitCollectionAddWithWrapperXml(action.NewStartingIndex, action.NewItems.Count);
      }
      if (action.ActionType == ActionType.CollectionRemove) 
      {
        // Removes run from the last old item back to the first, so each removal at
        // OldStartingIndex + i leaves the lower positions still to be removed where they were; for
        // two items from index 3, index 4 goes first, then 3.
        for (int i = action.OldItems.Count - 1; i >= 0; i--)
        {
          this.CustomDatas_EmitCollectionRemoveXml(i, action);
        }
        
        // Once the list is empty, any leftover "CustomDatas" wrapper element and its spacing are
        // cleared as well.
        if (this.CustomDatas.Count == 0)
        {
          this.RemoveCollectionXmlElement("CustomDatas");
        }
      }
      if (action.ActionType == ActionType.CollectionClear) 
      {
        this.CustomDatas_EmitCollectionClearXml();
      }
      if (action.ActionType == ActionType.CollectionMove)
      {
        this.CustomDatas_EmitCollectionMoveXml(action.OldStartingIndex, action.NewStartingIndex);
      }
      if (action.ActionType == ActionType.CollectionReplace) 
      {
        this.CustomDatas_EmitCollectionReplaceXml(action.NewStartingIndex);
      }
    }

    /// <summary>
    /// Makes or reuses the XML element for the item at the given index, attaches it under this
    /// node's mapped element and points the item's mapping at it.
    /// </summary>
    private void CustomDatas_EmitCollectionAddXml(int index) 
    {
      XElement parentWrapper = null;
      
      CustomData _item = this.CustomDatas[index];
      XName _xmlName = XName.Get("CustomData");

      _item.ParentItem = this;

      XObject elementXObject = null;
      // An item that already has an XPath keeps its own XObject, renamed to an unqualified
      // "CustomData"; otherwise its BIML fragment is rendered and parsed into a new element.
      if (_item.XmlMapping.XPath != null)
      {
        elementXObject = XmlEmitter.ChangeXObjectName(_item.XmlMapping.GetXObject(), _xmlName);
      } 
      else 
      {
        CulturedStringBuilder builder = new CulturedStringBuilder();
        _item.GetBimlFragment(builder, 0, false);
        XElement xElement = XElement.Parse(builder.ToString());
        // Fragments rendered without a namespace get the package namespace so they match their
        // siblings in the document.
        if (string.IsNullOrWhiteSpace(xElement.Name.NamespaceName))
        {
          // Fragments rendered without a namespace are given the fixed serialization namespace
          // used by the rest of this file.
          xElement.Name = XName.Get(xElement.Name.LocalName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
        }

        elementXObject = xElement;
      }

      // When this node is mapped, the new element is appended after its existing children.
      if (parentWrapper == null && this.XmlMapping.XPath != null) 
      {
        ((XElement)this.XmlMapping.GetXObject()).Add(elementXObject);
      }
      else if (parentWrapper != null)
      {
        if (index == 0)
        {
          parentWrapper.AddBeforeSelf(elementXObject);
        }
        else
        {
          XText leftPadding = XmlEmitter.GetLeftPadding(parentWrapper, 0, true);
          if (leftPadding != null)
          {
            XElement xe = elementXObject as XElement;
            if (xe != null && xe.HasElements)
            {
              XText nestedLeftPadding = XmlEmitter.GetLeftPadding(parentWrapper, 0, false);
              foreach (XElement nestedPaddingElement in xe.Descendants())
              {
                nestedPaddingElement.AddBeforeSelf(nestedLeftPadding);
              }

              xe.LastNode.AddAfterSelf(nestedLeftPadding);
              parentWrapper.AddAfterSelf(leftPadding, xe);
            }
            else
            {
              parentWrapper.AddAfterSelf(leftPadding, elementXObject);
            }
          }
          else
          {
            parentWrapper.AddAfterSelf(new XText(Environment.NewLine), elementXObject);
          }
        }
      }

      // The item's mapping is rebuilt on the new or renamed element so later edits for this item
      // find it.
      _item.XmlMapping = new XmlMapping(elementXObject, "CustomDatas", this.BimlFile);
    }

    /// <summary>
    /// Adds the new items one by one from startingIndex, so each index already exists in
    /// CustomDatas when its element is built.
    /// </summary>
    private void CustomDatas_EmitCollectionAddWithWrapperXml(int startingIndex, int count) 
    {
      for (int i = 0; i < count; i++) 
      {
        this.CustomDatas_EmitCollectionAddXml(startingIndex + i);
      }
    }

    /// <summary>
    /// Works only when this node has both an XML mapping and a BIML file; the target is found by
    /// its position among the collection's elements.
    /// </summary>
    private void CustomDatas_EmitCollectionRemoveXml(int index, AstEngineCollectionAction action) 
    {
      if (this.XmlMapping != null && this.BimlFile != null) 
      {
        XElement parent = this.XmlMapping.GetXObject() as XElement;
        if (parent != null) 
        {
          XElement wrapper = parent;
          if (wrapper != null) 
          {
            XElement collectionItem = XmlEmitter.GetTargetCollectionXElement(wrapper, action.OldStartingIndex + index, true);
            if (collectionItem != null) 
            {
              XText previousNodeText = collectionItem.PreviousNode as XText;
              // Whitespace-only text nodes just before the element are removed with it, so the
              // removed item's indentation and line breaks do not pile up.
              while (previousNodeText != null && previousNodeText.ToString().Trim().Length == 0)
              {
                previousNodeText.Remove();
                previousNodeText = previousNodeText.PreviousNode as XText;
              }
              collectionItem.Remove();
            }
          }
        }
      }
    }

    private void CustomDatas_EmitCollectionClearXml() 
    {
      if (this.XmlMapping != null && this.BimlFile != null) 
      {
        this.XmlMapping.GetXObject();
      }
    }

    /// <summary>
    /// Takes the element out at oldIndex and puts it back at newIndex. With 3 items and a move from
    /// 0 to 2, after removal only positions 0 and 1 remain, so because newIndex equals Count - 1
    /// the element goes after position 1; a move from 2 to 0 goes before position 0.
    /// </summary>
    private void CustomDatas_EmitCollectionMoveXml(int oldIndex, int newIndex)
    {
      if (this.XmlMapping != null && this.BimlFile != null) 
      {
        XElement parent = this.XmlMapping.GetXObject() as XElement;
        if (parent != null) 
        {
          XElement wrapper = parent;
          // Nothing moves when the list has fewer than two items or when the indexes are equal.
          if (wrapper != null && CustomDatas.Count > 1 && oldIndex != newIndex) 
          {
            XElement targetElement = XmlEmitter.GetTargetCollectionXElement(wrapper, oldIndex, true);
            targetElement.Remove();

            if (newIndex == this.CustomDatas.Count - 1) 
            {
              XmlEmitter.GetTargetCollectionXElement(wrapper, newIndex - 1, true).AddAfterSelf(targetElement);
            }
            else 
            {
              XmlEmitter.GetTargetCollectionXElement(wrapper, newIndex, true).AddBeforeSelf(targetElement);
            }
          }
        }
      }
    }

    /// <summary>
    /// Swaps the element at the given index for the item's own XObject, renamed to a namespaced
    /// "CustomData" element; the item must already carry an XML mapping, because its XObject is
    /// read here.
    /// </summary>
    private void CustomDatas_EmitCollectionReplaceXml(int index)
    {
      if (this.XmlMapping != null && this.BimlFile != null) 
      {
        XElement parent = this.XmlMapping.GetXObject() as XElement;
        if (parent != null) 
        {
          XElement wrapper = parent;
          if (wrapper != null) 
          {
            XElement collectionItem = XmlEmitter.GetTargetCollectionXElement(wrapper, index, true);

            CustomData _item = this.CustomDatas[index];
            XName _xmlName = XName.Get("CustomData", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

            _item.ParentItem = this;

            XObject elementXObject = XmlEmitter.ChangeXObjectName(_item.XmlMapping.GetXObject(), _xmlName);
            _item.XmlMapping = new XmlMapping(elementXObject, "CustomDatas", this.BimlFile);

            collectionItem.ReplaceWith(elementXObject);
          }
        }
      }
    }

    /// <summary>
    /// Looks for a wrapper element named after the property in the serialization namespace and
    /// removes it with every text node right before it.
    /// </summary>
    private void RemoveCollectionXmlElement(string propertyName)
    {
      if (this.XmlMapping != null && this.BimlFile != null)
      {
        XElement parent = this.XmlMapping.GetXObject() as XElement;
        if (parent != null)
        {
          XElement wrapper = parent.Element(XName.Get(propertyName, "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
          if (wrapper != null)
          {
            XText previousNodeText = wrapper.PreviousNode as XText;
            while (previousNodeText != null)
            {
              XText nextPrevNodeText = previousNodeText.PreviousNode as XText;
              previousNodeText.Remove();
              previousNodeText = nextPrevNodeText;
            }

            wrapper.Remove();
          }

          // A parent left with no elements and only whitespace text has that text cleared as well,
          // so it ends up with no child nodes at all.
          if (!parent.HasElements && parent.Value.IsNullOrWhiteSpace())
          {
            parent.RemoveNodes();
          }
        }
      }
    }

    /// <summary>
    /// Writes the base properties, then a "CustomDatas" array when there are items or when empty
    /// collections are requested, and leaves includeLeadingComma true so the next property is
    /// preceded by a comma.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override void GetJson(StringBuilder builder, ref bool includeLeadingComma,
      bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
      // Forward to base implementation.
      base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

      // Collections
      if (includeEmptyCollections || this.CustomDatas.Count > 0)
      {
        builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "customDatas" : "CustomDatas");
        builder.AppendLine();
        includeLeadingComma = true;
        // In spite of its name, this flag is true only for the first item, which is therefore
        // written without a leading comma; each later item gets ",".
        bool innerIncludeLeadingComma = true;
        foreach (CustomData customData in this.CustomDatas)
        {
          builder.AppendFormat("{0}{{ ", innerIncludeLeadingComma ? string.Empty : ",");
          bool objectIncludeLeadingComma = false;
          // Each item starts with its own comma flag set to false, so its first property carries
          // no comma inside the braces.
          customData.GetJson(builder, ref objectIncludeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
          builder.Append(" }");
          innerIncludeLeadingComma = false;
        }
        builder.AppendLine("]");
      }
    }


    /// <summary>
    /// Only the bare path "CustomDatas" resolves to this type's property; any other path goes to
    /// AstNode.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) 
    {
      if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "CustomDatas") 
      {
        return typeof(HeaderType).GetProperty("CustomDatas");
      }

      return AstNode.GetReflectionInfoFromXmlParsePath(input);
    }

    /// <summary>
    /// Hides the base method and always returns an empty list, so this type names no parent
    /// properties of its own.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
      List<PropertyInfo> potentialParents = new List<PropertyInfo>();

      return potentialParents;
    }

    /// <summary>
    /// Any value that is not a HeaderType is structurally unequal.
    /// </summary>
    public override bool StructureEquals(object value)
    {
      HeaderType typedValue = value as HeaderType;
      return typedValue != null && StructureEquals(typedValue);
    }

    /// <summary>
    /// Needs the base parts to match, the same number of CustomDatas and, position by position,
    /// either the same instance or structurally equal items; a null item on this side counts as
    /// unequal.
    /// </summary>
    private bool StructureEquals(HeaderType value)
    {
      if (!base.StructureEquals(value)) { return false; }

      if (this.CustomDatas.Count != value.CustomDatas.Count)
      {
        return false;
      }

      for (int i = 0; i < this.CustomDatas.Count; i++)
      {
        if (this.CustomDatas[i] != value.CustomDatas[i])
        {
          if (null == this.CustomDatas[i] || !this.CustomDatas[i].StructureEquals(value.CustomDatas[i]))
          {
            return false;
          }
        }
      }
      return true;
    }

    public static string FriendlyTypeNameStatic { get { return "HeaderType"; } }

    [EditorBrowsable(EditorBrowsableState.Advanced),Browsable(false)]
    public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

    /// <summary>
    /// Acquire a collection of all item referenced by this object and its defined children.
    /// </summary>
    /// <returns>Collection of items referenced by this item or its defined children and corresponding metadata.</returns>
    public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
    {
      // Gathers the base references first, then those of each CustomData and its defined children,
      // in list order.
      List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> itemsReferenced = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
      itemsReferenced.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
      foreach (CustomData item in this.CustomDatas)
      {
        itemsReferenced.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
      }

      return itemsReferenced;
    }

    /// <summary>
    /// A child element named CustomData in the default namespace becomes a new item parsed from
    /// that element; every other child is left to the base parser.
    /// </summary>
    protected override void ParseChild(XElement child, ParserContext context)
      {
        if (child.Name == XName.Get("CustomData", context.LanguageSettings.DefaultXmlNamespace))
        {
          var tempItem = new global::Ixvatro.Biml.DacpacEmitter.Model.CustomData(this);
          tempItem.BimlFile = context.BimlFile;
          // With XObject rebinding turned off, the new item keeps whatever XObject its current
          // mapping holds instead of binding to the parsed element.
          tempItem.XmlMapping = new XmlMapping((context.DisableXObjectRebinding ? ((tempItem.XmlMapping == null) ? null : tempItem.XmlMapping.GetXObject()) : child),  "CustomDatas", context.BimlFile);

          // The tracking flag is copied before parsing, so the item's own parse already uses it.
          tempItem.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
          ParserContext _itemParserContext = context.CreateSubContext(child, tempItem);
          tempItem.ParseInto(_itemParserContext);
          // The item is added only after it has been fully parsed, so the collection change
          // handler sees a complete item.
          this.CustomDatas.Add(tempItem);
          return;
        }

        base.ParseChild(child, context);
      }

      public static object GetDefaultValue(string propertyName)
      {
        return AstNode.GetDefaultValue(propertyName);
      }

      public static T GetDefaultValue<T>(string propertyName)
      {
          return (T)GetDefaultValue(propertyName);
      }

      /// <summary>
      /// Writes the opening tag with its attributes and, on request, the default namespace; a node
      /// with no child nodes closes itself at once, and otherwise its children are written one
      /// level deeper before the closing tag.
      /// </summary>
      public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount,
          bool includeDefaultNamespace)
      {

        string schemaLocalName = GetSchemaLocalName();
        builder.Append(indentCount, "<{0}", schemaLocalName);
        GetBimlAttributeFragment(builder);

        if (includeDefaultNamespace)
        {
          builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
        }
    
        if (!HasAnyBimlChildNodes())
        {
          builder.AppendLine(" />");
          return;
        }
        else
        {
          builder.AppendLine(">");
        }

        GetBimlChildFragment(builder, indentCount + 1);
        builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
      }

      /// <summary>
      /// The base children come first, then each CustomData fragment at the same depth; the result
      /// is true whether or not anything was written.
      /// </summary>
      public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
      {
        // Forward to base implementation.
        base.GetBimlChildFragment(builder, indentCount);
        if (this.CustomDatas.Count > 0)
        {
          foreach (CustomData customData in this.CustomDatas)
          {
            customData.GetBimlFragment(builder, indentCount, false);
          }
        }
        return true;
      }

      /// <summary>
      /// Any CustomData item is enough to count as having child nodes, which decides between a
      /// self-closing and a full element in GetBimlFragment.
      /// </summary>
      public override bool HasAnyBimlChildNodes()
      {
        return (this.CustomDatas.Count > 0 || base.HasAnyBimlChildNodes());
      }
    }
}
