/*
 * Holds two optional values, a ServerVersion string and an ObjectCounts child node, and keeps them
 * in step with the node's mapped XElement, with JSON text and with BIML text. ParseChild fills the
 * properties from XML, and the setters check the read-only state, raise change notifications and
 * set _isServerVersionExplicitlySet. EmitXmlForAction and EmitXmlForProperty then push a changed
 * property back into the mapped XElement. CopyFrom, MergeFrom and the Duplicate/DuplicateInto
 * chain carry both values between nodes. The node's XmlMapping, the child's XmlMapping and that
 * flag are the state the emit, parse and merge paths share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model 
{
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
    Justification = "Generated code.")]
  public class DacOriginServer : AstNode
    {
      #region AstNode Constructors
    /// <summary>
    /// The base constructor records the parent, and InitializeAstNode has an empty body, so both
    /// properties start as null.
    /// </summary>
    public DacOriginServer(IFrameworkItem parentItem) 
        : base(parentItem) 
    {
        InitializeAstNode();
    }
      #endregion

      #region Properties
      #region Singleton Properties
      /// <summary>
      /// Starts null, which matches ServerVersionDefaultValue, so a fresh node emits no
      /// ServerVersion element and no JSON member unless null values are requested.
      /// </summary>
      private string _serverVersion;
      /// <summary>
      /// Raised by the setter whenever a differing value is stored. No shown code clears it, so
      /// once true it stays true for the node's lifetime.
      /// </summary>
      bool _isServerVersionExplicitlySet; // See explanation at its use.
      /// <summary>
      /// Incremented on every assignment that passes the read-only check, even one that stores the
      /// same value.
      /// </summary>
      private int _countSetServerVersion;
      [AstXNameBinding("ServerVersion", PropertyRole.Element, SchemaType.External, false)] 

      [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"
        , Justification = "Generated Code.")]
      public string ServerVersion
      {
        get { return _serverVersion; }
        // An assignment to a read-only node is dropped silently, with no exception and no event,
        // unless the global override flag is on.
        set 
        { 
            // Disallows changes to internal readonly objects.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems 
                || !IsAstNodeReadOnly)
            {
                // The count goes up before any comparison, so repeated equal assignments still
                // raise it.
                _countSetServerVersion += 1;

                // This is to prevent pile up of changed events during initialization.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // In this optimized path, we're emitting based on reference change only.  calling ToString twice is too slow, so here isXXXYYYExplicitlySet flag is very efficient solution.
                    if (_serverVersion != value)
                    {
                        _isServerVersionExplicitlySet = true;
                    }
                    _serverVersion = value;
                    return;
                }

                // For strings != compares content, so assigning "15.0" twice raises one change
                // event and leaves the second call with no effect apart from the counter.
                if (_serverVersion != value)
                {
                	var previousValue = _serverVersion;
                	_serverVersion = value;
                    _isServerVersionExplicitlySet = true;
                	// Listeners receive both the old and the new value, and the notification
                	// target is told about the property by name only afterwards.
                	this.VulcanOnPropertyChanged("ServerVersion", previousValue, _serverVersion);
                	if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerVersion"));
                	}
                }
            }
        }
      }
      #region Singleton ReferenceableItems
      /// <summary>
      /// Child node that this node owns, which DefinedAstNodes reports and ParseChild creates from
      /// an ObjectCounts element.
      /// </summary>
      private ObjectCounts _objectCounts; 
    [AstXNameBinding("ObjectCounts", PropertyRole.Element, SchemaType.External, false)] 

    /// <summary>
    /// This is a singleton property - there is no corresponding collection or interface to iterate over these.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"
      , Justification = "Generated Code.")]
    public ObjectCounts ObjectCounts
      {
        get { return _objectCounts; }
        set 
        { 
            // Disallows changes to internal readonly objects.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems 
                || !IsAstNodeReadOnly)
            {
                // This is to prevent pile up of changed events during initialization.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // This fast path stores the reference only, so it also skips stamping the
                    // child's XmlMapping.PropertyName that the normal path does below.
                    _objectCounts = value;
                    return;
                }

                // The comparison is by reference, so assigning a different but structurally equal
                // ObjectCounts instance still counts as a change and raises events.
                if (!ReferenceEquals(_objectCounts, value))
                {
                	var previousValue = _objectCounts;
                    _objectCounts = value;
                    if ((_objectCounts != null))
                    {
                        // Stamps the child's mapping with the property it now fills, which lets
                        // later emit and schema-name code address it as "ObjectCounts".
                        _objectCounts.XmlMapping.PropertyName = "ObjectCounts";
                    }
                	this.VulcanOnPropertyChanged("ObjectCounts", previousValue, _objectCounts);
                	if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ObjectCounts"));
                	}
                }
            }
        }
      }
      #endregion
      #endregion
      #endregion

      #region GetPropertyValue
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Generated code.")]
    public override object GetPropertyValue(string propertyName)
    {
        // Names are matched exactly and case-sensitively; anything other than the two local
        // properties is resolved by the base class.
        if (propertyName == "ServerVersion"){
          return ServerVersion;
        }

        if (propertyName == "ObjectCounts"){
          return ObjectCounts;
        }

      return base.GetPropertyValue(propertyName);
    }
    #endregion

      #region CopyFrom
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
    {
      // Inherited state is copied first; if the source is not a DacOriginServer, only that base
      // copy happens.
      base.CopyFrom(frameworkItem, unboundReferences);

      
      var sourceItem = frameworkItem as DacOriginServer;

      
        if (sourceItem != null)
        {

          // The assignments go through the setters, so read-only checks and change events apply to
          // the copy as well.
          ServerVersion = sourceItem.ServerVersion;

          // The child instance is shared rather than cloned, and it is then reparented to this
          // node, so the source's child now reports this node as its parent.
          ObjectCounts = sourceItem.ObjectCounts;

          if ((sourceItem.ObjectCounts != null))
          {
             sourceItem.ObjectCounts.ParentItem = this;
          }
        }
    }
    #endregion

      #region MergeFrom
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
    {
      base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

      
      var sourceItem = frameworkItem as DacOriginServer;

      
        if (sourceItem != null)
        {
        // Any existing ServerVersion element in this node's XML is re-annotated to point at this
        // node, replacing whatever IFrameworkItem annotation it carried, so lookups from the
        // element find the merge target.
        var xElement = XmlMapping.GetXObject() as XElement;
        if (xElement != null)
        {
          var xObject = xElement.Element(XName.Get("ServerVersion", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
          if (xObject != null)
          {
            xObject.RemoveAnnotations<IFrameworkItem>();
            xObject.AddAnnotation(this);
          }
        }
          ServerVersion = sourceItem.ServerVersion;

          // A null source child clears ours. A missing child or one of a different runtime type is
          // replaced by a fresh instance of the source's type, and a matching type is merged in
          // place so the existing object keeps its identity.
          if ((sourceItem.ObjectCounts == null))
          {
            ObjectCounts = null; 
          }
          else if ((ObjectCounts == null) || (ObjectCounts.GetType() != sourceItem.ObjectCounts.GetType()))
          {
            // The new instance is created with this node as parent and inherits this node's
            // BimlFile and tracking setting before the source content is merged into it.
            ObjectCounts = (ObjectCounts)AstNode.InstantiateForMerge(sourceItem.ObjectCounts.GetType(), this, BimlFile, ForceDisableIncrementalChangeTracking);
            ObjectCounts.MergeFrom(sourceItem.ObjectCounts, unboundReferences, mergeBoundXObjects);
          }
          else
          {
            ObjectCounts.MergeFrom(sourceItem.ObjectCounts, unboundReferences, mergeBoundXObjects);
          }
        }
    }
    #endregion

      #region EmitXml
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a protected internal method and it is highly unlikely that action will be null when calling this.")]
    public override void EmitXmlForAction(AstEnginePropertyAction action)
    {
      // The base handles its own properties first; a property name not matched here is left to the
      // base alone.
      base.EmitXmlForAction(action);

      if (action.PropertyName == "ServerVersion")
      {
         ServerVersion_EmitSingletonXml();
         return;
      }

      if (action.PropertyName == "ObjectCounts")
      {
         ObjectCounts_EmitSingletonXml();
         return;
      }

    }
    #endregion
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override void EmitXmlForProperty(string propertyName, int index)
    {
      // Same dispatch as EmitXmlForAction but keyed by a plain property name; the index argument
      // goes only to the base, since both properties here are singletons.
      base.EmitXmlForProperty(propertyName, index);

      if (propertyName == "ServerVersion")
      {
         ServerVersion_EmitSingletonXml();
         return;
      }

      if (propertyName == "ObjectCounts")
      {
         ObjectCounts_EmitSingletonXml();
         return;
      }

    }

    /// <summary>
    /// Does nothing when this node has no mapped XElement. Otherwise a null ServerVersion removes
    /// the element and a non-null one creates or updates it.
    /// </summary>
    private void ServerVersion_EmitSingletonXml()
      {
        var xElement = XmlMapping.GetXObject() as XElement;
        if (xElement != null)
        {
          if (ServerVersion == null)
          {
            var xObject = xElement.Element(XName.Get("ServerVersion", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
            if (xObject != null)
            {
              // Walks backwards over consecutive whitespace/text siblings. The previous node is
              // captured before Remove, because a removed node is detached and its PreviousNode
              // would no longer lead back through the siblings.
              XText previousSiblingText = xObject.PreviousNode as XText;
              while (previousSiblingText != null)
              {
                var previousPreviousSiblingText = previousSiblingText.PreviousNode as XText;
                previousSiblingText.Remove();
                previousSiblingText = previousPreviousSiblingText;
              }

              xObject.Remove();

              // If only whitespace is left after the removal, the parent's remaining text nodes
              // are cleared so no stray indentation stays inside it.
              if (!xElement.HasElements && xElement.Value.IsNullOrWhiteSpace())
              {
                 xElement.RemoveNodes();
              }
            }
          }
          else
          {
            var xName = XName.Get("ServerVersion", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
            
            // NOTE: This is looking at the explicitly set flag rather than comparing to the backing field.  This is because of the fact that there is mutation of the object after it has been assigned into the property.
            // This only happens in generated code and will always guarantee to be set after the value has been set completely. So we optimized it to notice reference change only rather than contents of value.
            if (_isServerVersionExplicitlySet)
            {
              var xObject = xElement.Element(xName);
              // A missing element is appended at the end of the parent, wrapped in indentation
              // text nodes when both paddings can be computed.
              if (xObject == null)
              {
                xObject = new XElement(xName);
                bool usesTabSpacing = XmlEmitter.UsesTabSpacing(xElement);
                // When the parent already has content, only a tab is put before the new element;
                // otherwise XmlEmitter builds padding one level deeper than the parent. postText
                // pads at the parent's own level (0) for the closing side.
                XText preText = (xElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xElement, 1, true, usesTabSpacing);
                XText postText = XmlEmitter.GetLeftPadding(xElement, 0, true, usesTabSpacing);
                // If either padding is null, the element is added bare so no half-indented
                // whitespace is left behind.
                if ((preText != null) && (postText != null))
                {
                  xElement.Add(preText, xObject, postText);
                }
                else
                {
                  xElement.Add(xObject);
                }
              }
              
              // The text content is overwritten for both a newly created and an existing element.
              xObject.Value = (ServerVersion == null) ? string.Empty : ServerVersion.ToString();
            }
          }
        }
      }

    /// <summary>
    /// Mirrors the ServerVersion emit, except that the child is an AstNode whose own XmlMapping
    /// must be moved onto the element that ends up in the tree.
    /// </summary>
    private void ObjectCounts_EmitSingletonXml()
      {
        var xElement = XmlMapping.GetXObject() as XElement;
        if (xElement != null)
        {
          if (ObjectCounts == null)
          {
            var xObject = xElement.Element(XName.Get("ObjectCounts", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
            if (xObject != null)
            {
              XText previousSiblingText = xObject.PreviousNode as XText;
              while (previousSiblingText != null)
              {
                var previousPreviousSiblingText = previousSiblingText.PreviousNode as XText;
                previousSiblingText.Remove();
                previousSiblingText = previousPreviousSiblingText;
              }

              xObject.Remove();

              if (!xElement.HasElements && xElement.Value.IsNullOrWhiteSpace())
              {
                 xElement.RemoveNodes();
              }
            }
          }
          else
          {
            var xName = XName.Get("ObjectCounts", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");

            // The child is reparented before its XML is placed, so a child taken from elsewhere
            // ends up owned by this node.
            ObjectCounts.ParentItem = this;
            XObject xObject = null;
            // A child already mapped to XML keeps its existing content, renamed to ObjectCounts by
            // ChangeXObjectName; an unmapped child starts as an empty element.
            if (ObjectCounts.XmlMapping.XPath != null)
            {
              xObject = XmlEmitter.ChangeXObjectName(ObjectCounts.XmlMapping.GetXObject(), xName);
            }
            else
            {
              xObject = new XElement(xName);
            }
            
            // An existing ObjectCounts element is swapped in place, which keeps its position among
            // the siblings; only when none exists is the element appended at the end.
            var xReplacingTarget = xElement.Element(XName.Get("ObjectCounts", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
            if (xReplacingTarget != null)
            {
              // This path returns early, so the child's XmlMapping is rebuilt here against the
              // element that now sits in the tree.
              xReplacingTarget.ReplaceWith(xObject);
              ObjectCounts.XmlMapping =  new XmlMapping(xObject, "ObjectCounts", BimlFile);
              return;
            }
            else
            {
              bool usesTabSpacing = XmlEmitter.UsesTabSpacing(xElement);
              XText preText = (xElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(xElement, 1, true, usesTabSpacing);
              XText postText = XmlEmitter.GetLeftPadding(xElement, 0, true, usesTabSpacing);
              if ((preText != null) && (postText != null))
              {
                xElement.Add(preText, xObject, postText);
              }
              else
              {
                xElement.Add(xObject);
              }
            }
            // After an append the child's mapping is pointed at the inserted element, the same way
            // as on the replace path.
            ObjectCounts.XmlMapping =  new XmlMapping(xObject, "ObjectCounts", BimlFile);
          }
        }
      }
    /// <summary>
    /// Empty hook called by the constructor.
    /// </summary>
    private void InitializeAstNode()
    {
    }
    
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"
      , Justification = "Generated Code.")]
    public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
    {
      // Builds a new collection on each call, with the base's nodes first and then the
      // ObjectCounts child if there is one.
      var items = new VulcanCollection<IFrameworkItem>();
      items.AddRange(base.DefinedAstNodes());

      if (_objectCounts != null) {
        items.Add(_objectCounts);
      }

      return items;
    }
    
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    public override string GetSchemaLocalName()
    {
      // Under a DacOrigin parent that holds this node in its "Server" property, the element is
      // named "Server"; everywhere else the base decides. GetBimlFragment uses this name for its
      // tags.
      if (ParentItem is DacOrigin && XmlMapping.PropertyName == "Server")
      {
        return "Server";
      }
      return base.GetSchemaLocalName();
    }
    
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"
      , Justification = "Generated Code.")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
    {
      // Returns a single boundary, this node's own ScopeBoundary, in a new list on each call.
      return new List<IScopeBoundary> { ScopeBoundary };
    }
    
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override IFrameworkItem Duplicate()
    {
      // The Duplicate overloads all funnel into Duplicate(parentItem, duplicateMapping), and the
      // parameterless forms keep the current parent.
      return Duplicate(ParentItem);
    }

    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      return Duplicate(ParentItem, duplicateMapping);
    }
    
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
      // SymbolTable fills the mapping with source-to-copy pairs, and this node must end up as a
      // key, because the dictionary indexer throws KeyNotFoundException for a missing key.
      // DuplicateInto then copies the values into that copy.
      SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
      DuplicateInto(duplicateMapping[this], duplicateMapping);
      return duplicateMapping[this];
    }
    
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
    {
      return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
    {
        base.DuplicateInto(targetItem, duplicateMapping);
      // The base copy runs before the check. A null target or one that is not a DacOriginServer or
      // a subclass raises ArgumentException.
      if ((targetItem == null) || (!typeof(DacOriginServer).IsAssignableFrom(targetItem.GetType()))) {
        throw new ArgumentException("Provided target node is not of the correct type.");
      }

      var targetedItem = (DacOriginServer)targetItem;

      targetedItem.ServerVersion = ServerVersion;

      // A null child stays null. A child with an entry in the mapping is replaced by its copy,
      // which is then filled recursively. An unmapped child is shared by reference with the
      // duplicate.
      if (ObjectCounts == null)
      {
        targetedItem.ObjectCounts = null;
      }
      else if (duplicateMapping.ContainsKey(ObjectCounts))
      {
        targetedItem.ObjectCounts = (ObjectCounts)duplicateMapping[ObjectCounts];
        ObjectCounts.DuplicateInto(duplicateMapping[ObjectCounts], duplicateMapping);
      }
      else
      {
        targetedItem.ObjectCounts = ObjectCounts;
      }
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Obfuscated Code.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
    {
      // Creates an empty node that keeps only the XML property name, so the husk resolves the same
      // schema name; DuplicateInto fills in the values later.
      return new DacOriginServer(parentItem){XmlMapping = {PropertyName = XmlMapping.PropertyName}};
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
    public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
    {
        // Call Base
        base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

        // CurrentClass
		if (ServerVersion != null || includeNullValues)
        {
            // includeLeadingComma tracks whether a member has already been written. Example: with
            // nothing written yet, ServerVersion "15.0" and camelCaseNames on, this appends
            // "serverVersion": "15.0" with no comma and sets the flag so the next member gets one.
            builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"serverVersion" : @"ServerVersion", ServerVersion == null ? "null" : "\"" + ServerVersion.ToString().JsonEscape() + "\"");
            includeLeadingComma = true;
        }

        // Singleton Properties
		
        if (ObjectCounts == null)
        {
            if (includeNullValues)
            {
                // A null ObjectCounts produces a member only when includeNullValues is set;
                // otherwise it is left out of the JSON entirely.
                builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"objectCounts" : @"ObjectCounts");
                includeLeadingComma = true;
            }

        }
        else
        {
            // The child is written as a nested object. It starts with its own comma flag set to
            // false, so its first member has no leading comma, and the outer flag is set only
            // after the closing brace.
            builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? @"objectCounts" : @"ObjectCounts");
            bool isLocalMemberLeadingComma = false;
            ObjectCounts.GetJson(builder, ref isLocalMemberLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            builder.AppendLine(" } ");
            includeLeadingComma = true;
        }

    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Generated code.")]
    public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
    {
      
      // Splits the path at the first '/'. "ServerVersion" returns that PropertyInfo;
      // "ObjectCounts/X" passes "X" to the ObjectCounts type's static lookup. Any other path,
      // including "ServerVersion/X", goes to AstNode with the full input.
      var indexOfFirstSeperatorChar = input.IndexOf("/", StringComparison.Ordinal);
      if (indexOfFirstSeperatorChar < 0) // Terminal record. 
      {
        if (input == "ServerVersion")
        {
          return typeof(DacOriginServer).GetProperty("ServerVersion");
        }

        if (input == "ObjectCounts")
        {
          return typeof(DacOriginServer).GetProperty("ObjectCounts");
        }

      }
      else
      {
        var currentSegment = input.Substring(0, indexOfFirstSeperatorChar);
        var remainingSegments = input.Substring(indexOfFirstSeperatorChar + 1); 
        
        if (currentSegment == "ObjectCounts")
        {
          return ObjectCounts.GetReflectionInfoFromXmlParsePath(remainingSegments);
        }
      }

      return AstNode.GetReflectionInfoFromXmlParsePath(input);
    }
    
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
    {
       // Always returns a new empty list.
       return new List<PropertyInfo>();
    }
    
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    public override bool StructureEquals(object value)
    {
       // Null or any other type gives false before any field is compared.
       var typedValue = value as DacOriginServer;
       return (typedValue != null) && StructureEquals(typedValue);
    }
    
    private bool StructureEquals(DacOriginServer value)
    {

        if (!base.StructureEquals(value))
            return false;
        // String inequality is an ordinal content comparison, so a null and an empty version are
        // different.
        if (ServerVersion != value.ServerVersion)
          return false;

        // The same reference, including both being null, counts as equal. Otherwise a null on this
        // side gives false, and a non-null child decides by its own StructureEquals.
        if(ObjectCounts != value.ObjectCounts)
        {
           if ((ObjectCounts == null) || (!ObjectCounts.StructureEquals(value.ObjectCounts)))
              return false;

        }

      return true;
    }

    public static string FriendlyTypeNameStatic
    {
      // The same name is returned statically and through the instance property FriendlyTypeName.
      get { return "DacOriginServer"; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public override string FriendlyTypeName
    {
      get { return FriendlyTypeNameStatic; }
    }
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
    {
      // Collects the base's references first and then those reported by the ObjectCounts child, in
      // a new list on each call.
      var items = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
      items.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

      if (_objectCounts != null) {
            items.AddRange(_objectCounts.GetAllItemsReferencedByDefinedSuccessors());
      }
      return items;
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    protected override void ParseChild(XElement child, ParserContext context)
    {
        // Element names are matched against the context's default namespace, not the fixed
        // namespace used when emitting.
        if (child.Name == XName.Get("ObjectCounts", context.LanguageSettings.DefaultXmlNamespace))
        {
        	var childItem = new ObjectCounts(this);
            childItem.BimlFile = context.BimlFile;
            // With rebinding disabled, the new item keeps its own currently mapped XObject, or
            // null, instead of being bound to the parsed element.
            childItem.XmlMapping = new XmlMapping(context.DisableXObjectRebinding ? (childItem.XmlMapping == null) ? null : childItem.XmlMapping.GetXObject() : child, "ObjectCounts", context.BimlFile);
            childItem.ForceDisableIncrementalChangeTracking = 
                context.LanguageSettings.ForceDisableIncrementalChangeTracking;
        	// The child parses its own subtree in a sub-context and is only then assigned through
        	// the setter, which stamps its PropertyName and raises change events.
        	var newContext = context.CreateSubContext(child, childItem);
          	childItem.ParseInto(newContext);

        	// Singleton element
			ObjectCounts = childItem;
        }
		else if (child.Name == XName.Get("ServerVersion", context.LanguageSettings.DefaultXmlNamespace))
        {
          // Value joins all the text under the element. The element is then annotated with both
          // this node and the property name, so it can be traced back to this property.
          ServerVersion = child.Value;

				// Keep a reference in the XML to this AstNode 
          child.AddAnnotation(this);
          child.AddAnnotation("ServerVersion");
          return;
        }
        else
        {
          // Any other element is left to the base parser.
          base.ParseChild(child, context); 
        }
    }
    
    	public static string ServerVersionDefaultValue
		{
			// Always returns null, which matches the unset backing field.
			get { return null; }
		}

    /// <summary>
    /// Hides AstNode.GetDefaultValue. Only ServerVersion is answered here; every other name goes to
    /// AstNode.
    /// </summary>
    public static new object GetDefaultValue(string propertyName)
    {


        if (propertyName == "ServerVersion")
		   return ServerVersionDefaultValue;

      return AstNode.GetDefaultValue(propertyName);
    }

    public static new T GetDefaultValue<T>(string propertyName)
    {
       // Casts the boxed default. For ServerVersion with a value type T the null cannot be unboxed
       // and throws NullReferenceException.
       return (T)GetDefaultValue(propertyName);
    }
    public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
    {
        // Writes the opening tag and its attributes. The node self-closes when
        // HasAnyBimlChildNodes is false; otherwise children are written one indent deeper,
        // followed by a matching closing tag.
        string nodeName = GetSchemaLocalName();

        builder.Append(indentCount, "<{0}", nodeName);
        GetBimlAttributeFragment(builder);

        if (includeDefaultNamespace) {
            // Only a fragment requested with includeDefaultNamespace gets the xmlns attribute; the
            // child ObjectCounts is always written with false.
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

        builder.AppendLine(indentCount, "</{0}>", nodeName);
    }
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", 
        MessageId = "0", 
        Justification = "This is a public method, we can't find a warning situation that will get caused from this.")]
    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", 
        Justification = "Generated code.")]
    public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
    {
        // ObjectCounts is written before ServerVersion, and the version text is XML-escaped before
        // it goes into its element.
        bool hasChildNodes = base.GetBimlChildFragment(builder, indentCount);

        if (ObjectCounts != null) {
            hasChildNodes = true;
            ObjectCounts.GetBimlFragment(builder, indentCount, false);
        }

        hasChildNodes = true;

        if (ServerVersion != null)
        {
            builder.Append(indentCount, "<ServerVersion>{0}</ServerVersion>", UnencodedXml.EscapeXmlText((ServerVersion == null) ? string.Empty : ServerVersion.ToString()));
        }

        return hasChildNodes;
    }
    public override bool HasAnyBimlChildNodes()
    {
        // Any non-null local value, or any base child, makes GetBimlFragment write an open and
        // close tag pair instead of a self-closing one.
        return ServerVersion != null ||
            ObjectCounts != null ||
            base.HasAnyBimlChildNodes();
    }
}
}
