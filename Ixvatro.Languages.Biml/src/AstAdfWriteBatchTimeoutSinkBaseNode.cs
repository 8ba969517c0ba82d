/*
 * Adds a string WriteBatchTimeout attribute, null by default, on top of
 * AstAdfWriteBatchSizeBaseNode. It carries that attribute through parsing, validation, live XML
 * emission, JSON, Biml text, copy, merge, duplication and equality. The value is kept as raw text:
 * ParseAttribute stores whatever the attribute holds, and only CustomValidate checks that it
 * parses as a TimeSpan, reporting a warning. Apart from its null start, every write goes through
 * the setter, which guards read-only nodes, raises change events and marks the value as explicitly
 * set. Null means absent throughout: live emission removes the attribute, JSON skips it unless
 * null values are requested, and Biml text leaves it out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    #region AstAdfWriteBatchTimeoutSinkBaseNode
    /// <summary>
    /// Abstract, so the Duplicate overloads other than DuplicateInto throw; DuplicateInto copies
    /// WriteBatchTimeout after the base class has copied WriteBatchSize.
    /// </summary>
    public abstract class AstAdfWriteBatchTimeoutSinkBaseNode : AstAdfWriteBatchSizeBaseNode
    {
        #region Constructor
        /// <summary>
        ///     Constructor for the AstAdfWriteBatchTimeoutSinkBaseNode class
        /// </summary>
        /// <param name="parentItem">The parent framework item</param>
        /// <exception cref="ArgumentNullException">You must supply this object with a valid parent</exception>
        protected AstAdfWriteBatchTimeoutSinkBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // InitializeAstNode sets nothing, so WriteBatchTimeout starts null and unflagged; the
            // base constructor has already set WriteBatchSize to -1.
            InitializeAstNode();
        }
        #endregion

        #region CustomValidate
        public override void CustomValidate(ValidationReporter validationReporter)
        {
            // Base validation runs before the timeout check.
            base.CustomValidate(validationReporter);

            TimeSpan tempWriteBatchTimeout;
            // Null, empty or whitespace values are skipped. Anything else must satisfy
            // TimeSpan.TryParse, which accepts more than hh:mm:ss, for example 1.02:00:00 or 10
            // (ten days). So 00:05:00 passes while 5m yields a warning, and the stored value is
            // never changed.
            if (string.IsNullOrWhiteSpace(WriteBatchTimeout) == false && TimeSpan.TryParse(WriteBatchTimeout, out tempWriteBatchTimeout) == false)
            {
                // Reported as a Warning with the UserDefined code against the WriteBatchTimeout
                // property, naming this node through ItemLabel.
                validationReporter.Report(this, "WriteBatchTimeout", Severity.Warning, ValidationCode.UserDefined, "The property 'WriteBatchTimeout' for '" + ItemLabel + "' must be in TimeSpan format.", "" + "Correctly format 'WriteBatchTimeout'. The format must match: hh:mm:ss.");
            }
        }
        #endregion

        #region Internal Properties
        // No Internal Properties
        #endregion

        #region SchemaManagerProperties
        #endregion

        #region RestProperties
        private string _writeBatchTimeout;
        /// <summary>
        /// True only after a set that changes the value; WriteBatchTimeout_EmitSingletonXml writes
        /// a non-null value only when it is true.
        /// </summary>
        private bool _isWriteBatchTimeoutExplicitlySet;
        /// <summary>
        /// Counts each set that passes the read-only check, even when the value is unchanged.
        /// </summary>
        private int _countSetWriteBatchTimeout;
        #endregion

        #region WriteBatchTimeoutProperty
        /// <summary>
        /// Bound to an unqualified XML attribute named WriteBatchTimeout, the same name
        /// ParseAttribute and the writers use.
        /// </summary>
        [AstXNameBinding("WriteBatchTimeout", PropertyRole.Data, SchemaType.Attribute)]
        public string WriteBatchTimeout
        {
            get { return _writeBatchTimeout; }
            set 
            {
                // Ignored when the node is read-only unless the global override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetWriteBatchTimeout++;
                    // With events disabled, the value is stored and flagged on a real change, and
                    // nothing is sent.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_writeBatchTimeout != value)
                        {
                            _isWriteBatchTimeoutExplicitlySet = true;
                        }
                        _writeBatchTimeout = value;
                        return;
                    }
                    // String inequality compares contents, so assigning an equal string raises no
                    // event, while changing null to 00:10:00 raises one with old value null.
                    if (_writeBatchTimeout != value)
                    {
                        string oldValue = _writeBatchTimeout;
                        _writeBatchTimeout = value;
                        _isWriteBatchTimeoutExplicitlySet = true;
                        // Old and new values go to VulcanOnPropertyChanged before the optional
                        // notification target is told.
                        VulcanOnPropertyChanged("WriteBatchTimeout", oldValue, _writeBatchTimeout);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("WriteBatchTimeout"));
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
            // Checks its own property name first; every other name, including WriteBatchSize, is
            // resolved by the base.
            if (propertyName == "WriteBatchTimeout") return WriteBatchTimeout;

            return base.GetPropertyValue(propertyName);
        }
        #endregion

        #region Copy From
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Base properties, including WriteBatchSize, are copied before WriteBatchTimeout; a
            // source not of this type leaves WriteBatchTimeout as it is.
            base.CopyFrom(frameworkItem, unboundReferences);
            
            AstAdfWriteBatchTimeoutSinkBaseNode typedParent = frameworkItem as AstAdfWriteBatchTimeoutSinkBaseNode;
            if (typedParent != null)
            {
                WriteBatchTimeout = typedParent.WriteBatchTimeout;
            }
        }
        #endregion
        
        #region Merge From
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
            
            AstAdfWriteBatchTimeoutSinkBaseNode typedParent = frameworkItem as AstAdfWriteBatchTimeoutSinkBaseNode;
            if (typedParent != null)
            {
                // Reassigns an existing WriteBatchTimeout attribute on this node's element to this
                // node by removing its IFrameworkItem annotations and adding this, before the
                // value is copied through the setter.
                XElement obj = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
                XName name = XName.Get("WriteBatchTimeout");
                if (obj != null)
                {
                    XAttribute subObj = obj.Attribute(name);
                    if (subObj != null)
                    {
                        subObj.RemoveAnnotations(typeof(IFrameworkItem));
                        subObj.AddAnnotation(this);
                    }
                }
                WriteBatchTimeout = typedParent.WriteBatchTimeout;
            }
        }
        #endregion

        #region EmitXmlForAction
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Runs only after the XML mapping is complete, and base attributes such as
            // WriteBatchSize are emitted first.
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForAction(action);
                if (action.PropertyName == "WriteBatchTimeout")
                {
                    WriteBatchTimeout_EmitSingletonXml();
                }
            }
        }
        #endregion

        #region EmitXmlForProperty
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            // Same gate and order as EmitXmlForAction, selected by property name.
            if (XmlMapping.IsMappingComplete)
            {
                base.EmitXmlForProperty(propertyName, index);
                if (propertyName == "WriteBatchTimeout")
                {
                    WriteBatchTimeout_EmitSingletonXml();
                }
            }
        }
        #endregion

        #region EmitXml for Singleton Properties
        private void WriteBatchTimeout_EmitSingletonXml()
        {
            // Nothing happens unless the mapped object is an element.
            XElement xe = XmlMapping.GetXObject() as System.Xml.Linq.XElement;
            if (xe != null)
            {
                // A null value removes any existing attribute, whether or not it was explicitly
                // set.
                if (WriteBatchTimeout == null)
                {
                    XAttribute att = xe.Attribute(XName.Get("WriteBatchTimeout"));
                    if (att != null)
                    {
                        att.Remove();
                    }
                }
                else
                {
                    XName aName = XName.Get("WriteBatchTimeout");
                    // A non-null value is written only once it has been explicitly changed, and an
                    // empty string becomes an empty attribute rather than a removal.
                    if (_isWriteBatchTimeoutExplicitlySet)
                    {
                        xe.SetAttributeValue(aName, WriteBatchTimeout == null ? String.Empty : WriteBatchTimeout.ToString());
                    }
                }
            }
        }
        #endregion
        #region InitializeProperties
        /// <summary>
        /// Intentionally empty: the string field already starts null, which matches
        /// WriteBatchTimeoutDefaultValue.
        /// </summary>
        private void InitializeAstNode()
        {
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
            // The base DuplicateInto copies the inherited properties and throws for a null target
            // or one outside its own type before this check runs.
            base.DuplicateInto(targetItem, duplicateMapping);
            
            // A target derived from AstAdfWriteBatchSizeBaseNode but not from this class gets past
            // the base check and fails here with ArgumentException.
            if (targetItem == null || typeof (AstAdfWriteBatchTimeoutSinkBaseNode).IsAssignableFrom(targetItem.GetType()) == false)
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            ((AstAdfWriteBatchTimeoutSinkBaseNode) targetItem).WriteBatchTimeout = WriteBatchTimeout;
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
            // The base writes WriteBatchSize and earlier members first and updates
            // includeLeadingComma.
            base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // Written when the value is non-null or when null values are requested. Example:
            // 00:10:00 with camelCase gives "writeBatchTimeout": "00:10:00" after an optional
            // comma, and null with includeNullValues gives a bare null. Non-null text is
            // JsonEscape'd inside the quotes.
            if (WriteBatchTimeout != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "writeBatchTimeout" : "WriteBatchTimeout", WriteBatchTimeout == null ? "null" : "\u0022" + WriteBatchTimeout.ToString().JsonEscape() + "\u0022");
                // Later properties now need a leading comma.
                includeLeadingComma = true;
            }
        }
        #endregion Json Related Functionality

        #region GetReflectionInfo
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A single-segment WriteBatchTimeout is resolved here; anything else, including
            // WriteBatchSize, falls to the AstAdfWriteBatchSizeBaseNode lookup and from there
            // further up.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "WriteBatchTimeout")
                {
                    return typeof(AstAdfWriteBatchTimeoutSinkBaseNode).GetProperty("WriteBatchTimeout");
                }
            }
            return AstAdfWriteBatchSizeBaseNode.GetReflectionInfoFromXmlParsePath(input);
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
            AstAdfWriteBatchTimeoutSinkBaseNode typedValue = value as AstAdfWriteBatchTimeoutSinkBaseNode;
            return ReferenceEquals(null, typedValue) == false && StructureEquals(typedValue);
        }
        /// <summary>
        ///     Determines if another AstAdfWriteBatchTimeoutSinkBaseNode instance is identical to this one
        /// </summary>
        /// <param name="value">The object to compare against</param>
        /// <returns>True if structurally identical.  False if otherwise.</returns>
        private bool StructureEquals(AstAdfWriteBatchTimeoutSinkBaseNode value)
        {            
            // Inherited structure, including WriteBatchSize, must match first. The timeout strings
            // are then compared ordinally by content, so 00:10:00 and 0:10:00 differ even though
            // both parse to the same TimeSpan, while two nulls are equal.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (WriteBatchTimeout != value.WriteBatchTimeout)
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
        public static string FriendlyTypeNameStatic { get { return "AdfWriteBatchTimeoutSinkBase"; } }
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
            // Matches only the unqualified attribute name.
            if (attribute.Name == (System.Xml.Linq.XName)"WriteBatchTimeout")
            {
                // The raw text is stored without a format check; an invalid timeout shows up only
                // when CustomValidate runs.
                WriteBatchTimeout = attribute.Value;
                // Annotated with this node and its property name; the early return keeps the base
                // parser from seeing the attribute.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation("WriteBatchTimeout");
				return;
            }
            base.ParseAttribute(attribute, context);
        }
        #endregion File Property Handling
        #region DefaultValue
        /// <summary>
        /// Null default; GetJson and GetBimlAttributeFragment treat null as absent.
        /// </summary>
        public static string WriteBatchTimeoutDefaultValue { get { return null; } }
        /// <summary>
        /// Resolves WriteBatchTimeout here and passes other names to
        /// AstAdfWriteBatchSizeBaseNode.GetDefaultValue, so WriteBatchSize yields -1 from there.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {
            if (propertyName == "WriteBatchTimeout") return WriteBatchTimeoutDefaultValue;

            
            return AstAdfWriteBatchSizeBaseNode.GetDefaultValue(propertyName);
        }
        /// <remarks> This method is strictly a code generation artifact, developers should not use it</remarks>
        public static new T GetDefaultValue<T>(string propertyName) { return (T)AstAdfWriteBatchTimeoutSinkBaseNode.GetDefaultValue(propertyName);}        

        #endregion DefaultValue

        #region GetBimlXmlFragment
        #region GetBimlFragment
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Uses the same tag layout as the base class; the virtual attribute call produces
            // WriteBatchSize and then WriteBatchTimeout through the override chain.
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);

            //write namespace here
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // Self-closes when there are no child nodes; otherwise the children go one indent
            // deeper and the closing tag reuses the opening indent.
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
            // Unlike WriteBatchSize, any non-null value is written, including an empty string,
            // which produces WriteBatchTimeout="".
            if (WriteBatchTimeout != null)
            {
                // The value is XML-escaped for use inside a double-quoted attribute.
                builder.Append(" WriteBatchTimeout=\"{0}\"", (WriteBatchTimeout == null ? string.Empty : WriteBatchTimeout.ToString()).EscapeXmlAttribute());
            }
        }
        #endregion GetBimlFragment
        #endregion
    }
    #endregion
}
