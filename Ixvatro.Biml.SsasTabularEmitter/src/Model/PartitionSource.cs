namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Text;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Utility.Common;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Online;
    using Ixvatro.Utility.Xml;

    /// <summary>
    /// Model node for a partition source. It carries four optional strings (query, expression, type
    /// and data source), all null by default. Each one has an explicit-set flag and a set counter,
    /// and the markup and JSON writers emit only the values that are non-null.
    /// </summary>
    public class PartitionSource : AstNode
    {
        #region Scalar Properties

        private string _query;

        private bool _isQueryExplicitlySet;

        private int _countSetQuery;

        private string _expression;

        private bool _isExpressionExplicitlySet;

        private int _countSetExpression;

        private string _type;

        private bool _isTypeExplicitlySet;

        private int _countSetType;

        private string _dataSource;

        private bool _isDataSourceExplicitlySet;

        private int _countSetDataSource;

        #endregion

        #region Constructors

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public PartitionSource(IFrameworkItem parentItem) : base(parentItem)
        {
            // Schema setup runs once from the constructor, after the base class has attached the
            // parent item.
            this.InitializeAstNode();
        }

        #endregion

        #region Public Accessors

        /// <summary>
        /// The markup name is lowercase "query", while Expression and Type are capitalised. This
        /// binding, GetReflectionInfoFromXmlParsePath and GetBimlAttributeFragment must all use the
        /// same spelling.
        /// </summary>
        [AstXNameBinding("query")]
        public string Query
        {
            get
            {
                return this._query;
            }

            set
            {
                // Read-only nodes silently ignore sets unless the global override is on. Nothing
                // is thrown, and the counter is not incremented.
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                // Counts every set that passes the read-only guard, even one that assigns the
                // current value. The counter is not a count of real changes.
                this._countSetQuery++;

                // When change events are globally disabled, the value is always stored but no
                // notification is raised. The explicit-set flag still turns on only when the value
                // actually differs.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._query != value)
                    {
                        this._isQueryExplicitlySet = true;
                    }

                    this._query = value;
                    return;
                }

                // In normal mode, assigning an equal value is a no-op apart from the counter.
                // String != compares by value, and null equals null.
                if (this._query != value)
                {
                    string oldValue = this._query;

                    // The field and the flag are updated before notifying, so handlers that read
                    // Query see the new value.
                    this._query = value;
                    this._isQueryExplicitlySet = true; 
                    this.VulcanOnPropertyChanged("Query", oldValue, this._query);

                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Query"));
                    }
                }
            }
        }

        [AstXNameBinding("Expression")]
        public string Expression
        {
            get
            {
                return this._expression;
            }

            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetExpression++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._expression != value)
                    {
                        this._isExpressionExplicitlySet = true;
                    }

                    this._expression = value;
                    return;
                }

                if (this._expression != value)
                {
                    string oldValue = this._expression;

                    this._expression = value;
                    this._isExpressionExplicitlySet = true; 
                    this.VulcanOnPropertyChanged("Expression", oldValue, this._expression);

                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Expression"));
                    }
                }
            }
        }

        [AstXNameBinding("Type")]
        public string Type
        {
            get
            {
                return this._type;
            }

            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetType++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._type != value)
                    {
                        this._isTypeExplicitlySet = true;
                    }

                    this._type = value;
                    return;
                }

                if (this._type != value)
                {
                    string oldValue = this._type;

                    this._type = value;
                    this._isTypeExplicitlySet = true; 
                    this.VulcanOnPropertyChanged("Type", oldValue, this._type);

                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                    }
                }
            }
        }

        /// <summary>
        /// Markup name "dataSource" must match the parse-path lookup and the attribute writer.
        /// </summary>
        [AstXNameBinding("dataSource")]
        public string DataSource
        {
            get
            {
                return this._dataSource;
            }

            set
            {
                if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && this.IsAstNodeReadOnly)
                {
                    return;
                }

                this._countSetDataSource++;

                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                    if (this._dataSource != value)
                    {
                        this._isDataSourceExplicitlySet = true;
                    }

                    this._dataSource = value;
                    return;
                }

                if (this._dataSource != value)
                {
                    string oldValue = this._dataSource;

                    this._dataSource = value;
                    this._isDataSourceExplicitlySet = true; 
                    this.VulcanOnPropertyChanged("DataSource", oldValue, this._dataSource);

                    if (this.PropertyChangeNotificationTarget != null)
                    {
                        this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DataSource"));
                    }
                }
            }
        }

        #endregion

        #region Language Infrastructure Overrides

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names use the CLR property spelling, not the markup spelling. Unknown names go to
            // the base class.
            if (propertyName == "Query")
            {
                return this.Query;
            }

            if (propertyName == "Expression")
            {
                return this.Expression;
            }

            if (propertyName == "Type")
            {
                return this.Type;
            }

            if (propertyName == "DataSource")
            {
                return this.DataSource;
            }

            return base.GetPropertyValue(propertyName);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws. Callers must duplicate instead of copying into an existing node.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws, like CopyFrom.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        #endregion

        #region Schema Initialization

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        private void InitializeAstNode()
        {
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public override string GetSchemaLocalName()
        {
            // Uses the element name "Source" when this node is held under a property named Source.
            // Otherwise the base class decides.
            if (this.XmlMapping.PropertyName == "Source")
            {
                return "Source";
            }

            return base.GetSchemaLocalName();
        }

        #endregion

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // This node exposes exactly one binding scope, its own.
            return new List<IScopeBoundary> { this.ScopeBoundary }; 
        }

        #region Duplication

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public override IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // Fills duplicateMapping so that it maps this node to its new counterpart under
            // parentItem. Both lookups below depend on that entry. If it is missing, the
            // dictionary indexer throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // Copies state into the mapped duplicate after the mapping exists, so base copying can
            // resolve references to other duplicated nodes.
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base class copies first, and only then is the target type checked. A wrong
            // target can therefore be partly written before the exception.
            base.DuplicateInto(targetItem, duplicateMapping);

            // Subclasses of PartitionSource are accepted as targets. A null target is rejected.
            if (targetItem == null || !typeof(PartitionSource).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            PartitionSource typedItem = (PartitionSource)targetItem;

            // Copies through the public setters. A read-only target keeps its values, and on the
            // target these sets bump the counters and may raise change notifications. Copying a
            // null onto a null target leaves that target's explicit-set flag unchanged.
            typedItem.Query = this.Query;
            typedItem.Expression = this.Expression;
            typedItem.Type = this.Type;
            typedItem.DataSource = this.DataSource;
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // A husk carries only the XML mapping names, so it serialises under the same element.
            // Query, Expression, Type and DataSource stay at their null defaults.
            AstNode husk = new PartitionSource(parentItem)
            {
                XmlMapping =
                {
                    PropertyName = this.XmlMapping.PropertyName,
                    XmlElementName = this.XmlMapping.XmlElementName
                }
            };

            return husk;
        }

        #endregion

        #region JSON Support

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is shared state across base and derived writers. Each written
            // member sets it to true so the next member is prefixed with a comma.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Null members are skipped unless includeNullValues is set, in which case they are
            // written as a bare null. For example, if the base wrote nothing, Query is null, nulls
            // are excluded and Expression is "x", the output is "Expression": "x" with no leading
            // comma, and the flag becomes true.
            if (this.Query != null || includeNullValues)
            {
                // Non-null values are JSON-escaped and quoted. camelCaseNames changes only the
                // key, for example "query" versus "Query".
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "query" : "Query", this.Query == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Query.ToString()) + "\"");
                includeLeadingComma = true;
            }

            if (this.Expression != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "expression" : "Expression", this.Expression == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Expression.ToString()) + "\"");
                includeLeadingComma = true;
            }

            if (this.Type != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", this.Type == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Type.ToString()) + "\"");
                includeLeadingComma = true;
            }

            if (this.DataSource != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "dataSource" : "DataSource", this.DataSource == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.DataSource.ToString()) + "\"");
                includeLeadingComma = true;
            }
        }

        #endregion

        #region Language Metadata

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are resolved here. Any path containing "/" falls through
            // to the base lookup. Matching is case-sensitive, so "Query" is not found here and
            // goes to the base.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "query")
                {
                    return typeof(PartitionSource).GetProperty("Query");
                }

                if (input == "Expression")
                {
                    return typeof(PartitionSource).GetProperty("Expression");
                }

                if (input == "Type")
                {
                    return typeof(PartitionSource).GetProperty("Type");
                }

                if (input == "dataSource")
                {
                    return typeof(PartitionSource).GetProperty("DataSource");
                }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // No parent properties are declared for this type, so the returned list is always
            // empty.
            return new List<PropertyInfo>
            {
            };
        }

        #endregion

        #region Semantic Comparison

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public override bool StructureEquals(object value)
        {
            // Anything that is not a PartitionSource, including null, compares unequal.
            PartitionSource typedValue = value as PartitionSource;

            if (typedValue != null)
            {
                return this.StructureEquals(typedValue);
            }

            return false;
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        private bool StructureEquals(PartitionSource value)
        {
            // Base structure must match before the four strings are compared. Comparison is
            // ordinal and case-sensitive, and null matches only null.
            if (!base.StructureEquals(value))
            {
                return false;
            }

            // The explicit-set flags and set counters are not compared. Two nodes with equal
            // values are structurally equal however they got those values.
            if (this.Query != value.Query)
            {
                return false;
            }

            if (this.Expression != value.Expression)
            {
                return false;
            }

            if (this.Type != value.Type)
            {
                return false;
            }

            if (this.DataSource != value.DataSource)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Member Default Values

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "PartitionSource";
            }
        }


        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static string QueryDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static string ExpressionDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static string TypeDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static string DataSourceDefaultValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "Query")
            {
                return QueryDefaultValue;
            }

            if (propertyName == "Expression")
            {
                return ExpressionDefaultValue;
            }

            if (propertyName == "Type")
            {
                return TypeDefaultValue;
            }

            if (propertyName == "DataSource")
            {
                return DataSourceDefaultValue;
            }

            // Names not owned by this type defer to AstNode.
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            // Unboxes the untyped default. Every default here is null, so T must be a reference or
            // nullable type; a non-nullable value type throws. Unknown names use AstNode's
            // defaults.
            return (T)GetDefaultValue(propertyName);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name comes from GetSchemaLocalName, so a node mapped under Source is
            // written as <Source.
            string elementName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", elementName);
            this.GetBimlAttributeFragment(builder);
            // The default namespace attribute is added only when the caller asks for it. Normally
            // only the outermost fragment does so.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // A node without child nodes is closed as a self-closing element, and no end tag is
            // written.
            if (!this.HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Children are indented one level deeper than this element. The closing tag reuses the
            // element name computed above.
            this.GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", elementName);
        }

        /// <summary>This member supports Biml language infrastructure and is not intended to be used directly from your code.</summary>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Base attributes come first, followed by this type's attributes in a fixed order:
            // query, Expression, Type and dataSource.
            base.GetBimlAttributeFragment(builder);
            // Null attributes are omitted entirely. An empty string is still written, as query="".
            if (this.Query != null)
            {
                // Values are attribute-escaped, so quotes and angle brackets in a query do not
                // break the markup.
                builder.Append(" query=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Query == null ? string.Empty : this.Query.ToString()));
            }

            if (this.Expression != null)
            {
                builder.Append(" Expression=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Expression == null ? string.Empty : this.Expression.ToString()));
            }

            if (this.Type != null)
            {
                builder.Append(" Type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Type == null ? string.Empty : this.Type.ToString()));
            }

            if (this.DataSource != null)
            {
                builder.Append(" dataSource=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.DataSource == null ? string.Empty : this.DataSource.ToString()));
            }
        }

        #endregion
    }
}
