/*
 * Adds an integer WriteBatchSize attribute, defaulting to -1, to an abstract node derived from
 * AstAdfDatasetSinkBaseNode. It keeps that attribute consistent across the node's live XML, Biml
 * text, JSON, copy, merge, duplicate and equality paths. Apart from the constructor's initial
 * default, every write goes through the setter, so parsing, copying, merging and duplication all
 * get the read-only check, the change events and the explicit-set flag. Instance overrides such as
 * CopyFrom, MergeFrom, GetJson and DuplicateInto run the base class's version first and then
 * handle only WriteBatchSize. Lookups by name check for WriteBatchSize first and pass any other
 * name to AstAdfDatasetSinkBaseNode. Output rules differ: live XML emission writes the attribute
 * once it has been explicitly changed, while Biml text and JSON skip it whenever it equals -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Annotations;
using Ixvatro.Flow.FlowFramework.Common;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Online;
using FrameworkItemFlags = Ixvatro.Flow.FlowFramework.Model.FrameworkItemFlags;

namespace Ixvatro.Languages.Biml.DataFactory
{
    #region AstAdfWriteBatchSizeBaseNode
    /// <summary>
    /// Abstract, so every Duplicate overload except DuplicateInto throws; DuplicateInto is the
    /// shared step that copies WriteBatchSize onto a target created elsewhere.
    /// </summary>
    public abstract class AstAdfWriteBatchSizeBaseNode : AstAdfDatasetSinkBaseNode
    {
        #region Constructor
        /// <summary>
        ///     Constructor for the AstAdfWriteBatchSizeBaseNode class
        /// </summary>
        /// <param name="parentItem">The parent framework item</param>
        /// <exception cref="ArgumentNullException">You must supply this object with a valid parent</exception>
        protected AstAdfWriteBatchSizeBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Sets the field directly instead of going through the setter, so construction raises
            // no change event and leaves the explicit-set flag false while WriteBatchSize starts
            // at -1.
            InitializeAstNode();
        }
        #endregion

        #region Internal Properties
        // No Internal Properties
        #endregion

        #region SchemaManagerProperties
        #endregion

        #region RestProperties
        private int _writeBatchSize;
        /// <summary>
        /// Becomes true only when a set actually changes the value, and nothing in this class
        /// resets it; WriteBatchSize_EmitSingletonXml writes the XML attribute only when it is
        /// true, so a node still holding its constructed default emits nothing there.
        /// </summary>
        private bool _isWriteBatchSizeExplicitlySet;
        /// <summary>
        /// Counts every set call that passes the read-only check, including ones that store the
        /// same value again.
        /// </summary>
        private int _countSetWriteBatchSize;
        #endregion

        #region WriteBatchSizeProperty
        /// <summary>
        /// Binds the property to an unqualified XML attribute named WriteBatchSize; ParseAttribute,
        /// the emitters and the JSON and Biml writers all use that same name.
        /// </summary>
        [AstXNameBinding("WriteBatchSize", PropertyRole.Data, SchemaType.Attribute)]
        public int WriteBatchSize
        {
            get { return _writeBatchSize; }
            set 
            {
                // Writes to a read-only node are dropped silently unless the global override flag
                // is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetWriteBatchSize++;
                    // With change events globally disabled, the value is stored and the flag is
                    // raised on a real change, but no notification of any kind is sent.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_writeBatchSize != value)
                        {
                            _isWriteBatchSizeExplicitlySet = true;
                        }
                        _writeBatchSize = value;
                        return;
                    }
                    // Assigning the current value again does nothing here, so no flag and no
                    // event; for example 100 then 100 raises one event, and a following 200 raises
                    // a second one with old value 100.
                    if (_writeBatchSize != value)
                    {
                        int oldValue = _writeBatchSize;
                        _writeBatchSize = value;
                        _isWriteBatchSizeExplicitlySet = true;
                        // The field and the flag are updated before notifying, so handlers that
                        // read WriteBatchSize already see the new value.
                        VulcanOnPropertyChanged("WriteBatchSize", oldValue, _writeBatchSize);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WriteBatchSize"));
                        }
                    }  
                } 
            }
        }
        #endregion

        #region Get Value
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Checks this class's one property name and defers every other name to the base.
            if (propertyName == "WriteBatchSize") return WriteBatchSize;

            return base.GetPropertyValue(propertyName);
        }
        #endregion

        #region Copy From
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Base properties are copied first; a source of another type leaves WriteBatchSize
            // unchanged.
            base.CopyFrom(frameworkItem, unboundReferences);
            
            AstAdfWriteBatchSizeBaseNode typedParent = frameworkItem as AstAdfWriteBatchSizeBaseNode;
            if (typedParent != null)
            {
                WriteBatchSize = typedParent.WriteBatchSize;
            }
        }
        #endregion
        
        #region Merge From
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            
            AstAdfWriteBatchSizeBaseNode typedParent = frameworkItem as AstAdfWriteBatchSizeBaseNode;
            if (typedParent != null)
            {
                // Reassigns an existing WriteBatchSize attribute on this node's XML element by
                // stripping its IFrameworkItem annotations and adding this node, so the attribute
                // maps back here. If there is no element or no attribute, only the value is
                // copied.
                XElement obj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
                XName name = XName.Get("WriteBatchSize");
                if (obj != null)
                {
                    XAttribute subObj = obj.Attribute(name);
                    if (subObj != null)
                    {
                        subObj.RemoveAnnotations(typeof(IFrameworkItem));
                        subObj.AddAnnotation(this);
                    }
                }
                // Assigned through the setter, so a differing value sets the explicit flag and
                // raises change notifications on this node.
                WriteBatchSize = typedParent.WriteBatchSize;
            }
        }
        #endregion

        #region EmitXmlForAction
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Nothing is written until the XML mapping is complete, and base properties are
            // emitted before this class's attribute.
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);
                if (action.PropertyName == "WriteBatchSize")
                {
                    WriteBatchSize_EmitSingletonXml();
                }
            }
        }
        #endregion

        #region EmitXmlForProperty
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Same gate and order as EmitXmlForAction, selected by property name; the index is
            // only passed on to the base.
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForProperty(propertyName, index);
                if (propertyName == "WriteBatchSize")
                {
                    WriteBatchSize_EmitSingletonXml();
                }
            }
        }
        #endregion

        #region EmitXml for Singleton Properties
        private void WriteBatchSize_EmitSingletonXml()
        {
            // Does nothing if the mapped object is not an element.
            XElement xe = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (xe != null)
            {
                XName aName = XName.Get("WriteBatchSize");
                // Only ever sets the attribute. A value that was never explicitly changed leaves
                // the element untouched, and this method does not remove an existing attribute.
                // Invariant culture keeps the text independent of the current culture.
                if (_isWriteBatchSizeExplicitlySet)
                {
                    xe.SetAttributeValue(aName, WriteBatchSize.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        #endregion
        #region InitializeProperties
        private void InitializeAstNode()
        {
            _writeBatchSize = WriteBatchSizeDefaultValue;
        }
        #endregion
        #region Reset Properties
        // No Reset Properties
        #endregion
        #region FriendlyName
        #endregion
        #region BinaryProperties
        // No Binary Properties
        #endregion
        #region TypeConverterProperties
        // No Type Converter Properties
        #endregion
        #region GetBindingScopeBoundaries
        /// <summary>
        ///     Gets all of the open data binding scopes that this object starts.
        /// </summary>
        /// <returns>IEnumerable of all scope boundaries</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Builds a new one-element list holding ScopeBoundary on every call.
            return new List<IScopeBoundary>{{ScopeBoundary}};
        }
        #endregion

        #region Duplicate()
        /// <summary>
        ///     Not supported as it cannot be the ancestor to a fully functioning class.
        /// </summary>
        /// <returns>Will always throw</returns>
        /// <exception cref="System.NotSupportedException">Cannot duplicate an abstract class</exception>
        public override IFrameworkItem Duplicate()
        {
            throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        /// <summary>
        ///     Not supported as it cannot be the ancestor to a fully functioning class.
        /// </summary>
        /// <returns>Will always throw</returns>
        /// <exception cref="System.NotSupportedException">Cannot duplicate an abstract class</exception>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        /// <summary>
        ///     Not supported as it cannot be the ancestor to a fully functioning class.
        /// </summary>
        /// <param name="parentItem">Parent node</param>
        /// <returns>Will always throw</returns>
        /// <exception cref="System.NotSupportedException">Cannot duplicate an abstract class</exception>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        /// <summary>
        ///     Not supported as it cannot be the ancestor to a fully functioning class.
        /// </summary>
        /// <param name="parentItem">Parent node</param>
        /// <returns>Will always throw</returns>
        /// <exception cref="System.NotSupportedException">Cannot duplicate an abstract class</exception>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        /// <summary>
        ///     Part of the Duplicate process, this method takes a shell and fills out all properties, but not the collections
        /// </summary>
        /// <param name="targetItem">The target of the duplication</param>
        /// <param name="duplicateMapping">A dictionary of node mappings</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Inherited properties are copied first; then a null target, or one not derived from
            // this class, throws ArgumentException before WriteBatchSize is assigned through the
            // target's setter.
            base.DuplicateInto(targetItem, duplicateMapping);
            
            if (targetItem == null || typeof (AstAdfWriteBatchSizeBaseNode).IsAssignableFrom(targetItem.GetType()) == false)
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            ((AstAdfWriteBatchSizeBaseNode) targetItem).WriteBatchSize = WriteBatchSize;
        }
        /// <summary>
        ///     Not supported as it cannot be the ancestor to a fully functioning class.
        /// </summary>
        /// <param name="parentItem">Parent node</param>
        /// <returns>Will always throw</returns>
        /// <exception cref="System.NotSupportedException">Cannot duplicate an abstract class</exception>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
        }
        #endregion

        #region Json Related Functionality
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its members first and may set includeLeadingComma, which decides
            // whether this entry gets a leading comma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // Written when the value is not -1 or when defaults are requested. Example:
            // WriteBatchSize 1000 with camelCase on and a leading comma gives ,"writeBatchSize":
            // 1000. includeLeadingComma is then left true so the next property is comma-separated.
            if (WriteBatchSize != WriteBatchSizeDefaultValue || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "writeBatchSize" : "WriteBatchSize", WriteBatchSize.ToString(CultureInfo.InvariantCulture));
                includeLeadingComma = true;        
            }
        }
        #endregion Json Related Functionality

        #region GetReflectionInfo
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Handles only single-segment paths; a path containing a slash, or any name other than
            // WriteBatchSize, goes to the base class's static lookup.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "WriteBatchSize")
                {
                    return typeof(AstAdfWriteBatchSizeBaseNode).GetProperty("WriteBatchSize");
                }
            }
            return AstAdfDatasetSinkBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns a new empty list, since this class contributes no parent properties.
            return new List<System.Reflection.PropertyInfo>();
        }        
        #endregion
        
        #region ToAstNodeString
        #endregion
        
        #region StructureEquals
        /// <summary>
        ///     Determines if another object is structurally identical to this one
        /// </summary>
        /// <param name="value">The object to compare against</param>
        /// <returns>True if structurally identical.  False if otherwise.</returns>
        public override bool StructureEquals(object value)
        {
            // A null argument, or any object not of this type, compares unequal.
            AstAdfWriteBatchSizeBaseNode typedValue = value as AstAdfWriteBatchSizeBaseNode;
            return ReferenceEquals(null, typedValue) == false && StructureEquals(typedValue);
        }
        /// <summary>
        ///     Determines if another AstAdfWriteBatchSizeBaseNode instance is identical to this one
        /// </summary>
        /// <param name="value">The object to compare against</param>
        /// <returns>True if structurally identical.  False if otherwise.</returns>
        private bool StructureEquals(AstAdfWriteBatchSizeBaseNode value)
        {            
            // Base structure must match first; then the one added property is compared by value.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (WriteBatchSize != value.WriteBatchSize)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region File Property Handling
        /// <summary>
        ///     Gets the friendly type name used to identify this node type.
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "AdfWriteBatchSizeBase"; } }
        /// <summary>
        ///     Gets the friendly type name used to identify this node type.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <summary>
        ///     Parses an XML attribute given the appropriate context.
        /// </summary>
        /// <param name="attribute">Attribute to parse</param>
        /// <param name="context">The current contextual state of the parser</param>
        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // The name carries no namespace, so only an unqualified WriteBatchSize attribute
            // matches.
            if (attribute.Name == (System.Xml.Linq.XName)"WriteBatchSize")
            {
                int tempWriteBatchSize;
                // A value that is not a valid integer under the current culture, such as 10.5 or
                // an empty string, is dropped and the property keeps its current value.
                if (int.TryParse(attribute.Value, out tempWriteBatchSize))
                {
                    WriteBatchSize = tempWriteBatchSize;
                }
                // The attribute is annotated with this node and its property name whether or not
                // parsing succeeded, and the early return keeps the base parser from seeing it.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("WriteBatchSize");
				return;
            }
            base.ParseAttribute(attribute, context);
        }
        #endregion File Property Handling
        #region DefaultValue
        /// <summary>
        /// GetJson and GetBimlAttributeFragment compare against this -1 and omit WriteBatchSize
        /// when it matches.
        /// </summary>
        public static int WriteBatchSizeDefaultValue { get { return -1; } }
        /// <summary>
        /// Resolves WriteBatchSize here and passes other names up the static chain to
        /// AstAdfDatasetSinkBaseNode.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName == "WriteBatchSize") return WriteBatchSizeDefaultValue;

            
            return AstAdfDatasetSinkBaseNode.GetDefaultValue(propertyName);
        }
        /// <remarks> This method is strictly a code generation artifact, developers should not use it</remarks>
        public static new T GetDefaultValue<T>(string propertyName) { return (T)AstAdfWriteBatchSizeBaseNode.GetDefaultValue(propertyName);}        

        #endregion DefaultValue

        #region GetBimlXmlFragment
        #region GetBimlFragment
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // GetSchemaLocalName supplies the element name, and attributes come from the virtual
            // GetBimlAttributeFragment, so a derived override adds its own attributes to the same
            // tag.
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);

            //write namespace here
            if (includeDefaultNamespace)
            {
                // Appended after the attributes, and only when the caller asks for it.
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // With no child nodes the tag self-closes; otherwise the children are written one
            // indent level deeper and the closing tag reuses the opening indent.
            if (HasAnyBimlChildNodes() == false)
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");

                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }
        /// <summary>
        /// Populate the builder with the attribute portion of the Biml definition that this node represents.
        /// </summary>
        /// <param name="builder"></param>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Omitted at -1, so a node explicitly set back to -1 writes no attribute here, whereas
            // live XML emission goes by the explicit-set flag instead.
            if (WriteBatchSize != WriteBatchSizeDefaultValue)
            {
                // The invariant-culture text is escaped for use inside a double-quoted attribute.
                builder.Append(" WriteBatchSize=\"{0}\"", WriteBatchSize.ToString(CultureInfo.InvariantCulture).EscapeXmlAttribute());
            }
        }
        #endregion GetBimlFragment
        #endregion
    }
    #endregion
}
