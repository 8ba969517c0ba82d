#pragma warning disable 1591

namespace Ixvatro.Languages.Biml.DataFactory
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml.Linq;

    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Model.Collections;
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.ReflectionUtility;
    using Ixvatro.Utility.Windows.Automation;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Common;

    #endregion

    #region Class AstAdfColumnMappingKeyValueNode

    /// <summary>
    /// Defines the abstract syntax tree node of type ColumnMappingKeyValue.
    /// </summary>

    public class AstAdfColumnMappingKeyValueNode : AstAdfTabularTranslatorBaseNode
    {
    #region Constructors

        #region AstAdfColumnMappingKeyValueNode Constructor (IFrameworkItem parentItem)

        /// <summary>
        /// Initializes a new instance of the <see cref="AstAdfColumnMappingKeyValueNode" /> class.
        /// </summary>
        /// <param name="parentItem">The parent item.</param>
        /// <remarks>
        /// Enables constructing a new instance, initializes the item state, assumes <see cref="AstNodeState.Loading"/>
        /// and sets the parent item through resolve parent.
        /// </remarks>
        public AstAdfColumnMappingKeyValueNode(IFrameworkItem parentItem) 
        :
        base(parentItem)
        {
            InitializeAstNode();


        }

        #endregion

    #endregion

    #region Attributes

        #region SourceColumn

        string _sourceColumn;

        /// <summary>
        /// Gets and sets the SourceColumn property.
        /// </summary>
        [AstXNameBindingAttribute("SourceColumn", PropertyRole.Singleton, SchemaType.Mixed, false)]
        public string SourceColumn
        {
            get 
            {
                return _sourceColumn;
            }
            set
            {
                // A read-only node silently ignores the assignment unless the global override is
                // on. An ignored assignment is not counted, so Validate still reports the property
                // as missing.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {

                    // This counts every accepted assignment, including null and repeats of the
                    // current value. Validate checks this count rather than the value, so
                    // assigning null still counts as supplying SourceColumn.
                    _countSetSourceColumn++;
                
                    // If notifications are disabled, assume the VulcanOnPropertyChanged method is handling the code gen below
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // With notifications disabled, the value is stored without raising any
                        // event. The first-set flag also stays false, so the first assignment
                        // after notifications come back on will still raise an event.
                        _sourceColumn = value;
                    }
                    else
                    {
                        // The first accepted assignment always raises a change, even when it
                        // equals the current value. For example, assigning null to a fresh node
                        // still fires VulcanOnPropertyChanged with old and new both null.
                        if ((_sourceColumn != value) || !__isNotFirstSet__sourceColumn) {
                            __isNotFirstSet__sourceColumn = true;
                            string oldValue = _sourceColumn;
                            _sourceColumn = value;

                            // The local field is updated before the event is raised, so handlers
                            // that read SourceColumn see the new value.
                            VulcanOnPropertyChanged("SourceColumn", oldValue, _sourceColumn);

                            if (PropertyChangeNotificationTarget != null) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SourceColumn"));
                            }
                        }
                    }
                }
            }
        }
        bool __isNotFirstSet__sourceColumn = false;
        int _countSetSourceColumn;

        #endregion

        #region SinkColumn

        string _sinkColumn;

        /// <summary>
        /// Gets and sets the SinkColumn property.
        /// </summary>
        [AstXNameBindingAttribute("SinkColumn", PropertyRole.Singleton, SchemaType.Mixed, false)]
        public string SinkColumn
        {
            get 
            {
                return _sinkColumn;
            }
            set
            {
                // A read-only node silently ignores the assignment unless the global override is
                // on. An ignored assignment is not counted, so Validate still reports the property
                // as missing.
                if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)) {

                    // This counts every accepted assignment, including null and repeats of the
                    // current value. Validate checks this count rather than the value, so
                    // assigning null still counts as supplying SinkColumn.
                    _countSetSinkColumn++;
                
                    // If notifications are disabled, assume the VulcanOnPropertyChanged method is handling the code gen below
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
                        // With notifications disabled, the value is stored without raising any
                        // event. The first-set flag also stays false, so a later notified
                        // assignment will still fire.
                        _sinkColumn = value;
                    }
                    else
                    {
                        // The first accepted assignment always raises a change, even when it
                        // equals the current value.
                        if ((_sinkColumn != value) || !__isNotFirstSet__sinkColumn) {
                            __isNotFirstSet__sinkColumn = true;
                            string oldValue = _sinkColumn;
                            _sinkColumn = value;

                            VulcanOnPropertyChanged("SinkColumn", oldValue, _sinkColumn);

                            if (PropertyChangeNotificationTarget != null) {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SinkColumn"));
                            }
                        }
                    }
                }
            }
        }
        bool __isNotFirstSet__sinkColumn = false;
        int _countSetSinkColumn;

        #endregion

    #endregion

    #region Methods

        #region GetPropertyValue(string propertyName)

        /// <summary>
        /// Returns the value of the specified property name.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <returns>Returns the value of property name specified</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "SourceColumn") {
                return SourceColumn;
            }
            if (propertyName == "SinkColumn") {
                return SinkColumn;
            }
            return base.GetPropertyValue(propertyName);
        }

        #endregion

        #region CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)

        /// <summary>
        /// Overrwrites the current Frameworkitem and all it's descendents with the contents of the "frameworkItem" parameter.
        /// </summary>
        /// <param name="frameworkItem">The IFrameworkItem to copy the graph from.</param>
        /// <param name="unboundReferences">A data structure for unbound references for delay binding.</param>

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(
            IFrameworkItem frameworkItem, 
            UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);

            var typedFrameworkItem = frameworkItem as AstAdfColumnMappingKeyValueNode;

            // When the source is not this node type, only the base state is copied and both
            // columns keep their current values.
            if (typedFrameworkItem != null) {

                SourceColumn = typedFrameworkItem.SourceColumn;
                SinkColumn = typedFrameworkItem.SinkColumn;
            }
        }

        #endregion

        #region MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)

        /// <summary>
        /// Method called to overwrite properties of the current instance and its descendents with duplicate properties from the passed "frameworkItem" parameter. You must set
        /// "mergeBoundXObjects" to true for this method to overwrite the object wrapping the properties as well.
        /// </summary>
        /// <param name="frameworkItem">The IFrameworkItem to merge properties and descendents from.</param>
        /// <param name="unboundReferences">A data structure that tracks any unbound references to pick up on the merge.</param>
        /// <param name="mergeBoundXObjects">Set this to true to merge the underlying system object wrapping any properties.</param>

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(
            IFrameworkItem frameworkItem, 
            UnboundReferences unboundReferences, 
            bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            var typedFrameworkItem = frameworkItem as AstAdfColumnMappingKeyValueNode;

            if (typedFrameworkItem != null) {

                // The element bound to this node is looked up once and reused for both attributes.
                // When nothing is bound, the annotation step is skipped, but the values are still
                // assigned.
                XElement xmlNode = ((XmlMapping.GetXObject() as XElement));
                XName xName;

                xName = XName.Get("SourceColumn");

                if (xmlNode != null) {

                    // clean up the old (but stil bound) xname binding
                    var boundXObject = xmlNode.Attribute(xName);

                    // The attribute's annotation is moved to this node before the property is
                    // assigned. This way the change raised by the assignment is tied to an
                    // attribute that points back here, not to the item it was merged from.
                    if (boundXObject != null) {
                        boundXObject.RemoveAnnotations(typeof (IFrameworkItem));
                        boundXObject.AddAnnotation(this);
                    }
                }

                // This assignment goes through the setter, so it counts toward validation and may
                // raise a change event and emit markup.
                SourceColumn = typedFrameworkItem.SourceColumn;

                xName = XName.Get("SinkColumn");

                if (xmlNode != null) {

                    // clean up the old (but stil bound) xname binding
                    var boundXObject = xmlNode.Attribute(xName);

                    // The SinkColumn attribute gets the same re-annotation as SourceColumn, again
                    // before its value is assigned.
                    if (boundXObject != null) {
                        boundXObject.RemoveAnnotations(typeof (IFrameworkItem));
                        boundXObject.AddAnnotation(this);
                    }
                }

                SinkColumn = typedFrameworkItem.SinkColumn;
            }
        }

        #endregion

        #region EmitXmlForAction(AstEnginePropertyAction action) 

        /// <summary>
        /// This method emits the Xml defined in the XmlParsePath for the property being subscribed to run by the provided action if
        /// if the action qualifies under being associated with a child being changed for a given parent item.
        /// </summary>
        /// <param name="action">The subscribed action.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // No markup is written until the mapping to the element is complete. Changes made
            // before then do not reach the markup through this path.
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);

                if (action.PropertyName == "SourceColumn") {
                    SourceColumn_EmitSingletonXml();
                }

                if (action.PropertyName == "SinkColumn") {
                    SinkColumn_EmitSingletonXml();
                }
            }
        }

        #endregion

        #region EmitXmlForProperty(String propertyName, int index) 

        /// <summary>
        /// This method emits the Xml defined in the XmlParsePath for the property being passed as the
        /// first parameter.
        /// </summary>
        /// <param name="propertyName">The name of the property to emit the Xml for.</param>
        /// <param name="index">The index of the property in a collection property to emit Xml for, set to -1 if it's a standard property.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(String propertyName, int index)
        {
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForProperty(propertyName, index);

                if (propertyName == "SourceColumn") {
                    SourceColumn_EmitSingletonXml();
                }

                if (propertyName == "SinkColumn") {
                    SinkColumn_EmitSingletonXml();
                }
            }
        }
        #endregion

        #region Emitters

        private void SourceColumn_EmitSingletonXml()
        {
            XElement xmlNode = ((XmlMapping.GetXObject() as XElement));
            if (xmlNode != null)
            {
                // A null value removes the attribute instead of writing an empty one, so null and
                // empty string stay distinct in the bound markup.
                if (SourceColumn == null)
                {
                    var xa = xmlNode.Attribute(XName.Get("SourceColumn"));
                    if (xa != null) { xa.Remove(); }
                }
                else
                {
                    XName xName = XName.Get("SourceColumn");
                    xmlNode.SetAttributeValue(xName, SourceColumn == null ? string.Empty : SourceColumn.ToString());
                }
            }
        }

        private void SinkColumn_EmitSingletonXml()
        {
            XElement xmlNode = ((XmlMapping.GetXObject() as XElement));
            if (xmlNode != null)
            {
                // A null value removes the attribute instead of writing an empty one, so null and
                // empty string stay distinct in the bound markup.
                if (SinkColumn == null)
                {
                    var xa = xmlNode.Attribute(XName.Get("SinkColumn"));
                    if (xa != null) { xa.Remove(); }
                }
                else
                {
                    XName xName = XName.Get("SinkColumn");
                    xmlNode.SetAttributeValue(xName, SinkColumn == null ? string.Empty : SinkColumn.ToString());
                }
            }
        }

        #endregion        

        /// <summary>
        /// Any initialization that takes place when "new" is called.
        /// </summary>
        private void InitializeAstNode()
        {
        }

        #region Validate(ValidationReporter validationReporter)

        /// <summary>
        /// Called to validate an element and its children and collects any errors and warnings found.
        /// </summary>
        /// <param name="validationReporter">Provides all necessary services for validating the element and reporting validation issues.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void Validate(ValidationReporter validationReporter)
        {
            base.Validate(validationReporter);

            // validate SourceColumn
            if (_countSetSourceColumn < 1) {
                // This is reported as a compile error when SourceColumn was never assigned through
                // its setter, for example when the attribute was absent at parse time.
                validationReporter.Report(this, "SourceColumn", Severity.CompileError, ValidationCode.RequiredValue, "Required property 'SourceColumn' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'SourceColumn'.");
            }

            // validate SinkColumn
            if (_countSetSinkColumn < 1) {
                validationReporter.Report(this, "SinkColumn", Severity.CompileError, ValidationCode.RequiredValue, "Required property 'SinkColumn' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'SinkColumn'.");
            }

        }

        #endregion

        #region BindingScopeBoundaries

        /// <summary>
        /// Enumerates any scope boundaries immediately connected to this node.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> {ScopeBoundary};
        }

        #endregion

        #region public IFrameworkItem Duplicate() / Duplicate(IFrameworkItem parentItem)/ Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) / DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) / DuplicateHusk(IFrameworkItem parentItem)

        /// <summary>
        /// Creates a copy of this item and automatically adds it to the parent.
        /// </summary>
        /// <returns>The duplicated framework item</returns>
        public override IFrameworkItem Duplicate()
        {
            // The copy is created under the same parent as this node.
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Duplicates the specified framework item.
        /// </summary>
        /// <param name="duplicateMapping">Dictionary containing mapping of framework symbols to duplicate symbols.</param>
        /// <returns>A duplicate framework item.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Creates a copy of this item and all its descendants.
        /// </summary>
        /// <param name="parentItem">The parent for this new item.</param>
        /// <returns>The item Duplicated</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Creates a copy of this item and all its descendants.
        /// </summary>
        /// <param name="parentItem">The parent for this new item.</param>
        /// <param name="duplicateMapping">Dictionary containing mapping of framework symbols to duplicate symbols.</param>
        /// <returns>The item Duplicated</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call must add an entry for this node to duplicateMapping. If it does not, the
            // indexer below throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // The husk registered for this node is filled in place, and that same instance is
            // returned.
            DuplicateInto(duplicateMapping[this], duplicateMapping);

          
            return duplicateMapping[this];
        }

        /// <summary>
        /// Method called to overwrite properties of the current instance and its descendents with duplicate properties from the passed "targetItem" parameter.
        /// </summary>
        /// <param name="targetItem">The item to Duplicate Into.</param>
        /// <param name="duplicateMapping">Dictionary containing mapping of framework symbols to duplicate symbols.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // A subclass instance is accepted as the target, because IsAssignableFrom allows
            // derived types. A null target or a target of an unrelated type throws, and this check
            // runs after the base has already copied its part.
            if (targetItem == null || !(typeof(AstAdfColumnMappingKeyValueNode).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var typedTargetItem = (AstAdfColumnMappingKeyValueNode)targetItem;

            typedTargetItem.SourceColumn = SourceColumn;
            typedTargetItem.SinkColumn = SinkColumn;
        }

        /// <summary>
        /// Internal method to create an empty, unpopulated duplicate of this node.
        /// </summary>
        /// <param name="parentItem">The item to serve as the new duplicates parent.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Only the mapping's property and element names are carried over. Both columns stay
            // unset until DuplicateInto assigns them.
            return new AstAdfColumnMappingKeyValueNode(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };

        }
        #endregion

        #region public void GetJson ( StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        
        /// <summary>
        /// Returns the JSON representation of this element and its children.
        /// </summary>
        /// <param name="builder">The string builder to add the JSON fragment to.</param>
        /// <param name="overrideProperties">Optional list of json fragments used for special cases, such as xdb and file system object references.</param>
        /// <param name="includeLeadingComma">Used to keep track of if this element is the first in sequence or need to be appended to another element with a comma.</param>
        /// <param name="includeGuid">Determines if the guids will be included in the JSON output.</param>
        /// <param name="includeScopedName">Determines if scoped name should be included in the JSON output.</param>
        /// <param name="camelCaseNames">Determines if property names should be camel case in the JSON output.</param>
        /// <param name="includeObjectType">Determines if fully qualified object name should be included in the JSON output.</param>
        /// <param name="includeDefaultValues">Determines if values equal to their defaults should be included in the JSON output.</param>
        /// <param name="includeNullValues">Determines if values that are null should be included in the JSON output.</param>
        /// <param name="includeEmptyCollections">Determines if empty collections should be included in the JSON output.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid
                  , bool includeScopedName, bool camelCaseNames, bool includeObjectType
                  , bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections
                  )
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Null properties are left out unless includeNullValues is set. When they are
            // included, they are written as a literal null rather than an empty string.
            if ((SourceColumn != null) | includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sourceColumn" : "SourceColumn", SourceColumn == null ? "null" : "\"" + SourceColumn.ToString().JsonEscape() + "\"");
                // Once a property has been written, every later property in this object needs a
                // leading comma. For example, writing only SinkColumn produces "SinkColumn": "x"
                // with no comma in front.
                includeLeadingComma = true;
            }

            if ((SinkColumn != null) | includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "sinkColumn" : "SinkColumn", SinkColumn == null ? "null" : "\"" + SinkColumn.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }

        }

        #endregion

        #region GetReflectionInfoFromXmlParsePath(string input)

        /// <summary>
        /// Translates a string of xml path elements into reflection info, such as XElement using the element name XName, XAttribute using the name XName, or
        /// PropertyInfo using attribute name.
        /// </summary>
        /// <param name="input">The Xml parse path was defined.</param>
        /// <returns>The propertyInfo, XElement, or XAttribute match to the input string.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment names are resolved here. Any path containing "/" goes straight
            // to the base, and a null input throws on IndexOf.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "SourceColumn")
                {
                    return typeof (AstAdfColumnMappingKeyValueNode).GetProperty("SourceColumn");
                }
                if (input == "SinkColumn")
                {
                    return typeof (AstAdfColumnMappingKeyValueNode).GetProperty("SinkColumn");
                }
            }
            return AstAdfTabularTranslatorBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }

        #endregion

        #region GetPotentialParentProperties()

        /// <summary>
        /// Returns the potential properties this element can be a child of.
        /// </summary>
        /// <returns>Collection of PropertyInfo objects</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // This node can only appear under the TabularTranslator property of a copy activity.
            return new List<PropertyInfo>{typeof (AstAdfCopyActivityNode).GetProperty("TabularTranslator")};
        }

        #endregion

        #region StructureEquals(object value)
        
        /// <summary>
        /// Determines whether the specified object is structurally equivalent to the current object.
        /// </summary>
        /// <param name="value">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        
        public override bool StructureEquals(object value)
        {
            AstAdfColumnMappingKeyValueNode that = value as AstAdfColumnMappingKeyValueNode;
            return that != null && this.StructureEquals(that);
        }

        /// <summary>
        /// Determines whether the specified object is structurally equivalent to the current object.
        /// </summary>
        /// <param name="value">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        
        private bool StructureEquals(AstAdfColumnMappingKeyValueNode value)
        {
            if(!base.StructureEquals(value))
            {
                return false; 
            }
        
            // String inequality compares by ordinal value. Two nulls count as equal, and null
            // differs from an empty string.
            if(this.SourceColumn != value.SourceColumn)
            {
                return false; 
            }

            if(this.SinkColumn != value.SinkColumn)
            {
                return false; 
            }


            return true;
        }
        
        #endregion

        #region friendlyTypeName

        /// <summary>
        /// Gets the friendly name of this framework item.
        /// </summary>
        static public string FriendlyTypeNameStatic 
        {
            get { return "AdfColumnMappingKeyValue"; }
        }
        /// <summary>
        /// Gets the friendly name of this framework item.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName 
        {
            get { return FriendlyTypeNameStatic; }
        }
        #endregion

        #region ParseAttribute(XAttribute attribute, ParserContext context)

        /// <summary>
        /// Parses the attribute. 
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        /// <param name="context">The context.</param>
        protected override void ParseAttribute(
            System.Xml.Linq.XAttribute attribute, 
            Ixvatro.Flow.FlowFramework.Engine.ParserContext context) 
        {

            if(attribute.Name == "SinkColumn")
            {
                // The attribute is tagged with this node and the property name so that later
                // changes can find which node and property own it. The return keeps the base from
                // also parsing it.
                SinkColumn = attribute.Value;

                attribute.AddAnnotation(this);
                attribute.AddAnnotation("SinkColumn");
                return;
            }

            if(attribute.Name == "SourceColumn")
            {
                SourceColumn = attribute.Value;

                attribute.AddAnnotation(this);
                attribute.AddAnnotation("SourceColumn");
                return;
            }

            
            base.ParseAttribute(attribute, context);
        }
        #endregion
        
        #region DefaultValues

        static public string SourceColumnDefaultValue
        {
            get
            {
                return null;
            }
        }
    
        static public string SinkColumnDefaultValue
        {
            get
            {
                return null;
            }
        }
    

        /// <summary>
        /// Gets the default value for the property specified.
        /// </summary>
        /// <param name="propertyName">Name of the property to get a default value for.</param>
        /// <returns>The default value for the property specified.</returns>
        static public object GetDefaultValue(string propertyName)
        {
            if (propertyName == "SourceColumn") 
            {
                return SourceColumnDefaultValue;
            }

            if (propertyName == "SinkColumn") 
            {
                return SinkColumnDefaultValue;
            }

            return AstAdfTabularTranslatorBaseNode.GetDefaultValue(propertyName);
        }
      
        /// <summary>
        /// Gets the default value for the property specified.
        /// </summary>
        /// <typeparam name="T">Type to return</typeparam>
        /// <param name="propertyName">Name of the property to get a default value for.</param>
        /// <returns>The default value for the property specified.</returns>
        static public T GetDefaultValue<T>(string propertyName)
        {
            // Both defaults are null. Asking for a non-nullable value type T therefore throws on
            // unboxing, while reference or nullable types get null.
            return (T)GetDefaultValue(propertyName);
        }
        #endregion

        #region GetBimlFragment function for elements
        /// <summary>
        /// Returns the Biml fragment representation of this element and its children.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // self closing element
            string nodeName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", nodeName);

            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
            }

            // The element self-closes when there are no child nodes. Otherwise, the children are
            // written one indent level deeper, followed by a closing tag.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", nodeName);
            }
        }

        /// <summary>
        /// Returns the Biml fragment representation of this element's attributes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        override protected void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Both attributes are always written. A null value is emitted as an empty string, so
            // after a re-parse it comes back as "" rather than null.
            builder.Append(@" SourceColumn=""{0}""", SourceColumn == null ? string.Empty : SourceColumn.ToString().EscapeXmlAttribute());
            builder.Append(@" SinkColumn=""{0}""", SinkColumn == null ? string.Empty : SinkColumn.ToString().EscapeXmlAttribute());
        }
        #endregion

    #endregion

    }

    #endregion
}

#pragma warning restore 1591
