namespace Ixvatro.Languages.Biml.DataFactory
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using Ixvatro.Flow.FlowFramework.Common;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Actions;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Model.Annotation;
    using Ixvatro.Flow.FlowFramework.Model.Annotation.Data;
    using Ixvatro.Flow.FlowFramework.Model.Annotation.Element;
    using Ixvatro.Flow.FlowFramework.Model.Annotation.Property;
    using Ixvatro.Flow.FlowFramework.Model.Annotation.Xml;
    using Ixvatro.Flow.FlowFramework.Common.Collections.Generic;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.Common.Exceptions;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml.Common;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Xml.Common.Utility;
    using Biml.Annotation;
    using Biml.Annotation.DataFactory;
    using Biml.Annotation.SSIS;
    using Biml.Common;
    using Ixvatro.Reflection;

    /// <summary>Class representation for the AdfLogSettings node.</summary>
    public class AstAdfLogSettingsNode : AstAdfLogSettingsBaseNode
    {
        private bool _enableReliableLogging;
        private bool _isEnableReliableLoggingExplicitlySet;
        private int _countSetEnableReliableLogging;
        private AdfLogSettingsLogLevel _logLevel;
        private bool _isLogLevelExplicitlySet;
        private int _countSetLogLevel;

        public AstAdfLogSettingsNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>Gets or sets the EnableReliableLogging property.</summary>
        [AstXNameBinding("EnableReliableLogging", PropertyRole.Property, SchemaType.None, false)]
        public bool EnableReliableLogging
        {
            get
            {
                return _enableReliableLogging;
            }

            set
            {
                // Writes are silently dropped when the node is read-only, unless the global
                // override lets read-only framework items be changed.
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    return;
                }

                // The counter goes up on every write that gets past the read-only check, even when
                // the value is unchanged; the explicitly-set flag only turns on when the value
                // really changes.
                _countSetEnableReliableLogging += 1;

                // With the change infrastructure off, the value and explicitly-set flag are still
                // kept, but no change event or notification target is called.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_enableReliableLogging != value)
                    {
                        _isEnableReliableLoggingExplicitlySet = true;
                    }

                    _enableReliableLogging = value;
                    return;
                }

                // Assigning the current value raises nothing and leaves the explicitly-set flag as
                // it was, so a node whose value was never changed is not written back to XML.
                if (_enableReliableLogging != value)
                {
                    bool oldValue = _enableReliableLogging;
                    _enableReliableLogging = value;
                    _isEnableReliableLoggingExplicitlySet = true;
                    VulcanOnPropertyChanged("EnableReliableLogging", oldValue, _enableReliableLogging);
                    // The target is read once into a local so the null check and the call use the
                    // same reference.
                    var notifyChanged = PropertyChangeNotificationTarget;

                    if (!(notifyChanged is null))
                    {
                        notifyChanged.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("EnableReliableLogging"));
                    }                    
                }
            }
        }

        /// <summary>Gets or sets the LogLevel property.</summary>
        [AstXNameBinding("LogLevel", PropertyRole.Property, SchemaType.None, false)]
        public AdfLogSettingsLogLevel LogLevel
        {
            get
            {
                return _logLevel;
            }

            set
            {
                if (!(VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
                {
                    return;
                }

                // The counter goes up on every write that gets past the read-only check, even when
                // the value is unchanged; the explicitly-set flag only turns on when the value
                // really changes.
                _countSetLogLevel += 1;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (_logLevel != value)
                    {
                        _isLogLevelExplicitlySet = true;
                    }

                    _logLevel = value;
                    return;
                }

                // Assigning the current value raises nothing and leaves the explicitly-set flag as
                // it was, so a node whose value was never changed is not written back to XML.
                if (_logLevel != value)
                {
                    AdfLogSettingsLogLevel oldValue = _logLevel;
                    _logLevel = value;
                    _isLogLevelExplicitlySet = true;
                    VulcanOnPropertyChanged("LogLevel", oldValue, _logLevel);
                    var notifyChanged = PropertyChangeNotificationTarget;

                    if (!(notifyChanged is null))
                    {
                        notifyChanged.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("LogLevel"));
                    }                    
                }
            }
        }

        /// <summary>Gets the value of the specified property.</summary>
        /// <param name="propertyName">The name of the requested property.</param>
        /// <returns>The value of the requested property.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "EnableReliableLogging")
            {
                return EnableReliableLogging;
            }

            if (propertyName == "LogLevel")
            {
                return LogLevel;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>Copies values from the provided node.</summary>
        /// <param name="frameworkItem">Node to copy values from to current object.</param>
        /// <param name="unboundReferences">List of parser errors to collect any errors, and the ContinueBuildOnError flag.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            base.CopyFrom(frameworkItem, unboundReferences);

            // A source of another type is only copied through the base class; the two log settings
            // are left as they are.
            var typedItem = frameworkItem as AstAdfLogSettingsNode;
            if (typedItem is null)
            {
                return;
            }

            // These go through the setters, so the read-only rule, change events and
            // explicitly-set flags all apply as for any other write.
            EnableReliableLogging = typedItem.EnableReliableLogging;
            LogLevel = typedItem.LogLevel;
        }

        /// <summary>Merges values from the provided node.</summary>
        /// <param name="frameworkItem">Node to merge values from to current object.</param>
        /// <param name="unboundReferences">List of parser errors to collect any errors, and the ContinueBuildOnError flag.</param>
        /// <param name="mergeBoundXObjects">Indicates whether XObject bindings should be copied.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

            var typedItem = frameworkItem as AstAdfLogSettingsNode;
            if (typedItem is null)
            {
                return;
            }

            // Each existing attribute has its node annotation moved to this node before its value
            // is set, so the attribute maps back to the merged node rather than the one it came
            // from.
            var xObject = XmlMapping.GetXObject() as XElement;

            var xmlName = XName.Get("EnableReliableLogging");
            if (!(xObject is null))
            {
                var xAttribute = xObject.Attribute(xmlName);
                if (!(xAttribute is null))
                {
                    xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                    xAttribute.AddAnnotation(this);
                }
            }

            EnableReliableLogging = typedItem.EnableReliableLogging;

            xmlName = XName.Get("LogLevel");
            if (!(xObject is null))
            {
                var xAttribute = xObject.Attribute(xmlName);
                if (!(xAttribute is null))
                {
                    xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
                    xAttribute.AddAnnotation(this);
                }
            }

            LogLevel = typedItem.LogLevel;
        }

        /// <summary>Propogates AST model changes back to XML when the AST node is not yet bound.</summary>
        /// <param name="action">Action that describes how the XML should be changed.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForAction(AstEnginePropertyAction action)
        {
            // Nothing is written until the XML mapping is complete; the base class is skipped as
            // well.
            if (!XmlMapping.IsMappingComplete)
            {
                return;
            }

            base.EmitXmlForAction(action);

            if (action.PropertyName == "EnableReliableLogging")
            {
                EnableReliableLogging_EmitSingletonXml();
            }

            if (action.PropertyName == "LogLevel")
            {
                LogLevel_EmitSingletonXml();
            }

        }

        /// <summary>Emits the XML for the specified property on the specified index.</summary>
        /// <param name="propertyName">The name of the property that should be emitted.</param>
        /// <param name="index">The index to emit this property.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void EmitXmlForProperty(string propertyName, int index)
        {
            if (!XmlMapping.IsMappingComplete)
            {
                return;
            }

            base.EmitXmlForProperty(propertyName, index);

            if (propertyName == "EnableReliableLogging")
            {
                EnableReliableLogging_EmitSingletonXml();
            }

            if (propertyName == "LogLevel")
            {
                LogLevel_EmitSingletonXml();
            }

        }

        private void EnableReliableLogging_EmitSingletonXml()
        {
            var xObject = XmlMapping.GetXObject() as XElement;
            if (xObject is null)
            {
                return;
            }

            var xmlName = XName.Get("EnableReliableLogging");
            // Only an explicitly set value is written, so a value that was only ever the field
            // default never adds an attribute; XML booleans are lowercase, so True becomes "true".
            if (_isEnableReliableLoggingExplicitlySet)
            {
                xObject.SetAttributeValue(xmlName, EnableReliableLogging.ToString().ToLowerInvariant());
            }
        }

        private void LogLevel_EmitSingletonXml()
        {
            var xObject = XmlMapping.GetXObject() as XElement;
            if (xObject is null)
            {
                return;
            }

            var xmlName = XName.Get("LogLevel");
            // Only an explicitly set value is written; the enum name is written as it is, so it
            // can be read back by the case-insensitive parse.
            if (_isLogLevelExplicitlySet)
            {
                xObject.SetAttributeValue(xmlName, LogLevel.ToString());
            }
        }

        private void InitializeAstNode()
        {
        }

        /// <summary>Gets the node's name as it would appear in an XML document.</summary>
        /// <returns>
        /// The node's name as it would appear in an XML document. Return null if the
        /// node shouldn't appear in the XML output when serialized.
        /// </returns>
        public override string GetSchemaLocalName()
        {
            if (XmlMapping.PropertyName == "LogSettings")
            {
                return "LogSettings";
            }

            return base.GetSchemaLocalName();
        }

        /// <summary>Gets the boundaries between the objects bindings should be performed at different scopes.</summary>
        /// <returns>An enumerable list of scope boundaries.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>Duplicates the full IFrameworkItem.</summary>
        /// <returns>A duplicate of the AST node.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>Duplicates the full IFrameworkItem.</summary>
        /// <param name="duplicateMapping">Used for internal implementation. Cannot be set from outside of the core Biml stack.</param>
        /// <returns>A duplicate of the AST node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>Duplicates the full IFrameworkItem.</summary>
        /// <param name="parentItem">The Parent item for the new object.</param>
        /// <returns>A duplicate of the AST node.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>Duplicates the full IFrameworkItem.</summary>
        /// <param name="parentItem">The Parent item for the new object.</param>
        /// <param name="duplicateMapping">Used for internal implementation. Cannot be set from outside of the core Biml stack.</param>
        /// <returns>A duplicate of the AST node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This fills the mapping with a target for this node, and the indexer below relies on
            // that entry; a missing entry throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        /// <summary>Copies the values of this node into the provided target node.</summary>
        /// <param name="targetItem">The Target item to copy the duplicate values into.</param>
        /// <param name="duplicateMapping">Used for internal implementation. Cannot be set from outside of the core Biml stack.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);

            // The base copy runs before this type check, so a wrong target has already taken the
            // base values when the exception is thrown.
            if (targetItem is null || !typeof(AstAdfLogSettingsNode).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var typedItem = (AstAdfLogSettingsNode)targetItem;

            typedItem.EnableReliableLogging = EnableReliableLogging;
            typedItem.LogLevel = LogLevel;
        }

        /// <summary>Duplicates the IFrameworkItem without Elements or Annotations.</summary>
        /// <param name="parentItem">Used for internal implementation. Cannot be set from outside of the core Biml stack.</param>
        /// <returns>A duplicate of the AST node.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk keeps only the XML mapping names, so it serialises under the same element
            // name; both log settings keep their field defaults.
            return new AstAdfLogSettingsNode(parentItem)
            {
                XmlMapping =
                {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName,
                }
            };
        }

        /// <summary>Gets the JSON of the description of the current node for reconciliation purposes.</summary>
        /// <param name="builder">The <see cref="StringBuilder"/> to emit the JSON into.</param>
        /// <param name="overrideProperties">The list of property overrides to use when emitting the node.</param>
        /// <param name="includeLeadingComma">Determines whether a leading comma should be emitted.</param>
        /// <param name="camelCaseNames">Determines whether JSON properties should be camel-cased.</param>
        /// <param name="includeGuid">Determines whether GUIDs should be emitted.</param>
        /// <param name="includeScopedName">Determines whether ScopedName should be emitted.</param>
        /// <param name="includeObjectType">Determines whether ObjectType should be emitted.</param>
        /// <param name="includeDefaultValues">Determines whether default values should be emitted.</param>
        /// <param name="includeNullValues">Determines whether values that should be null should be emitted.</param>
        /// <param name="includeEmptyCollections">Determines whether collections with no items present should be emitted.</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // False is the default and is skipped unless defaults are asked for; the comma flag is
            // set after each property so the next one gets its separator.
            if (EnableReliableLogging || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "enableReliableLogging" : "EnableReliableLogging", EnableReliableLogging.ToString().ToLowerInvariant());
                includeLeadingComma = true;
            }

            // A LogLevel whose underlying value is 0 is treated as a default here, even though
            // LogLevelDefaultValue is Info.
            if (LogLevel != 0 || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "logLevel" : "LogLevel", "\"" + LogLevel.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }

        /// <summary>
        /// Gets the ICustomAttributeProvider based on the xml parse path.
        /// If the xml parse path is only for a single property, this property based ICustomAttributeProvider will be returned.
        /// Otherwise, this type will be returned.
        /// </summary>
        /// <param name="input">The xml parse path for the property.</param>
        /// <returns>ICustomAttributeProvider for the given xml parse path.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only a single name with no slash can match a property of this class; any path is
            // handed to the base class.
            if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
            {
                if (input == "EnableReliableLogging")
                {
                    return typeof(AstAdfLogSettingsNode).GetProperty("EnableReliableLogging");
                }

                if (input == "LogLevel")
                {
                    return typeof(AstAdfLogSettingsNode).GetProperty("LogLevel");
                }
            }

            return AstAdfLogSettingsBaseNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // No parent properties are listed for this node type.
            return new List<PropertyInfo>();
        }

        /// <summary>Compares the object with the provided value to see if they have the same structure.</summary>
        /// <param name="value">Object to compare to.</param>
        /// <returns>Returns true if the the objects are equal.</returns>
        public override bool StructureEquals(object value)
        {
            AstAdfLogSettingsNode typedValue = value as AstAdfLogSettingsNode;

            return !(typedValue is null) && StructureEquals(typedValue);
        }

        /// <summary>
        /// The base structure is compared first, then each property in declaration order; the first
        /// difference returns false.
        /// </summary>
        private bool StructureEquals(AstAdfLogSettingsNode value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }

            if (EnableReliableLogging != value.EnableReliableLogging)
            {
                return false;
            }

            if (LogLevel != value.LogLevel)
            {
                return false;
            }

            return true;
        }

        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "AdfLogSettings";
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

        protected override void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            if (attribute.Name == "EnableReliableLogging")
            {
                bool bValue;
                // A value that is not a valid boolean is ignored and the property keeps its value,
                // but the attribute is still annotated as bound to this node.
                if (bool.TryParse(attribute.Value, out bValue))
                {
                    EnableReliableLogging = bValue;
                }

                // The attribute is annotated with the node and the property name so it can be
                // traced back to EnableReliableLogging.
                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"EnableReliableLogging");
                return;
            }

            if (attribute.Name == "LogLevel")
            {
                try
                {
                    // The parse ignores case, so "info" and "INFO" are both accepted. Any parse
                    // failure, such as an unknown name, is swallowed, and the attribute is still
                    // annotated.
                    LogLevel = (AdfLogSettingsLogLevel)Enum.Parse(typeof(AdfLogSettingsLogLevel), attribute.Value, true);
                }                
                catch (Exception)
                {
                }

                attribute.AddAnnotation(this);
                attribute.AddAnnotation(@"LogLevel");
                return;
            }

            base.ParseAttribute(attribute, context);
        }

        public static bool EnableReliableLoggingDefaultValue
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The default is Info; the serialisers below skip only the value whose underlying number
        /// is 0.
        /// </summary>
        public static AdfLogSettingsLogLevel LogLevelDefaultValue
        {
            get
            {
                return AdfLogSettingsLogLevel.Info;
            }
        }

        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "EnableReliableLogging")
            {
                return EnableReliableLoggingDefaultValue;
            }

            if (propertyName == "LogLevel")
            {
                return LogLevelDefaultValue;
            }

            return AstAdfLogSettingsBaseNode.GetDefaultValue(propertyName);            
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // The cast throws InvalidCastException when T does not match the stored type, for
            // example asking for int on EnableReliableLogging.
            return (T)GetDefaultValue(propertyName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            var nodeName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", nodeName);

            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            
            // An element with no child nodes is closed as self-closing, for example <LogSettings
            // EnableReliableLogging="true" />.
            if (HasAnyBimlChildNodes())
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", nodeName);
            }
            else
            {
                builder.AppendLine(" />");
            }
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // Only non-default values become attributes: true for EnableReliableLogging and any
            // LogLevel whose underlying value is not 0.
            if (EnableReliableLogging)
            {
                builder.Append(" EnableReliableLogging=\"{0}\"", EnableReliableLogging.ToString().ToLowerInvariant());
            }

            if (LogLevel != 0)
            {
                builder.Append(" LogLevel=\"{0}\"", LogLevel.ToString().EscapeXmlAttribute());
            }
        }
    }
}
