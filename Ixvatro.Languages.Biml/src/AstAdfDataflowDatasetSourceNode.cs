/*
 * Represents a dataflow dataset source as an AST node with four singleton settings: Query,
 * InferDriftedColumnTypes, RowsLimit and IsolationLevel. It reads them from XML attributes and a
 * Query child element, and writes them back into the mapped XML when they change. It also
 * serializes them to JSON and Biml text, and carries them through copy, merge, duplicate and
 * structural equality. Each setter follows the same pattern: a read-only guard, a set counter, an
 * explicit-set flag and change notification. The explicit-set flags decide whether the XML
 * emitters write anything. The constructor applies the RowsLimit default of -1 and registers one
 * output stream named "Output".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Languages.Biml.DataFactory
{
	#region CLASSES
	
    /// <summary>
    /// Adds the source-specific settings on top of the dataset base node. Every override below
    /// calls the base implementation first or falls back to it, so inherited dataset properties are
    /// still handled.
    /// </summary>
    public class AstAdfDataflowDatasetSourceNode : AstAdfDataflowDatasetBaseNode
    {
		#region SINGLETON PROPERTIES

        /// <summary>
        /// Stays null until assigned, which matches QueryDefaultValue. A null Query removes the
        /// Query child element and leaves it out of JSON, Biml text and HasAnyBimlChildNodes.
        /// </summary>
        private string _query;
        /// <summary>
        /// Becomes true only when a setter stores a value different from the current one. Nothing
        /// in this class clears it. Query_EmitSingletonXml adds or updates the element only while
        /// it is true.
        /// </summary>
        private bool _isQueryExplicitlySet;
        /// <summary>
        /// Counts every setter call that gets past the read-only guard, including calls that assign
        /// the value already held.
        /// </summary>
        private int _countSetQuery;
        [AstXNameBinding("Query", PropertyRole.None, SchemaType.Unspecified)]
        public string Query
        {
            get
            {
                return _query;
            }
            set
            {
                // Assignments to a read-only node are dropped silently unless the global override
                // is on. No exception is raised, and neither the counter nor the flag changes.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                {
                    return;
                }
                _countSetQuery++;
                // With change infrastructure disabled, the value is stored without any event. The
                // explicit flag is still set only on a real change.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_query != value)
                    {
                        _isQueryExplicitlySet = true;
                    }
                    _query = value;
                    return;
                }
                // Assigning the current value does nothing beyond the counter increment. For
                // example, setting Query to null on a fresh node raises no event and leaves the
                // flag false.
                if (_query != value)
                {
                    // The previous value is captured before it is overwritten, so the change event
                    // receives both the old and the new value.
                    string oldValue = _query;
                    _query = value;
                    _isQueryExplicitlySet = true;
                    VulcanOnPropertyChanged("Query", oldValue, _query);
                    // The notification target is optional. Without one, only the node's own
                    // property-changed event fires.
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Query"));
                    }
                }
            }
        }
        /// <summary>
        /// Query default value.
        /// </summary>
        public static string QueryDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Starts false, which is also its default. Setting it to false on a fresh node therefore
        /// never marks it explicit, and no attribute is emitted.
        /// </summary>
        private bool _inferDriftedColumnTypes;
        private bool _isInferDriftedColumnTypesExplicitlySet;
        private int _countSetInferDriftedColumnTypes;
        [AstXNameBinding("InferDriftedColumnTypes", PropertyRole.None, SchemaType.None)]
        public bool InferDriftedColumnTypes
        {
            get
            {
                return _inferDriftedColumnTypes;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                {
                    return;
                }
                _countSetInferDriftedColumnTypes++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // Same pattern as Query: the flag is raised only when the stored value
                    // actually differs.
                    if (_inferDriftedColumnTypes != value)
                    {
                        _isInferDriftedColumnTypesExplicitlySet = true;
                    }
                    _inferDriftedColumnTypes = value;
                    return;
                }
                if (_inferDriftedColumnTypes != value)
                {
                    bool oldValue = _inferDriftedColumnTypes;
                    _inferDriftedColumnTypes = value;
                    _isInferDriftedColumnTypesExplicitlySet = true;
                    VulcanOnPropertyChanged("InferDriftedColumnTypes", oldValue, _inferDriftedColumnTypes);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("InferDriftedColumnTypes"));
                    }
                }
            }
        }
        /// <summary>
        /// InferDriftedColumnTypes default value.
        /// </summary>
        public static bool InferDriftedColumnTypesDefaultValue
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The constructor sets this field to -1 through InitializeAstNode. Until then it would
        /// hold 0, which is not the default.
        /// </summary>
        private int _rowsLimit;
        private bool _isRowsLimitExplicitlySet;
        private int _countSetRowsLimit;
        [AstXNameBinding("RowsLimit", PropertyRole.None, SchemaType.None)]
        public int RowsLimit
        {
            get
            {
                return _rowsLimit;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                {
                    return;
                }
                _countSetRowsLimit++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // Because the field starts at -1, assigning RowsLimit = -1 on a new node
                    // leaves the flag false, so the RowsLimit attribute is not written to the XML.
                    if (_rowsLimit != value)
                    {
                        _isRowsLimitExplicitlySet = true;
                    }
                    _rowsLimit = value;
                    return;
                }
                if (_rowsLimit != value)
                {
                    int oldValue = _rowsLimit;
                    _rowsLimit = value;
                    _isRowsLimitExplicitlySet = true;
                    VulcanOnPropertyChanged("RowsLimit", oldValue, _rowsLimit);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RowsLimit"));
                    }
                }
            }
        }
        /// <summary>
        /// RowsLimit default value.
        /// </summary>
        public static int RowsLimitDefaultValue
        {
            get
            {
                // -1 serves as the "not set" value. JSON and Biml attribute output skip RowsLimit
                // while it equals this.
                return -1;
            }
        }
        /// <summary>
        /// InitializeAstNode does not assign IsolationLevelDefaultValue here. The field keeps the
        /// enum's zero value until it is set or parsed.
        /// </summary>
        private AdfDataflowSourceIsolationLevel _isolationLevel;
        private bool _isIsolationLevelExplicitlySet;
        private int _countSetIsolationLevel;
        [AstXNameBinding("IsolationLevel", PropertyRole.None, SchemaType.None)]
        public AdfDataflowSourceIsolationLevel IsolationLevel
        {
            get
            {
                return _isolationLevel;
            }
            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                {
                    return;
                }
                _countSetIsolationLevel++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    // Same pattern as the other singletons: the value is stored without events,
                    // and the flag is raised only on a change.
                    if (_isolationLevel != value)
                    {
                        _isIsolationLevelExplicitlySet = true;
                    }
                    _isolationLevel = value;
                    return;
                }
                if (_isolationLevel != value)
                {
                    AdfDataflowSourceIsolationLevel oldValue = _isolationLevel;
                    _isolationLevel = value;
                    _isIsolationLevelExplicitlySet = true;
                    VulcanOnPropertyChanged("IsolationLevel", oldValue, _isolationLevel);
                    if (PropertyChangeNotificationTarget != null)
                    {
                        PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsolationLevel"));
                    }
                }
            }
        }
        /// <summary>
        /// IsolationLevel default value.
        /// </summary>
        public static AdfDataflowSourceIsolationLevel IsolationLevelDefaultValue
        {
            get
            {
                return AdfDataflowSourceIsolationLevel.ReadUncommitted;
            }
        }
		#endregion
		#region OTHER PROPERTIES
		
        /// <summary>
        /// Assigned once in the constructor and privately settable. It is the stream that
        /// downstream dataflow steps connect to.
        /// </summary>
        [Browsable(false)]
        public AstAdfDataflowOutputStreamNode OutputStream { get; private set; }
		#endregion
		#region CONSTRUCTORS
		
        public AstAdfDataflowDatasetSourceNode(IFrameworkItem parentItem)
			: base(parentItem) 
		{
			// The RowsLimit default must be in place before the output stream is registered or any
			// parsing assigns real values.
			InitializeAstNode(); 
			OutputStream = RegisterNewOutputStream("Output");
		}
		#endregion
        #region Property Identification
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Returns boxed values for the four local names. Any other name goes to the base node,
            // so inherited properties resolve through the same entry point.
            if (propertyName == "Query") return this.Query;
            if (propertyName == "InferDriftedColumnTypes") return this.InferDriftedColumnTypes;
            if (propertyName == "RowsLimit") return this.RowsLimit;
            if (propertyName == "IsolationLevel") return this.IsolationLevel;
            return base.GetPropertyValue(propertyName);
        }
        #endregion
        #region Copy/Merge
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);
            
            // When the source is another kind of item, only the base properties are copied.
            // Assignments go through the setters, so the read-only guard, explicit flags and
            // notifications all apply.
            AstAdfDataflowDatasetSourceNode otherNode = frameworkItem as AstAdfDataflowDatasetSourceNode;
            if (otherNode != null)
            {
                Query = otherNode.Query;
                InferDriftedColumnTypes = otherNode.InferDriftedColumnTypes;
                RowsLimit = otherNode.RowsLimit;
                IsolationLevel = otherNode.IsolationLevel;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            
            AstAdfDataflowDatasetSourceNode otherNode = frameworkItem as AstAdfDataflowDatasetSourceNode;
            // Merging overlays each singleton unconditionally. The other node's value replaces
            // this one even when it is null or default.
            if (otherNode != null)
            {
                //Combines collection items and overlays singletons where applicable.
                {
                    // This is the XML mapped to this node. It may be null when no XML is bound, in
                    // which case only the values are overlaid.
                    XElement element = XmlMapping.GetXObject() as XElement;
                    
                    // Singleton Property Query
                    XName queryXmlName = XName.Get("Query", "http://schemas.ixvatro.com/biml.xsd");
                    if (element != null)
                    {
                        XElement xobj = element.Element(queryXmlName);
                        if (xobj != null)
                        {
                            // Existing framework-item annotations are replaced, so the Query
                            // element is attributed to this node rather than to whichever node
                            // parsed it.
                            xobj.RemoveAnnotations(typeof(IFrameworkItem));
                            xobj.AddAnnotation(this);
                        }
                    }
                    Query = otherNode.Query;
                    // Singleton Property InferDriftedColumnTypes
                    XName inferDriftedColumnTypesXmlName = XName.Get("InferDriftedColumnTypes");
                    if (element != null)
                    {
                        XAttribute xobj = element.Attribute(inferDriftedColumnTypesXmlName);
                        if (xobj != null)
                        {
                            xobj.RemoveAnnotations(typeof(IFrameworkItem));
                            xobj.AddAnnotation(this);
                        }
                    }
                    InferDriftedColumnTypes = otherNode.InferDriftedColumnTypes;
                    // Singleton Property RowsLimit
                    XName rowsLimitXmlName = XName.Get("RowsLimit");
                    if (element != null)
                    {
                        XAttribute xobj = element.Attribute(rowsLimitXmlName);
                        if (xobj != null)
                        {
                            xobj.RemoveAnnotations(typeof(IFrameworkItem));
                            xobj.AddAnnotation(this);
                        }
                    }
                    RowsLimit = otherNode.RowsLimit;
                    // Singleton Property IsolationLevel
                    XName isolationLevelXmlName = XName.Get("IsolationLevel");
                    if (element != null)
                    {
                        XAttribute xobj = element.Attribute(isolationLevelXmlName);
                        if (xobj != null)
                        {
                            xobj.RemoveAnnotations(typeof(IFrameworkItem));
                            xobj.AddAnnotation(this);
                        }
                    }
                    IsolationLevel = otherNode.IsolationLevel;
                }
            }
        }
        #endregion
		#region Emitters
        /// <summary>
        /// Assists in rebuilding the XML in sync with an AST change.
        /// By default, just emits for the target property.
        /// </summary>
        /// <param name="action">The AST change action.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Nothing is emitted until the XML mapping is complete. Changes made during parsing
            // therefore do not rewrite the document being read.
            if (XmlMapping.IsMappingComplete)
            {
                // The base emitter handles inherited properties. The per-property emitters below
                // then handle the four local singletons, and at most one of them matches a given
                // name.
                base.EmitXmlForAction(action);
                
                if (action.PropertyName == "Query") Query_EmitSingletonXml();
                if (action.PropertyName == "InferDriftedColumnTypes") InferDriftedColumnTypes_EmitSingletonXml();
                if (action.PropertyName == "RowsLimit") RowsLimit_EmitSingletonXml();
                if (action.PropertyName == "IsolationLevel") IsolationLevel_EmitSingletonXml();
            }
        }
        /// <summary>
        /// Emit XML for a specific element including all its parent's properties:  
        /// Singleton - Emits
        /// Singleton mirrored - Emits parent
        /// List - No action so it uses base class behavior (emits a detached item)
        /// </summary>
        /// <param name="propertyName">Name of the property that you want to emit an XElement for.</param>
        /// <param name="index">Used only when dealing with Mirrored Properties.  Should always be 0.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            if (XmlMapping.IsMappingComplete)
            {
                // Same dispatch as EmitXmlForAction, but driven by a property name instead of a
                // change action. The index is not used for these singletons.
                base.EmitXmlForProperty(propertyName, index);
                
                if (propertyName == "Query") Query_EmitSingletonXml();
                if (propertyName == "InferDriftedColumnTypes") InferDriftedColumnTypes_EmitSingletonXml();
                if (propertyName == "RowsLimit") RowsLimit_EmitSingletonXml();
                if (propertyName == "IsolationLevel") IsolationLevel_EmitSingletonXml();
            }
        }
        private void Query_EmitSingletonXml()
        {
            // Synchronises the Query child element with the current value. A null value deletes
            // the element, and a non-null explicitly set value creates or updates it.
            XElement element = XmlMapping.GetXObject() as XElement;
            // LINQ to XML
            if (element != null)
            {
                //Removing the Element
                if (Query == null)
                {
                    XElement childElement = element.Element(XName.Get("Query", "http://schemas.ixvatro.com/biml.xsd"));
                    if (childElement != null)
                    {
                        // Walks backwards over consecutive text nodes before the element and
                        // removes them. This keeps the indentation and newline that preceded Query
                        // from being left behind as a blank line.
                        XText previous = childElement.PreviousNode as XText;
                        XText next;
                        while (previous != null)
                        {
                            next = previous.PreviousNode as XText;
                            
                            previous.Remove();
                            previous = next;
                        }
                        childElement.Remove();
                        
                        //Don't want to leave an empty instance of the parent if the Query element was the only remaining element
                        if (!element.HasElements && String.IsNullOrWhiteSpace(element.Value))
                        {
                            element.RemoveNodes();
                        }
                    }
                }
                //Adding the Element
                else
                {
                    XName xname = XName.Get("Query", "http://schemas.ixvatro.com/biml.xsd");
                    
                    // An unchanged default never adds an element. Only a value set through a
                    // changing assignment or through parsing reaches the XML.
                    if (_isQueryExplicitlySet)
                    {
                        XElement xobj = element.Element(xname);
                        if (xobj == null)
                        {
                            xobj = new XElement(xname);
                            
                            // Indentation follows the parent's existing style, tabs or spaces, so
                            // the inserted element lines up with its siblings.
                            bool usesTabs = XmlEmitter.UsesTabSpacing(element);
                    
                            // If the parent already has content, a single tab is used as inner
                            // padding. Otherwise padding for one level deeper than the parent is
                            // computed. A closing pad at the parent's own level follows the new
                            // element.
                            XText innerPad = element.Nodes().Count() > 0 ? new XText("\t") : XmlEmitter.GetLeftPadding(element, 1, true, usesTabs);
                            XText orderedPad = XmlEmitter.GetLeftPadding(element, 0, true, usesTabs);
                            
                            // When either padding cannot be computed, the element is appended
                            // without surrounding whitespace instead of with partial padding.
                            if (innerPad != null && orderedPad != null)
                            {
                                element.Add(innerPad, xobj, orderedPad);
                            }
                            else
                            {
                                element.Add(xobj);
                            }
                        }
                        // An existing element is reused, so repeated changes update its text
                        // instead of adding duplicates.
                        xobj.Value = Query == null ? string.Empty : Query.ToString();
                    }
                }
            }
        }
        private void InferDriftedColumnTypes_EmitSingletonXml()
        {
            XElement element = XmlMapping.GetXObject() as XElement;
            XName xname = XName.Get("InferDriftedColumnTypes");
            if (element != null)
            {
                if (_isInferDriftedColumnTypesExplicitlySet)
                {
                    // bool.ToString yields "True" or "False". The value is lowercased to match XML
                    // boolean form, for example "true".
                    element.SetAttributeValue(xname, InferDriftedColumnTypes.ToString().ToLowerInvariant());
                }
            }
        }
        private void RowsLimit_EmitSingletonXml()
        {
            XElement element = XmlMapping.GetXObject() as XElement;
            XName xname = XName.Get("RowsLimit");
            if (element != null)
            {
                if (_isRowsLimitExplicitlySet)
                {
                    // Invariant culture keeps the attribute numeric in every locale, for example
                    // "-1" or "5000".
                    element.SetAttributeValue(xname, RowsLimit.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        private void IsolationLevel_EmitSingletonXml()
        {
            XElement element = XmlMapping.GetXObject() as XElement;
            XName xname = XName.Get("IsolationLevel");
            if (element != null)
            {
                if (_isIsolationLevelExplicitlySet)
                {
                    // Writes the enum member name. ParseAttribute reads it back
                    // case-insensitively.
                    element.SetAttributeValue(xname, IsolationLevel.ToString());
                }
            }
        }
        #endregion
		#region Init
        private void InitializeAstNode()
        {
            // Only RowsLimit needs a non-CLR default. Query and InferDriftedColumnTypes already
            // match their defaults of null and false.
            _rowsLimit = RowsLimitDefaultValue;
        }
        public override string GetSchemaLocalName()
        {
            // When the node sits in a parent's "Sources" collection, its XML element is named
            // "Source". In any other position the base node chooses the name.
            if (this.XmlMapping.PropertyName == "Sources")
            {
                return "Source";
            }
            return base.GetSchemaLocalName();
        }
		#endregion
		#region Scope Boundaries
        /// <summary>
        /// Provides the set of objects that (for the purposes of binding) may contain child items.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // The node's own scope boundary is the only place where child items are bound.
            return new List<IScopeBoundary>() { this.ScopeBoundary };
        }
		#endregion
        #region Duplicate
        /// <summary>
        /// Creates a new FrameworkItem with the same declared property information as this instance.
        /// </summary>
        /// <returns>A new IFrameworkItem.</returns>
        public override IFrameworkItem Duplicate()
        {
            // Every Duplicate overload funnels into the two-argument overload. The current parent
            // is used when none is given.
            return Duplicate(ParentItem);
        }
        
        /// <summary>
        /// Creates a new FrameworkItem with the same property information as this instance.
        /// </summary>
        /// <returns>A new IFrameworkItem</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// Creates a new FrameworkItem with the same declared property information as this instance.
        /// </summary>
        /// <param name="parentItem">The parent to be given to the newly created IFrameworkItem.</param>
        /// <returns>A new IFrameworkItem.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            // A fresh mapping is created for a top-level duplicate. Nested duplicates share the
            // caller's mapping, so references between duplicated items can be redirected.
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// Creates a new FrameworkItem with the same declared property information as this instance.
        /// </summary>
        /// <param name="parentItem">The parent to be given to the newly created IFrameworkItem.</param>
        /// <returns>A new IFrameworkItem.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills the mapping with the new counterparts. If no entry for this
            // node is added, the indexer on the next line throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base properties are copied before the type check. The check then rejects a null
            // target or a target that is not this node type (or a subclass) with
            // ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(AstAdfDataflowDatasetSourceNode).IsAssignableFrom(targetItem.GetType()))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            
            AstAdfDataflowDatasetSourceNode targetNode = (AstAdfDataflowDatasetSourceNode)targetItem;
            // Values go through the target's setters, so a read-only target ignores them. On a
            // fresh target, only values that differ from its current ones become explicit.
            targetNode.Query = this.Query;
            targetNode.InferDriftedColumnTypes = this.InferDriftedColumnTypes;
            targetNode.RowsLimit = this.RowsLimit;
            targetNode.IsolationLevel = this.IsolationLevel;
        }
        
        /// <summary>
        /// Creates a new FrameworkItem with only base ObjectModel information (husk) and no child data.
        /// </summary>
        /// <param name="parentItem">The parent to be given to the newly created IFrameworkItem.</param>
        /// <returns>A new IFrameworkItem</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk keeps only the XML property and element names, so GetSchemaLocalName
            // resolves the same way. Its constructor registers a new output stream and sets
            // RowsLimit to -1.
            return new AstAdfDataflowDatasetSourceNode(parentItem) { XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName } };
        }
        #endregion
        #region GetJson/Reflection
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The comma state is threaded through by reference. Whether a leading comma is needed
            // depends on whether the base, or an earlier property here, already wrote a member.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // Query is written only when it is non-null or when null values are requested. A null
            // Query is written as the literal null.
            if (Query != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "query" : "Query", Query == null ? "null" : "\"" + Query.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // The boolean is included when true or when defaults are requested, and it is
            // lowercased for JSON.
            if (InferDriftedColumnTypes || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "inferDriftedColumnTypes" : "InferDriftedColumnTypes", InferDriftedColumnTypes.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }
            // Included only when it differs from -1, unless defaults are requested. For example,
            // with RowsLimit 100 and camel-case names on, this appends "rowsLimit": 100.
            if (RowsLimit != RowsLimitDefaultValue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "rowsLimit" : "RowsLimit", RowsLimit.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;
            }
            // Compared against ReadUncommitted directly, which matches IsolationLevelDefaultValue.
            // The member name is written as a JSON string.
            if (IsolationLevel != AdfDataflowSourceIsolationLevel.ReadUncommitted || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isolationLevel" : "IsolationLevel", "\"" + IsolationLevel.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A path containing "/" names something nested, so it is never one of these four
            // properties and goes straight to the base lookup. A null input throws on IndexOf.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "Query") return typeof(AstAdfDataflowDatasetSourceNode).GetProperty("Query");
                if (input == "InferDriftedColumnTypes") return typeof(AstAdfDataflowDatasetSourceNode).GetProperty("InferDriftedColumnTypes");
                if (input == "RowsLimit") return typeof(AstAdfDataflowDatasetSourceNode).GetProperty("RowsLimit");
                if (input == "IsolationLevel") return typeof(AstAdfDataflowDatasetSourceNode).GetProperty("IsolationLevel");
            }
            
            return AstAdfDataflowDatasetBaseNode.GetReflectionInfoFromXmlParsePath(input);
            
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // The Sources property of the mapping dataflow node is the only parent property that
            // can hold this node.
            return new List<PropertyInfo>() {
                typeof(AstAdfMappingDataflowNode).GetProperty("Sources"),
            };
        }
        #endregion
        #region Structure Equality
        /// <summary>
        /// Compares and determines if two AST objects are the same based on value.
        /// </summary>
        /// <param name="value">The other object to compare this object to</param>
        /// <returns>True if the structure and values of the two objects are the same</returns>
        public override bool StructureEquals(object value)
        {
            AstAdfDataflowDatasetSourceNode tmpValue = value as AstAdfDataflowDatasetSourceNode;
            // Any other type, including null, compares unequal without calling the base
            // comparison.
            return tmpValue != null && StructureEquals(tmpValue);
        }
        
        private bool StructureEquals(AstAdfDataflowDatasetSourceNode value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // String inequality compares by value, so two distinct strings with the same text are
            // equal. A null Query equals only another null Query.
            if (this.Query != value.Query)
            {
                return false;
            }
            if (this.InferDriftedColumnTypes != value.InferDriftedColumnTypes)
            {
                return false;
            }
            if (this.RowsLimit != value.RowsLimit)
            {
                return false;
            }
            if (this.IsolationLevel != value.IsolationLevel)
            {
                return false;
            }
            return true;
        }
        #endregion
        #region Friendly Type
        public static string FriendlyTypeNameStatic
        {
            // A fixed display name shared by every instance. The instance property below returns
            // the same text.
            get { return "AdfDataflowDatasetSource"; }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }
        #endregion
		 #region Custom XML Mapping Methods
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // A value that is not a valid boolean is ignored and the property keeps its current
            // value. bool.TryParse accepts "true" or "false" in any letter case.
            if (attribute.Name == "InferDriftedColumnTypes")
            {
                bool valueTmp;
                if (bool.TryParse(attribute.Value, out valueTmp))
                {
                    this.InferDriftedColumnTypes = valueTmp;
                }
                
                // The attribute is annotated with this node and the property name whether or not
                // parsing succeeded, so it stays traceable to its owner.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("InferDriftedColumnTypes");
            }
            else if (attribute.Name == "IsolationLevel")
            {
                try
                {
                    // Matching is case-insensitive, so "readuncommitted" parses too. An
                    // unparseable value is swallowed, and IsolationLevel keeps its previous value.
                    this.IsolationLevel = (AdfDataflowSourceIsolationLevel)Enum.Parse(typeof(AdfDataflowSourceIsolationLevel), attribute.Value, true);
                }
                catch (Exception) { }
                
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("IsolationLevel");
            }
            else if (attribute.Name == "RowsLimit")
            {
                int valueTmp;
                // A non-integer value leaves RowsLimit unchanged, for example at its default of
                // -1.
                if (int.TryParse(attribute.Value, out valueTmp))
                {
                    this.RowsLimit = valueTmp;
                }
                
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("RowsLimit");
            }
            else base.ParseAttribute(attribute, context);
        }
        
        protected override void ParseChild(XElement child, ParserContext context)
        {
            // Query is recognised only in the parser's default language namespace. Children with
            // the same local name in another namespace go to the base parser.
            if(child.Name == XName.Get("Query", context.LanguageSettings.DefaultXmlNamespace))
            {
                // The element's full text content becomes the query. An empty element yields an
                // empty string, not null, so it still counts as present.
                this.Query = child.Value;
                child.AddAnnotation(this);
                child.AddAnnotation("Query");
                return;
            }
            base.ParseChild(child, context);
        }
		#endregion
		#region Defaults
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Query") return AstAdfDataflowDatasetSourceNode.QueryDefaultValue;
			if (propertyName == "InferDriftedColumnTypes") return AstAdfDataflowDatasetSourceNode.InferDriftedColumnTypesDefaultValue;
			if (propertyName == "RowsLimit") return AstAdfDataflowDatasetSourceNode.RowsLimitDefaultValue;
			if (propertyName == "IsolationLevel") return AstAdfDataflowDatasetSourceNode.IsolationLevelDefaultValue;
			// Unknown names fall through to the base dataset node's defaults.
			return AstAdfDataflowDatasetBaseNode.GetDefaultValue(propertyName);
		}
        public static T GetDefaultValue<T>(string propertyName)
        {
            // The result is unboxed with a cast, so T must match exactly.
            // GetDefaultValue<long>("RowsLimit") throws InvalidCastException because the boxed
            // value is an int.
            return (T)AstAdfDataflowDatasetSourceNode.GetDefaultValue(propertyName);
        }
		#endregion
		#region Biml Fragment Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string name = GetSchemaLocalName();
            // The element name comes from GetSchemaLocalName, so the same node prints as "Source"
            // inside Sources.
            builder.Append(indentCount, "<{0}", name);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // Without child content the element self-closes. Otherwise child fragments are
            // indented one level deeper and followed by a matching closing tag.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", name);
            }
        }
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Attributes are printed only when they differ from their defaults. A node with all
            // defaults emits no attributes of its own.
            if (InferDriftedColumnTypes)
            {
                builder.Append(" InferDriftedColumnTypes=\"{0}\"", InferDriftedColumnTypes.ToString().ToLowerInvariant());
            }
            if (RowsLimit != RowsLimitDefaultValue)
            {
                // Invariant formatting plus attribute escaping, for example RowsLimit 5000 gives
                // RowsLimit="5000".
                builder.Append(" RowsLimit=\"{0}\"", UnencodedXml.EscapeXmlAttribute(RowsLimit.ToString(CultureInfo.InvariantCulture)));
            }
            if (IsolationLevel != global::Ixvatro.Languages.Biml.DataFactory.AdfDataflowSourceIsolationLevel.ReadUncommitted)
            {
                builder.Append(" IsolationLevel=\"{0}\"", UnencodedXml.EscapeXmlAttribute(IsolationLevel.ToString()));
            }
        }
        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            bool wroteValues = base.GetBimlChildFragment(builder, indentCount);
            wroteValues = true;
            if (Query != null)
            {
                // The query text is XML-escaped, so characters like < and & in SQL survive as
                // element text.
                builder.AppendLine(indentCount, "<Query>{0}</Query>", UnencodedXml.EscapeXmlText(Query == null ? string.Empty : Query.ToString()));
            }
            return wroteValues;
        }
        
        /// <summary>
        /// Used to determine if the current node or any of its child nodes have any values that need to be serialized
        /// </summary>
        /// <returns>True if current node or any Biml descendant node has explicitly declared values</returns>
        protected override bool HasAnyBimlChildNodes()
        {
            // A non-null Query alone is enough to force the open-and-close element form in
            // GetBimlFragment.
            return Query != null ||
                base.HasAnyBimlChildNodes();
        }
		#endregion
    }
	#endregion
}
