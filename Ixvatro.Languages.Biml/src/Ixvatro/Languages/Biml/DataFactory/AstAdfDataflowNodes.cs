// The mapping data flows of a data factory: sources and sinks (dataset or inline) with their settings,
// the transformations, their columns, conditions and partitioning.
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
// Streams: every source and transformation owns an output stream named "Output", and every split
// condition of a conditional split is one; a node reads a stream through a ...StreamName reference
// (InputStreamName="Orders.Output", "Split.Big").
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract partial class AstAdfDataflowBaseNode : AstNamedNode
    {
        /// <summary>
        /// Holds the members every data flow shares; AstAdfMappingDataflowNode adds parameters,
        /// sources, sinks and transformations.
        /// </summary>
        public AstAdfDataflowBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("AdfAnnotation")] public VulcanCollection<string> AdfAnnotations { get; private set; }
        [AstXNameBinding] public string AdfFolder { get; set; }
        [AstXNameBinding] public string Description { get; set; }
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        [AstXNameBinding] public string RawJsonTypeProperties { get; set; }
        /// <summary>
        /// For Name "CopyOrders " this yields "[concat(parameters('factoryName'), '/CopyOrders')]".
        /// TrimEnd strips only trailing whitespace, and Name must be non-null when read.
        /// </summary>
        public string ArmTemplateName => "[concat(parameters('factoryName'), '/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// Uses the same trimmed name under the /dataflows/ segment, e.g.
        /// "[concat(variables('factoryId'), '/dataflows/CopyOrders')]"; both strings are rebuilt on
        /// every read.
        /// </summary>
        public string ArmTemplateId => "[concat(variables('factoryId'), '/dataflows/" + Name.TrimEnd() + "')]";
    }

    public partial class AstAdfDataflowAggregateTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowAggregateTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Typed by the component column base, so each aggregate is either an
        /// AstAdfDataflowColumnNode (name plus expression) or an AstAdfDataflowColumnPatternNode.
        /// GroupBy, bound under Column, holds the name-and-expression pairs being grouped on.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> AggregateColumns { get; private set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowNameAsColumnNode> GroupBy { get; private set; }
    }

    public partial class AstAdfDataflowAlterRowConditionNode : AstNode
    {
        public AstAdfDataflowAlterRowConditionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Action and Expression are both text with no defaults; the transformation keeps these
        /// nodes in RowConditions.
        /// </summary>
        [AstXNameBinding] public string Action { get; set; }
        [AstXNameBinding] public string Expression { get; set; }
    }

    public partial class AstAdfDataflowAlterRowTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowAlterRowTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Children come in under the element name RowCondition, and the collection can't be
        /// replaced from outside.
        /// </summary>
        [AstXNameBinding("RowCondition")] public VulcanCollection<AstAdfDataflowAlterRowConditionNode> RowConditions { get; private set; }
    }

    public abstract partial class AstAdfDataflowColumnBaseNode : AstNode
    {
        /// <summary>
        /// Abstract and empty: it is the common type of named and computed columns, so a condition
        /// side or a partition column can be either kind.
        /// </summary>
        public AstAdfDataflowColumnBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowColumnNode : AstAdfDataflowComponentColumnBaseNode
    {
        public AstAdfDataflowColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The output column name and the expression that fills it, both as text; this class and
        /// AstAdfDataflowColumnPatternNode are the two component column kinds.
        /// </summary>
        [AstXNameBinding] public string Expression { get; set; }
        [AstXNameBinding] public string Name { get; set; }
    }

    public partial class AstAdfDataflowColumnPatternNode : AstAdfDataflowComponentColumnBaseNode
    {
        public AstAdfDataflowColumnPatternNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Three expression children, each an AstAdfDataflowExpressionNode, so a pattern is written
        /// as nested elements whose text is the expression.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowExpressionNode SourceColumnNameExpression { get; set; }
        [AstXNameBinding] public AstAdfDataflowExpressionNode TargetColumnNameExpression { get; set; }
        [AstXNameBinding] public AstAdfDataflowExpressionNode TargetColumnValueExpression { get; set; }
    }

    public partial class AstAdfDataflowComputedColumnNode : AstAdfDataflowColumnBaseNode
    {
        public AstAdfDataflowComputedColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A computed column has only an expression and no name, unlike
        /// AstAdfDataflowNamedColumnNode.
        /// </summary>
        [AstXNameBinding] public string Expression { get; set; }
    }

    public abstract partial class AstAdfDataflowConditionBaseNode : AstNode
    {
        /// <summary>
        /// Abstract and empty: it is the item type of the join, exists and lookup condition lists.
        /// Each entry is either a two-sided AstAdfDataflowConditionNode or a single-expression
        /// AstAdfDataflowCustomConditionNode.
        /// </summary>
        public AstAdfDataflowConditionBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowConditionalSplitTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowConditionalSplitTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts as the text "false" from its default, so a split parsed without Disjoint reads
        /// "false"; the text is never turned into a bool here.
        /// </summary>
        [AstXNameBinding] public string Disjoint { get; set; } = DisjointDefaultValue;
        /// <summary>
        /// Each SplitCondition is also an output stream, since its type derives from
        /// AstAdfDataflowOutputStreamNode. The reference "Split.Big" therefore names the condition
        /// Big of the split Split.
        /// </summary>
        [AstXNameBinding("SplitCondition")] public VulcanCollection<AstAdfDataflowSplitConditionNode> SplitConditions { get; private set; }
        public static string DisjointDefaultValue => "false";
    }

    public partial class AstAdfDataflowConditionNode : AstAdfDataflowConditionBaseNode
    {
        public AstAdfDataflowConditionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each side takes one of two element names: LeftColumn gives a named column and
        /// LeftComputedColumn a computed one. Both land in this one property, which is typed by the
        /// column base.
        /// </summary>
        [AstXNameBinding("LeftColumn", SubtypeOverride = typeof(AstAdfDataflowNamedColumnNode))]
        [AstXNameBinding("LeftComputedColumn", SubtypeOverride = typeof(AstAdfDataflowComputedColumnNode))] public AstAdfDataflowColumnBaseNode LeftColumn { get; set; }
        /// <summary>
        /// Operator is text placed between the two sides; this node puts no limit on its values.
        /// </summary>
        [AstXNameBinding] public string Operator { get; set; }
        /// <summary>
        /// Same pairing as the left side, using the RightColumn and RightComputedColumn element
        /// names.
        /// </summary>
        [AstXNameBinding("RightColumn", SubtypeOverride = typeof(AstAdfDataflowNamedColumnNode))]
        [AstXNameBinding("RightComputedColumn", SubtypeOverride = typeof(AstAdfDataflowComputedColumnNode))] public AstAdfDataflowColumnBaseNode RightColumn { get; set; }
    }

    public partial class AstAdfDataflowCosmosDbSinkSettingsNode : AstAdfDataflowDatabaseSinkSettingsBaseNode
    {
        public AstAdfDataflowCosmosDbSinkSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string PartitionKey { get; set; }
        [AstXNameBinding] public string Throughput { get; set; }
        [AstXNameBinding] public string TotalWriteThroughputBudget { get; set; }
        /// <summary>
        /// Each setting has two defaults: ThroughputDefaultValue is null, while
        /// ThroughputDataflowOverrideTypeDefaultValue is "0". TotalWriteThroughputBudget follows
        /// the same pattern, and PartitionKey has no default constant.
        /// </summary>
        public static string ThroughputDefaultValue => null;
        public static string ThroughputDataflowOverrideTypeDefaultValue => "0";
        public static string TotalWriteThroughputBudgetDefaultValue => null;
        public static string TotalWriteThroughputBudgetDataflowOverrideTypeDefaultValue => "0";
    }

    public partial class AstAdfDataflowCosmosDbSourceSettingsNode : AstAdfDataflowSourceSettingsBaseNode
    {
        public AstAdfDataflowCosmosDbSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string BatchSize { get; set; }
        [AstXNameBinding] public string IncludeSystemColumns { get; set; }
        [AstXNameBinding] public string Query { get; set; }
        [AstXNameBinding] public string Throughput { get; set; }
        public static string BatchSizeDefaultValue => null;
        public static string BatchSizeDataflowOverrideTypeDefaultValue => "0";
        /// <summary>
        /// IncludeSystemColumns is the exception in this class: both of its defaults are "true".
        /// BatchSize and Throughput default to null, with override-type defaults of "0".
        /// </summary>
        public static string IncludeSystemColumnsDefaultValue => "true";
        public static string IncludeSystemColumnsDataflowOverrideTypeDefaultValue => "true";
        public static string ThroughputDefaultValue => null;
        public static string ThroughputDataflowOverrideTypeDefaultValue => "0";
    }

    public partial class AstAdfDataflowCustomConditionNode : AstAdfDataflowConditionBaseNode
    {
        public AstAdfDataflowCustomConditionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The whole condition is this one expression, rather than two column sides and an
        /// operator.
        /// </summary>
        [AstXNameBinding] public string Expression { get; set; }
    }

    /// <summary>The table options shared by database sinks; on its own, the settings of an inline Delta sink.</summary>
    public partial class AstAdfDataflowDatabaseSinkSettingsBaseNode : AstAdfDataflowSinkSettingsBaseNode
    {
        /// <summary>
        /// This class is not abstract, so AstAdfDataflowInlineDeltaSinkNode.DatabaseSinkSettings
        /// can hold an instance of it directly. The Cosmos DB, Snowflake and SQL script sink
        /// settings all derive from it.
        /// </summary>
        public AstAdfDataflowDatabaseSinkSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The four Allow flags are text. By the declared defaults below, only AllowInsert is
        /// "true"; delete, update and upsert are "false", in both the plain and override-type
        /// constants.
        /// </summary>
        [AstXNameBinding] public string AllowDelete { get; set; }
        [AstXNameBinding] public string AllowInsert { get; set; }
        [AstXNameBinding] public string AllowUpdate { get; set; }
        [AstXNameBinding] public string AllowUpsert { get; set; }
        [AstXNameBinding] public string BatchSize { get; set; }
        /// <summary>
        /// Typed by AstAdfDataflowKeyColumnBaseNode, so each key is either a column name
        /// (AstAdfDataflowKeyColumnNode) or an expression (AstAdfDataflowKeyColumnExpressionNode).
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowKeyColumnBaseNode> KeyColumns { get; private set; }
        /// <summary>
        /// TableAction is text with no default constant; AdfDataflowSinkTableAction declares None,
        /// Recreate and Truncate.
        /// </summary>
        [AstXNameBinding] public string TableAction { get; set; }
        public static string AllowDeleteDefaultValue => "false";
        public static string AllowDeleteDataflowOverrideTypeDefaultValue => "false";
        public static string AllowInsertDefaultValue => "true";
        public static string AllowInsertDataflowOverrideTypeDefaultValue => "true";
        public static string AllowUpdateDefaultValue => "false";
        public static string AllowUpdateDataflowOverrideTypeDefaultValue => "false";
        public static string AllowUpsertDefaultValue => "false";
        public static string AllowUpsertDataflowOverrideTypeDefaultValue => "false";
        /// <summary>
        /// BatchSize defaults to null, but its override-type default is "0".
        /// </summary>
        public static string BatchSizeDefaultValue => null;
        public static string BatchSizeDataflowOverrideTypeDefaultValue => "0";
    }

    public abstract partial class AstAdfDataflowDatabaseSourceSettingsBaseNode : AstAdfDataflowSourceSettingsBaseNode
    {
        public AstAdfDataflowDatabaseSourceSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string BatchSize { get; set; }
        [AstXNameBinding] public string EnableStaging { get; set; }
        /// <summary>
        /// The only property in this class initialized from its default: a new source starts with
        /// IsolationLevel "ReadUncommitted", the first name of AdfDataflowSourceIsolationLevel.
        /// BatchSize and EnableStaging start null.
        /// </summary>
        [AstXNameBinding] public string IsolationLevel { get; set; } = IsolationLevelDefaultValue;
        public static string BatchSizeDefaultValue => null;
        public static string BatchSizeDataflowOverrideTypeDefaultValue => "0";
        public static string EnableStagingDefaultValue => "false";
        public static string EnableStagingDataflowOverrideTypeDefaultValue => "false";
        public static string IsolationLevelDefaultValue => "ReadUncommitted";
    }

    public partial class AstAdfDataflowDatasetColumnNode : AstNode
    {
        public AstAdfDataflowDatasetColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Name and DataType are both text. This node is the item type of source and sink Columns
        /// and of the unpivot transformation's UnpivotColumns.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Name { get; set; }
    }

    public abstract partial class AstAdfDataflowDatasetSinkBaseNode : AstAdfDataflowDatasetBaseNode
    {
        public AstAdfDataflowDatasetSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// ColumnMappings take component columns (named or pattern). Columns, bound under Column,
        /// take the name-and-type pairs of the dataset.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> ColumnMappings { get; private set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowDatasetColumnNode> Columns { get; private set; }
        /// <summary>
        /// The markup gives a stream reference such as "Orders.Output" under InputStreamName, and
        /// the property holds that stream node. A sink reads a stream but has no OutputStream of
        /// its own.
        /// </summary>
        [AstXNameBinding("InputStreamName")] public AstAdfDataflowOutputStreamNode InputStream { get; set; }
        [AstXNameBinding] public string SkipDuplicateInputColumns { get; set; }
        /// <summary>
        /// Only SkipDuplicateOutputColumns is initialized from its default, so a new sink reads
        /// "false" there but null for SkipDuplicateInputColumns.
        /// </summary>
        [AstXNameBinding] public string SkipDuplicateOutputColumns { get; set; } = SkipDuplicateOutputColumnsDefaultValue;
        public static string SkipDuplicateInputColumnsDefaultValue => "false";
        public static string SkipDuplicateInputColumnsDataflowOverrideTypeDefaultValue => "false";
        public static string SkipDuplicateOutputColumnsDefaultValue => "false";
        public static string SkipDuplicateOutputColumnsDataflowOverrideTypeDefaultValue => "false";
    }

    public abstract partial class AstAdfDataflowDatasetSourceBaseNode : AstAdfDataflowDatasetBaseNode
    {
        public AstAdfDataflowDatasetSourceBaseNode(IFrameworkItem parentItem) : base(parentItem)
        {
            // This runs at construction, before any markup is bound, so an Output stream exists
            // for other nodes' references to resolve to. Sources register it through
            // RegisterNewOutputStream, whereas transformations build it and call DefineSymbol
            // themselves.
            OutputStream = RegisterNewOutputStream("Output");
        }

        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowDatasetColumnNode> Columns { get; private set; }
        [AstXNameBinding] public string InferDriftedColumnTypes { get; set; }
        /// <summary>
        /// It has a private setter and no binding attribute, so it is never bound from markup; the
        /// constructor sets it once.
        /// </summary>
        public AstAdfDataflowOutputStreamNode OutputStream { get; private set; }
        [AstXNameBinding] public string RowsLimit { get; set; }
        /// <summary>
        /// Typed by the source settings base, so document, database, Cosmos DB or Snowflake
        /// settings all fit.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowSourceSettingsBaseNode SourceSettings { get; set; }
        public static string InferDriftedColumnTypesDefaultValue => "false";
        public static string InferDriftedColumnTypesDataflowOverrideTypeDefaultValue => "false";
        public static string RowsLimitDefaultValue => null;
        /// <summary>
        /// RowsLimit defaults to null, but its override-type default is "-1", where most numeric
        /// override defaults in this file are "0".
        /// </summary>
        public static string RowsLimitDataflowOverrideTypeDefaultValue => "-1";
    }

    public partial class AstAdfDataflowDefinedDatasetSinkNode : AstAdfDataflowDatasetSinkBaseNode
    {
        public AstAdfDataflowDefinedDatasetSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The markup gives a dataset name under DatasetName, and the property holds the dataset
        /// node. SinkSettings is typed by the sink settings base, so any settings kind fits.
        /// </summary>
        [AstXNameBinding("DatasetName")] public AstAdfDatasetBaseNode Dataset { get; set; }
        [AstXNameBinding] public AstAdfDataflowSinkSettingsBaseNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowDefinedDatasetSourceNode : AstAdfDataflowDatasetSourceBaseNode
    {
        public AstAdfDataflowDefinedDatasetSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Like the sink, this refers to a dataset by name through DatasetName; the inline sources
        /// instead carry their linked service and location themselves.
        /// </summary>
        [AstXNameBinding("DatasetName")] public AstAdfDatasetBaseNode Dataset { get; set; }
    }

    public partial class AstAdfDataflowDelimitedSinkSettingsNode : AstAdfDataflowDocumentSinkSettingsNode
    {
        public AstAdfDataflowDelimitedSinkSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// This adds header, quoting and line-skip options to the document sink settings;
        /// HeaderExpression has no default constant.
        /// </summary>
        [AstXNameBinding] public string HeaderExpression { get; set; }
        [AstXNameBinding] public string QuoteAll { get; set; }
        [AstXNameBinding] public string SkipLineCount { get; set; }
        public static string QuoteAllDefaultValue => "false";
        public static string QuoteAllDataflowOverrideTypeDefaultValue => "false";
        /// <summary>
        /// SkipLineCount defaults to null, but its override-type default is "0"; QuoteAll is
        /// "false" in both constants.
        /// </summary>
        public static string SkipLineCountDefaultValue => null;
        public static string SkipLineCountDataflowOverrideTypeDefaultValue => "0";
    }

    public partial class AstAdfDataflowDelimitedSourceSettingsNode : AstAdfDataflowDocumentSourceSettingsNode
    {
        public AstAdfDataflowDelimitedSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// This is the one option delimited sources add over document source settings; both of its
        /// defaults are "false".
        /// </summary>
        [AstXNameBinding] public string EnableMultiLineRows { get; set; }
        public static string EnableMultiLineRowsDefaultValue => "false";
        public static string EnableMultiLineRowsDataflowOverrideTypeDefaultValue => "false";
    }

    public partial class AstAdfDataflowDerivedColumnsTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowDerivedColumnsTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each derived column is either a name with an expression or a column pattern, since the
        /// collection is typed by the component column base.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> Columns { get; private set; }
    }

    public partial class AstAdfDataflowDocumentSinkSettingsNode : AstAdfDataflowSinkSettingsBaseNode
    {
        public AstAdfDataflowDocumentSinkSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string FilePattern { get; set; }
        /// <summary>
        /// One string per PartitionFile element, kept in a collection outside code can't replace.
        /// </summary>
        [AstXNameBinding("PartitionFile")] public VulcanCollection<string> PartitionFiles { get; private set; }
        [AstXNameBinding] public string RowFolderUrlColumn { get; set; }
        [AstXNameBinding] public string RowUrlColumn { get; set; }
        /// <summary>
        /// Truncate is text whose default is "false"; FilePattern and both URL column names default
        /// to null.
        /// </summary>
        [AstXNameBinding] public string Truncate { get; set; }
        public static string FilePatternDefaultValue => null;
        public static string RowFolderUrlColumnDefaultValue => null;
        public static string RowUrlColumnDefaultValue => null;
        public static string TruncateDefaultValue => "false";
        public static string TruncateDataflowOverrideTypeDefaultValue => "false";
    }

    public partial class AstAdfDataflowDocumentSourceSettingsNode : AstAdfDataflowSourceSettingsBaseNode
    {
        public AstAdfDataflowDocumentSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// AfterCompletion is text with no default constant; AdfDataflowAfterCompletionBehavior
        /// declares None, Delete and Move. MoveFrom and MoveTo sit beside it as text.
        /// </summary>
        [AstXNameBinding] public string AfterCompletion { get; set; }
        [AstXNameBinding] public string AllowNoFilesFound { get; set; }
        [AstXNameBinding] public string FileNameColumn { get; set; }
        [AstXNameBinding] public string LastModifiedEnd { get; set; }
        [AstXNameBinding] public string LastModifiedStart { get; set; }
        [AstXNameBinding] public string ListOfFiles { get; set; }
        [AstXNameBinding] public string MoveFrom { get; set; }
        [AstXNameBinding] public string MoveTo { get; set; }
        [AstXNameBinding] public string PartitionRootPath { get; set; }
        /// <summary>
        /// One string per WildcardPath element.
        /// </summary>
        [AstXNameBinding("WildcardPath")] public VulcanCollection<string> WildcardPaths { get; private set; }
        public static string AllowNoFilesFoundDefaultValue => "false";
        public static string AllowNoFilesFoundDataflowOverrideTypeDefaultValue => "false";
        public static string FileNameColumnDefaultValue => null;
        /// <summary>
        /// LastModifiedEnd and LastModifiedStart have only override-type defaults, both null, and
        /// no plain default constant.
        /// </summary>
        public static string LastModifiedEndDataflowOverrideTypeDefaultValue => null;
        public static string LastModifiedStartDataflowOverrideTypeDefaultValue => null;
        /// <summary>
        /// ListOfFiles is the text "false" by default, not a list.
        /// </summary>
        public static string ListOfFilesDefaultValue => "false";
        public static string ListOfFilesDataflowOverrideTypeDefaultValue => "false";
        public static string PartitionRootPathDefaultValue => null;
    }

    public partial class AstAdfDataflowErrorHandlingSinkSettingsNode : AstAdfDataflowSqlScriptSinkSettingsNode
    {
        public AstAdfDataflowErrorHandlingSinkSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The error-handling linked service is bound by name under ErrorHandlingLinkedServiceName.
        /// This class also inherits the pre- and post-SQL script lists and all database sink
        /// options.
        /// </summary>
        [AstXNameBinding("ErrorHandlingLinkedServiceName")] public AstAdfLinkedServiceBaseNode ErrorHandlingLinkedService { get; set; }
        /// <summary>
        /// Four properties start at their defaults. ErrorRowHandling starts as "StopOnFirstError",
        /// the first name of AdfErrorRowHandling; OutputRejectedData and ReportSuccessOnError start
        /// as "false", and TransactionCommit as "Single".
        /// </summary>
        [AstXNameBinding] public string ErrorRowHandling { get; set; } = ErrorRowHandlingDefaultValue;
        [AstXNameBinding] public string OutputRejectedData { get; set; } = OutputRejectedDataDefaultValue;
        /// <summary>
        /// RejectedContainer and RejectedFolder start null, which matches their declared defaults.
        /// </summary>
        [AstXNameBinding] public string RejectedContainer { get; set; }
        [AstXNameBinding] public string RejectedFolder { get; set; }
        [AstXNameBinding] public string ReportSuccessOnError { get; set; } = ReportSuccessOnErrorDefaultValue;
        [AstXNameBinding] public string TransactionCommit { get; set; } = TransactionCommitDefaultValue;
        public static string ErrorRowHandlingDefaultValue => "StopOnFirstError";
        public static string OutputRejectedDataDefaultValue => "false";
        public static string OutputRejectedDataDataflowOverrideTypeDefaultValue => "false";
        public static string RejectedContainerDefaultValue => null;
        public static string RejectedFolderDefaultValue => null;
        public static string ReportSuccessOnErrorDefaultValue => "false";
        public static string ReportSuccessOnErrorDataflowOverrideTypeDefaultValue => "false";
        public static string TransactionCommitDefaultValue => "Single";
    }

    public partial class AstAdfDataflowExistsTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowExistsTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The two broadcast settings are free text with no defaults; unlike lookup, there is no
        /// BroadcastAction here.
        /// </summary>
        [AstXNameBinding] public string BroadcastExistsStream { get; set; }
        [AstXNameBinding] public string BroadcastInputStream { get; set; }
        /// <summary>
        /// Each exists condition is either a two-sided column comparison or a custom expression, as
        /// the condition base allows.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowConditionBaseNode> ExistsConditions { get; private set; }
        /// <summary>
        /// This is a second stream reference, bound under ExistsStreamName, beside the inherited
        /// InputStream; both hold stream nodes named as in "Orders.Output".
        /// </summary>
        [AstXNameBinding("ExistsStreamName")] public AstAdfDataflowOutputStreamNode ExistsStream { get; set; }
        /// <summary>
        /// ExistsType is text; AdfDataflowExistsType declares Exists and DoesNotExist.
        /// </summary>
        [AstXNameBinding] public string ExistsType { get; set; }
    }

    /// <summary>An expression given as the element's text.</summary>
    public partial class AstAdfDataflowExpressionNode : AstNode
    {
        public AstAdfDataflowExpressionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// "__self" binds the element's own content, so an expression element containing
        /// upper(name) sets Value to "upper(name)".
        /// </summary>
        [AstXNameBinding("__self")] public string Value { get; set; }
    }

    public partial class AstAdfDataflowFilterTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowFilterTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FilterOn is the filter expression as text; the rows pass through the inherited input and
        /// output streams.
        /// </summary>
        [AstXNameBinding] public string FilterOn { get; set; }
    }

    public partial class AstAdfDataflowFlattenTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowFlattenTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> InputColumns { get; private set; }
        [AstXNameBinding] public string SkipDuplicateInputColumns { get; set; }
        [AstXNameBinding] public string SkipDuplicateOutputColumns { get; set; }
        /// <summary>
        /// UnrollBy and UnrollRoot are text with no default constants; InputColumns takes component
        /// columns like select and derive.
        /// </summary>
        [AstXNameBinding] public string UnrollBy { get; set; }
        [AstXNameBinding] public string UnrollRoot { get; set; }
        public static string SkipDuplicateInputColumnsDefaultValue => "false";
        public static string SkipDuplicateInputColumnsDataflowOverrideTypeDefaultValue => "false";
        public static string SkipDuplicateOutputColumnsDefaultValue => "false";
        public static string SkipDuplicateOutputColumnsDataflowOverrideTypeDefaultValue => "false";
    }

    public partial class AstAdfDataflowGenericSortColumnNode : AstNode
    {
        public AstAdfDataflowGenericSortColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ColumnName { get; set; }
        /// <summary>
        /// Direction and IsNullsFirst start at their defaults, "Ascending" and "false"; ColumnName
        /// and Expression start null. This node is shared by lookup SortConditions, sort Columns
        /// and window SortColumns.
        /// </summary>
        [AstXNameBinding] public string Direction { get; set; } = DirectionDefaultValue;
        [AstXNameBinding] public string Expression { get; set; }
        [AstXNameBinding] public string IsNullsFirst { get; set; } = IsNullsFirstDefaultValue;
        public static string DirectionDefaultValue => "Ascending";
        public static string IsNullsFirstDefaultValue => "false";
    }

    public abstract partial class AstAdfDataflowInlineDocumentSinkBaseNode : AstAdfDataflowDatasetSinkBaseNode
    {
        public AstAdfDataflowInlineDocumentSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Three text location parts, all null by default, plus a linked service bound by name
        /// under LinkedServiceName.
        /// </summary>
        [AstXNameBinding] public string Container { get; set; }
        [AstXNameBinding] public string File { get; set; }
        [AstXNameBinding] public string Folder { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string ContainerDefaultValue => null;
        public static string FileDefaultValue => null;
        public static string FolderDefaultValue => null;
    }

    public abstract partial class AstAdfDataflowInlineDocumentSourceBaseNode : AstAdfDataflowDatasetSourceBaseNode
    {
        public AstAdfDataflowInlineDocumentSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Mirrors the inline document sink base, with the same three null-default location parts
        /// and linked service.
        /// </summary>
        [AstXNameBinding] public string Container { get; set; }
        [AstXNameBinding] public string File { get; set; }
        [AstXNameBinding] public string Folder { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string ContainerDefaultValue => null;
        public static string FileDefaultValue => null;
        public static string FolderDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineAvroSinkNode : AstAdfDataflowInlineDocumentSinkBaseNode
    {
        public AstAdfDataflowInlineAvroSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts as "None"; this class declares no default constant for CompressionCodec.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; } = "None";
        /// <summary>
        /// Typed as the plain document sink settings, unlike the delimited sink, which uses the
        /// delimited subclass.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowDocumentSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineAvroSourceNode : AstAdfDataflowInlineDocumentSourceBaseNode
    {
        public AstAdfDataflowInlineAvroSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionCodec { get; set; } = "None";
    }

    public partial class AstAdfDataflowInlineAzureMySqlSinkNode : AstAdfDataflowDatasetSinkBaseNode
    {
        /// <summary>
        /// Derives straight from the dataset sink base, not the table-schema base, so it declares
        /// its own LinkedService and Table and has no Schema.
        /// </summary>
        public AstAdfDataflowInlineAzureMySqlSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public AstAdfDataflowSqlScriptSinkSettingsNode SinkSettings { get; set; }
        [AstXNameBinding] public string Table { get; set; }
        public static string TableDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineAzureMySqlSourceNode : AstAdfDataflowDatasetSourceBaseNode
    {
        /// <summary>
        /// Like the MySQL sink, this carries LinkedService and Table but no Schema.
        /// </summary>
        public AstAdfDataflowInlineAzureMySqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Table { get; set; }
        public static string TableDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineAzurePostgreSqlSinkNode : AstAdfDataflowInlineTableSchemaSinkBaseNode
    {
        /// <summary>
        /// LinkedService, Schema and Table come from the table-schema sink base; this class adds
        /// only SQL script sink settings.
        /// </summary>
        public AstAdfDataflowInlineAzurePostgreSqlSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfDataflowSqlScriptSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineAzurePostgreSqlSourceNode : AstAdfDataflowInlineTableSchemaSourceBaseNode
    {
        /// <summary>
        /// Adds nothing to the table-schema source base; the type alone marks the target kind.
        /// </summary>
        public AstAdfDataflowInlineAzurePostgreSqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowInlineAzureSqlMiSinkNode : AstAdfDataflowInlineTableSchemaSinkBaseNode
    {
        public AstAdfDataflowInlineAzureSqlMiSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfDataflowSqlScriptSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineAzureSqlMiSourceNode : AstAdfDataflowInlineTableSchemaSourceBaseNode
    {
        public AstAdfDataflowInlineAzureSqlMiSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowInlineAzureSqlSinkNode : AstAdfDataflowInlineTableSchemaSinkBaseNode
    {
        public AstAdfDataflowInlineAzureSqlSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfDataflowSqlScriptSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineAzureSqlSourceNode : AstAdfDataflowInlineTableSchemaSourceBaseNode
    {
        public AstAdfDataflowInlineAzureSqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowInlineDelimitedSinkNode : AstAdfDataflowInlineDocumentSinkBaseNode
    {
        public AstAdfDataflowInlineDelimitedSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Only CompressionType starts initialized ("None"). ColumnDelimiter, QuoteChar, EscapeChar
        /// and Encoding start null, although defaults of ",", "\"", "\\" and "UTF-8" are declared
        /// below.
        /// </summary>
        [AstXNameBinding] public string ColumnDelimiter { get; set; }
        [AstXNameBinding] public string ColumnNamesAsHeader { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Encoding { get; set; }
        [AstXNameBinding] public string EscapeChar { get; set; }
        [AstXNameBinding] public string NullValue { get; set; }
        [AstXNameBinding] public string QuoteChar { get; set; }
        [AstXNameBinding] public string RowDelimiter { get; set; }
        /// <summary>
        /// Typed as the delimited sink settings, which add HeaderExpression, QuoteAll and
        /// SkipLineCount to the document options.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowDelimitedSinkSettingsNode SinkSettings { get; set; }
        public static string ColumnDelimiterDefaultValue => ",";
        public static string ColumnNamesAsHeaderDefaultValue => "false";
        public static string ColumnNamesAsHeaderDataflowOverrideTypeDefaultValue => "false";
        public static string EncodingDefaultValue => "UTF-8";
        /// <summary>
        /// In C#, "\\" is a single backslash character, and the "\"" below is a single double
        /// quote.
        /// </summary>
        public static string EscapeCharDefaultValue => "\\";
        public static string NullValueDefaultValue => null;
        public static string QuoteCharDefaultValue => "\"";
        public static string RowDelimiterDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineDelimitedSourceNode : AstAdfDataflowInlineDocumentSourceBaseNode
    {
        public AstAdfDataflowInlineDelimitedSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// These are the same delimited options as the sink, but this class declares no default
        /// constants for them.
        /// </summary>
        [AstXNameBinding] public string ColumnDelimiter { get; set; }
        [AstXNameBinding] public string ColumnNamesAsHeader { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Encoding { get; set; }
        [AstXNameBinding] public string EscapeChar { get; set; }
        [AstXNameBinding] public string NullValue { get; set; }
        [AstXNameBinding] public string QuoteChar { get; set; }
        [AstXNameBinding] public string RowDelimiter { get; set; }
    }

    public partial class AstAdfDataflowInlineDeltaSinkNode : AstAdfDataflowDatasetSinkBaseNode
    {
        /// <summary>
        /// Does not derive from the inline document base, so Container, Folder and LinkedService
        /// are declared here again, alongside FileSystem.
        /// </summary>
        public AstAdfDataflowInlineDeltaSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AutoCompact { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Container { get; set; }
        /// <summary>
        /// The table options live in DatabaseSinkSettings, typed as the non-abstract database sink
        /// settings class, rather than in a SinkSettings property.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowDatabaseSinkSettingsBaseNode DatabaseSinkSettings { get; set; }
        [AstXNameBinding] public string FileSystem { get; set; }
        [AstXNameBinding] public string Folder { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string MergeSchema { get; set; }
        [AstXNameBinding] public string OptimizeWrite { get; set; }
        [AstXNameBinding] public string Vacuum { get; set; }
        public static string AutoCompactDefaultValue => "false";
        public static string AutoCompactDataflowOverrideTypeDefaultValue => "false";
        public static string ContainerDefaultValue => null;
        public static string FileSystemDefaultValue => null;
        public static string FolderDefaultValue => null;
        public static string MergeSchemaDefaultValue => "false";
        public static string MergeSchemaDataflowOverrideTypeDefaultValue => "false";
        public static string OptimizeWriteDefaultValue => "false";
        public static string OptimizeWriteDataflowOverrideTypeDefaultValue => "false";
        /// <summary>
        /// Vacuum defaults to null, but its override-type default is "0". AutoCompact, MergeSchema
        /// and OptimizeWrite are "false" in both constants.
        /// </summary>
        public static string VacuumDefaultValue => null;
        public static string VacuumDataflowOverrideTypeDefaultValue => "0";
    }

    public partial class AstAdfDataflowInlineDeltaSourceNode : AstAdfDataflowDatasetSourceBaseNode
    {
        public AstAdfDataflowInlineDeltaSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// AllowNoFilesFound is also declared on document source settings; the Delta source carries
        /// its own copy, with the same "false" defaults.
        /// </summary>
        [AstXNameBinding] public string AllowNoFilesFound { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Container { get; set; }
        [AstXNameBinding] public string FileSystem { get; set; }
        [AstXNameBinding] public string Folder { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string TimestampAsOf { get; set; }
        [AstXNameBinding] public string VersionAsOf { get; set; }
        public static string AllowNoFilesFoundDefaultValue => "false";
        public static string AllowNoFilesFoundDataflowOverrideTypeDefaultValue => "false";
        public static string ContainerDefaultValue => null;
        public static string FileSystemDefaultValue => null;
        public static string FolderDefaultValue => null;
        /// <summary>
        /// TimestampAsOf has only an override-type default and VersionAsOf only a plain default,
        /// and both are null.
        /// </summary>
        public static string TimestampAsOfDataflowOverrideTypeDefaultValue => null;
        public static string VersionAsOfDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineExcelSourceNode : AstAdfDataflowInlineDocumentSourceBaseNode
    {
        public AstAdfDataflowInlineExcelSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        /// <summary>
        /// FirstRowAsHeader defaults to "false". Index defaults to null, with an override-type
        /// default of "0"; Sheet and Range are text with null defaults.
        /// </summary>
        [AstXNameBinding] public string FirstRowAsHeader { get; set; }
        [AstXNameBinding] public string Index { get; set; }
        [AstXNameBinding] public string NullValue { get; set; }
        [AstXNameBinding] public string Range { get; set; }
        [AstXNameBinding] public string Sheet { get; set; }
        public static string FirstRowAsHeaderDefaultValue => "false";
        public static string IndexDefaultValue => null;
        public static string IndexDataflowOverrideTypeDefaultValue => "0";
        public static string NullValueDefaultValue => null;
        public static string RangeDefaultValue => null;
        public static string SheetDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineJsonSinkNode : AstAdfDataflowInlineDocumentSinkBaseNode
    {
        public AstAdfDataflowInlineJsonSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Encoding { get; set; }
        [AstXNameBinding] public AstAdfDataflowDocumentSinkSettingsNode SinkSettings { get; set; }
        /// <summary>
        /// The JSON sink declares "UTF-8" as its Encoding default, as the JSON source does, but
        /// Encoding itself starts null.
        /// </summary>
        public static string EncodingDefaultValue => "UTF-8";
    }

    public partial class AstAdfDataflowInlineJsonSourceNode : AstAdfDataflowInlineDocumentSourceBaseNode
    {
        public AstAdfDataflowInlineJsonSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Encoding { get; set; }
        public static string EncodingDefaultValue => "UTF-8";
    }

    public partial class AstAdfDataflowInlineOrcSinkNode : AstAdfDataflowInlineDocumentSinkBaseNode
    {
        public AstAdfDataflowInlineOrcSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts as "None", which is also the first name of AdfOrcCompressionCodec.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; } = "None";
        [AstXNameBinding] public AstAdfDataflowDocumentSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineOrcSourceNode : AstAdfDataflowInlineDocumentSourceBaseNode
    {
        public AstAdfDataflowInlineOrcSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionCodec { get; set; } = "None";
    }

    public partial class AstAdfDataflowInlineSnowflakeSinkNode : AstAdfDataflowInlineTableSchemaSinkBaseNode
    {
        public AstAdfDataflowInlineSnowflakeSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Typed as the Snowflake sink settings, which add nothing to the database sink settings.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowSnowflakeSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineSnowflakeSourceNode : AstAdfDataflowInlineTableSchemaSourceBaseNode
    {
        public AstAdfDataflowInlineSnowflakeSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowInlineSqlServerSinkNode : AstAdfDataflowInlineTableSchemaSinkBaseNode
    {
        public AstAdfDataflowInlineSqlServerSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfDataflowSqlScriptSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineSqlServerSourceNode : AstAdfDataflowInlineTableSchemaSourceBaseNode
    {
        public AstAdfDataflowInlineSqlServerSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowInlineSynapseSinkNode : AstAdfDataflowInlineTableSchemaSinkBaseNode
    {
        public AstAdfDataflowInlineSynapseSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfDataflowSqlScriptSinkSettingsNode SinkSettings { get; set; }
    }

    public partial class AstAdfDataflowInlineSynapseSourceNode : AstAdfDataflowInlineTableSchemaSourceBaseNode
    {
        public AstAdfDataflowInlineSynapseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfDataflowInlineTableSchemaSinkBaseNode : AstAdfDataflowDatasetSinkBaseNode
    {
        public AstAdfDataflowInlineTableSchemaSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The shared table-schema sink shape is a linked service bound by name, plus Schema and
        /// Table as text with null defaults.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Schema { get; set; }
        [AstXNameBinding] public string Table { get; set; }
        public static string SchemaDefaultValue => null;
        public static string TableDefaultValue => null;
    }

    public abstract partial class AstAdfDataflowInlineTableSchemaSourceBaseNode : AstAdfDataflowDatasetSourceBaseNode
    {
        public AstAdfDataflowInlineTableSchemaSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Mirrors the sink base, so the table-schema sources and sinks have the same location
        /// shape.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Schema { get; set; }
        [AstXNameBinding] public string Table { get; set; }
        public static string SchemaDefaultValue => null;
        public static string TableDefaultValue => null;
    }

    public partial class AstAdfDataflowInlineXmlSourceNode : AstAdfDataflowInlineDocumentSourceBaseNode
    {
        public AstAdfDataflowInlineXmlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; } = "None";
        [AstXNameBinding] public string Encoding { get; set; }
        [AstXNameBinding] public string NullValue { get; set; }
        /// <summary>
        /// The XML source declares "UTF-8" as its Encoding default and null for NullValue; both
        /// properties start null.
        /// </summary>
        public static string EncodingDefaultValue => "UTF-8";
        public static string NullValueDefaultValue => null;
    }

    public partial class AstAdfDataflowJoinTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowJoinTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// BroadcastInputStream and BroadcastJoinStream are free text with no default constants.
        /// </summary>
        [AstXNameBinding] public string BroadcastInputStream { get; set; }
        [AstXNameBinding] public string BroadcastJoinStream { get; set; }
        /// <summary>
        /// Each join condition is either a two-sided column comparison or a custom expression.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowConditionBaseNode> JoinConditions { get; private set; }
        /// <summary>
        /// The second input, bound under JoinStreamName, beside the inherited InputStream; both
        /// hold stream nodes such as "Orders.Output".
        /// </summary>
        [AstXNameBinding("JoinStreamName")] public AstAdfDataflowOutputStreamNode JoinStream { get; set; }
        /// <summary>
        /// Starts as "Inner" through a literal initializer; this class declares no default constant
        /// for it.
        /// </summary>
        [AstXNameBinding] public string JoinType { get; set; } = "Inner";
    }

    public partial class AstAdfDataflowJsonSourceSettingsNode : AstAdfDataflowDocumentSourceSettingsNode
    {
        public AstAdfDataflowJsonSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string BackslashEscaped { get; set; }
        /// <summary>
        /// DocumentForm starts as "SingleDocument". The other five JSON options have "false" as
        /// both default constants but start null.
        /// </summary>
        [AstXNameBinding] public string DocumentForm { get; set; } = "SingleDocument";
        [AstXNameBinding] public string EnableMultiLineRows { get; set; }
        [AstXNameBinding] public string HasComments { get; set; }
        [AstXNameBinding] public string IsSingleQuoted { get; set; }
        [AstXNameBinding] public string UseUnquotedColumnNames { get; set; }
        public static string BackslashEscapedDefaultValue => "false";
        public static string BackslashEscapedDataflowOverrideTypeDefaultValue => "false";
        public static string EnableMultiLineRowsDefaultValue => "false";
        public static string EnableMultiLineRowsDataflowOverrideTypeDefaultValue => "false";
        public static string HasCommentsDefaultValue => "false";
        public static string HasCommentsDataflowOverrideTypeDefaultValue => "false";
        public static string IsSingleQuotedDefaultValue => "false";
        public static string IsSingleQuotedDataflowOverrideTypeDefaultValue => "false";
        public static string UseUnquotedColumnNamesDefaultValue => "false";
        public static string UseUnquotedColumnNamesDataflowOverrideTypeDefaultValue => "false";
    }

    public abstract partial class AstAdfDataflowKeyColumnBaseNode : AstNode
    {
        public AstAdfDataflowKeyColumnBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowKeyColumnExpressionNode : AstAdfDataflowKeyColumnBaseNode
    {
        public AstAdfDataflowKeyColumnExpressionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A key given as an expression, where AstAdfDataflowKeyColumnNode gives it as a column
        /// name.
        /// </summary>
        [AstXNameBinding] public string Expression { get; set; }
    }

    public partial class AstAdfDataflowKeyColumnNode : AstAdfDataflowKeyColumnBaseNode
    {
        public AstAdfDataflowKeyColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Name { get; set; }
    }

    public partial class AstAdfDataflowLookupTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowLookupTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// BroadcastAction is text; AdfDataflowLookupBroadcastAction declares Auto, Always and
        /// Never.
        /// </summary>
        [AstXNameBinding] public string BroadcastAction { get; set; }
        [AstXNameBinding] public string BroadcastInputStream { get; set; }
        [AstXNameBinding] public string BroadcastLookupStream { get; set; }
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowConditionBaseNode> LookupConditions { get; private set; }
        /// <summary>
        /// The lookup side, bound under LookupStreamName, beside the inherited InputStream.
        /// </summary>
        [AstXNameBinding("LookupStreamName")] public AstAdfDataflowOutputStreamNode LookupStream { get; set; }
        /// <summary>
        /// MatchMultipleRows starts as "false" and MatchOn as "AnyRow", both through literal
        /// initializers with no default constants.
        /// </summary>
        [AstXNameBinding] public string MatchMultipleRows { get; set; } = "false";
        [AstXNameBinding] public string MatchOn { get; set; } = "AnyRow";
        /// <summary>
        /// Bound under SortColumn, and holds the same generic sort column nodes used by sort and
        /// window.
        /// </summary>
        [AstXNameBinding("SortColumn")] public VulcanCollection<AstAdfDataflowGenericSortColumnNode> SortConditions { get; private set; }
    }

    public partial class AstAdfDataflowNameAsColumnNode : AstNode
    {
        public AstAdfDataflowNameAsColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A Name with its Expression, both text. It serves as the group-by of aggregate and pivot,
        /// the ungroup-by of unpivot and the over columns of window.
        /// </summary>
        [AstXNameBinding] public string Expression { get; set; }
        [AstXNameBinding] public string Name { get; set; }
    }

    public partial class AstAdfDataflowNamedColumnNode : AstAdfDataflowColumnBaseNode
    {
        public AstAdfDataflowNamedColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Name and OverrideEmitInputStream are both text with no defaults.
        /// </summary>
        [AstXNameBinding] public string Name { get; set; }
        [AstXNameBinding] public string OverrideEmitInputStream { get; set; }
    }

    public partial class AstAdfDataflowParameterNode : AstNamedNode
    {
        public AstAdfDataflowParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string DataType { get; set; }
        /// <summary>
        /// DefaultValue is itself a bound property, so its own default constant is named
        /// DefaultValueDefaultValue, and that default is null.
        /// </summary>
        [AstXNameBinding] public string DefaultValue { get; set; }
        public static string DefaultValueDefaultValue => null;
    }

    public partial class AstAdfDataflowParseColumnNode : AstNode
    {
        public AstAdfDataflowParseColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Unlike AstAdfDataflowNameAsColumnNode, a parsed column also carries a DataType.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Expression { get; set; }
        [AstXNameBinding] public string Name { get; set; }
    }

    public partial class AstAdfDataflowParseTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowParseTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowParseColumnNode> Columns { get; private set; }
        [AstXNameBinding] public string Delimiter { get; set; }
        [AstXNameBinding] public string DocumentForm { get; set; }
        [AstXNameBinding] public string FirstRowAsHeader { get; set; }
        /// <summary>
        /// Format starts as "Delimited", the first name of AdfDataflowParseDocumentFormat.
        /// Delimiter's declared default is ","; DocumentForm has none.
        /// </summary>
        [AstXNameBinding] public string Format { get; set; } = "Delimited";
        [AstXNameBinding] public string NullValue { get; set; }
        public static string DelimiterDefaultValue => ",";
        public static string FirstRowAsHeaderDefaultValue => "false";
        public static string NullValueDefaultValue => null;
    }

    public abstract partial class AstAdfDataflowPartitionSettingsBaseNode : AstNode
    {
        public AstAdfDataflowPartitionSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PartitionCount is text shared by every partition settings kind; round robin adds nothing
        /// beyond it.
        /// </summary>
        [AstXNameBinding] public string PartitionCount { get; set; }
    }

    public partial class AstAdfDataflowPivotAggregationNode : AstNode
    {
        public AstAdfDataflowPivotAggregationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Expression { get; set; }
        [AstXNameBinding] public string Prefix { get; set; }
    }

    public partial class AstAdfDataflowPivotTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowPivotTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Aggregations are bound under Aggregation and GroupBy under Column. PivotValues takes one
        /// string per Value element.
        /// </summary>
        [AstXNameBinding("Aggregation")] public VulcanCollection<AstAdfDataflowPivotAggregationNode> Aggregations { get; private set; }
        /// <summary>
        /// ColumnArrangement is text; AdfDataflowPivotColumnArrangement declares Normal and
        /// Lateral. NamePattern's enum, AdfDataflowPivotColumnNamePattern, declares NameFirst and
        /// ValueFirst.
        /// </summary>
        [AstXNameBinding] public string ColumnArrangement { get; set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowNameAsColumnNode> GroupBy { get; private set; }
        /// <summary>
        /// Middle, Prefix and Suffix are free text with no default constants.
        /// </summary>
        [AstXNameBinding] public string Middle { get; set; }
        [AstXNameBinding] public string NamePattern { get; set; }
        [AstXNameBinding] public string PivotKey { get; set; }
        [AstXNameBinding("Value")] public VulcanCollection<string> PivotValues { get; private set; }
        [AstXNameBinding] public string Prefix { get; set; }
        [AstXNameBinding] public string Suffix { get; set; }
    }

    public partial class AstAdfDataflowQuerySourceSettingsNode : AstAdfDataflowDatabaseSourceSettingsBaseNode
    {
        public AstAdfDataflowQuerySourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Query and QueryContainsAdfExpressions are text. This class inherits BatchSize,
        /// EnableStaging and IsolationLevel, which starts as "ReadUncommitted".
        /// </summary>
        [AstXNameBinding] public string Query { get; set; }
        [AstXNameBinding] public string QueryContainsAdfExpressions { get; set; }
    }

    public partial class AstAdfDataflowRankSortConditionNode : AstNode
    {
        public AstAdfDataflowRankSortConditionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Column and Direction are text with no defaults, unlike the generic sort column, which
        /// starts with Direction "Ascending".
        /// </summary>
        [AstXNameBinding] public string Column { get; set; }
        [AstXNameBinding] public string Direction { get; set; }
    }

    public partial class AstAdfDataflowRankTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowRankTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CaseInsensitive { get; set; }
        [AstXNameBinding] public string Dense { get; set; }
        [AstXNameBinding] public string RankColumn { get; set; }
        /// <summary>
        /// Bound under SortCondition with its own rank sort node type; CaseInsensitive and Dense
        /// default to "false", and RankColumn has no default.
        /// </summary>
        [AstXNameBinding("SortCondition")] public VulcanCollection<AstAdfDataflowRankSortConditionNode> SortConditions { get; private set; }
        public static string CaseInsensitiveDefaultValue => "false";
        public static string CaseInsensitiveDataflowOverrideTypeDefaultValue => "false";
        public static string DenseDefaultValue => "false";
        public static string DenseDataflowOverrideTypeDefaultValue => "false";
    }

    public partial class AstAdfDataflowSelectTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowSelectTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Select columns are component columns, so a pattern can pick several columns at once;
        /// both SkipDuplicate flags default to "false".
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> Columns { get; private set; }
        [AstXNameBinding] public string SkipDuplicateInputColumns { get; set; }
        [AstXNameBinding] public string SkipDuplicateOutputColumns { get; set; }
        public static string SkipDuplicateInputColumnsDefaultValue => "false";
        public static string SkipDuplicateInputColumnsDataflowOverrideTypeDefaultValue => "false";
        public static string SkipDuplicateOutputColumnsDefaultValue => "false";
        public static string SkipDuplicateOutputColumnsDataflowOverrideTypeDefaultValue => "false";
    }

    public abstract partial class AstAdfDataflowSinkSettingsBaseNode : AstNode
    {
        /// <summary>
        /// Abstract and empty: the common type of every sink settings kind, so a SinkSettings
        /// property can hold any of them.
        /// </summary>
        public AstAdfDataflowSinkSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowSnowflakeSinkSettingsNode : AstAdfDataflowDatabaseSinkSettingsBaseNode
    {
        public AstAdfDataflowSnowflakeSinkSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowSnowflakeSourceSettingsNode : AstAdfDataflowSourceSettingsBaseNode
    {
        public AstAdfDataflowSnowflakeSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Derives straight from the source settings base, not the database source base, so it has
        /// Query but no BatchSize, staging or isolation level.
        /// </summary>
        [AstXNameBinding] public string Query { get; set; }
    }

    public partial class AstAdfDataflowSortTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowSortTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// CaseInsensitive and SortOnlyWithinPartition default to "false" in both constants;
        /// Columns is bound under Column.
        /// </summary>
        [AstXNameBinding] public string CaseInsensitive { get; set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowGenericSortColumnNode> Columns { get; private set; }
        [AstXNameBinding] public string SortOnlyWithinPartition { get; set; }
        public static string CaseInsensitiveDefaultValue => "false";
        public static string CaseInsensitiveDataflowOverrideTypeDefaultValue => "false";
        public static string SortOnlyWithinPartitionDefaultValue => "false";
        public static string SortOnlyWithinPartitionDataflowOverrideTypeDefaultValue => "false";
    }

    public abstract partial class AstAdfDataflowSourceSettingsBaseNode : AstNode
    {
        /// <summary>
        /// Abstract and empty: the common type of document, database, Cosmos DB and Snowflake
        /// source settings.
        /// </summary>
        public AstAdfDataflowSourceSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    /// <summary>One output of a conditional split: a stream that script lines call split@condition.</summary>
    public partial class AstAdfDataflowSplitConditionNode : AstAdfDataflowOutputStreamNode
    {
        public AstAdfDataflowSplitConditionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Condition and IsDefault are both text with no defaults; the split condition's own name
        /// is the stream name.
        /// </summary>
        [AstXNameBinding] public string Condition { get; set; }
        [AstXNameBinding] public string IsDefault { get; set; }
    }

    public partial class AstAdfDataflowSqlScriptSinkSettingsNode : AstAdfDataflowDatabaseSinkSettingsBaseNode
    {
        public AstAdfDataflowSqlScriptSinkSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// One string per PostSqlScript or PreSqlScript element, in collections outside code can't
        /// replace.
        /// </summary>
        [AstXNameBinding("PostSqlScript")] public VulcanCollection<string> PostSqlScripts { get; private set; }
        [AstXNameBinding("PreSqlScript")] public VulcanCollection<string> PreSqlScripts { get; private set; }
    }

    public partial class AstAdfDataflowStoredProcParameterNode : AstNode
    {
        public AstAdfDataflowStoredProcParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Name { get; set; }
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfDataflowStoredProcSourceSettingsNode : AstAdfDataflowDatabaseSourceSettingsBaseNode
    {
        public AstAdfDataflowStoredProcSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// StoredProcedureName and StoredProcedureSchemaName default to null; parameters are bound
        /// under Parameter as name and value text pairs.
        /// </summary>
        [AstXNameBinding] public string StoredProcedureName { get; set; }
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDataflowStoredProcParameterNode> StoredProcedureParameters { get; private set; }
        [AstXNameBinding] public string StoredProcedureSchemaName { get; set; }
        public static string StoredProcedureNameDefaultValue => null;
        public static string StoredProcedureSchemaNameDefaultValue => null;
    }

    public partial class AstAdfDataflowSurrogateKeyTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowSurrogateKeyTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string KeyColumn { get; set; }
        /// <summary>
        /// StartValue starts as the text "1"; KeyColumn starts null.
        /// </summary>
        [AstXNameBinding] public string StartValue { get; set; } = "1";
    }

    public partial class AstAdfDataflowTableSourceSettingsNode : AstAdfDataflowDatabaseSourceSettingsBaseNode
    {
        /// <summary>
        /// Adds nothing to the database source base; the type alone distinguishes a table read from
        /// a query or stored procedure.
        /// </summary>
        public AstAdfDataflowTableSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    /// <summary>A transformation: reads the stream InputStreamName names, and is the stream it writes (OutputStream).</summary>
    public abstract partial class AstAdfDataflowTransformationBaseNode : AstNamedNode
    {
        public AstAdfDataflowTransformationBaseNode(IFrameworkItem parentItem) : base(parentItem)
        {
            // The stream's parent is the transformation itself and its name is always "Output".
            // For a transformation named Orders, other nodes reach it as "Orders.Output".
            OutputStream = new AstAdfDataflowOutputStreamNode(this) { Name = "Output" };
            // DefineSymbol runs only after the object initializer has set Name to "Output", so the
            // stream is defined under that name rather than null.
            OutputStream.DefineSymbol();
        }

        /// <summary>
        /// For "Orders.Output", this holds the Output stream owned by the node named Orders; for
        /// "Split.Big", it holds that split condition.
        /// </summary>
        [AstXNameBinding("InputStreamName")] public AstAdfDataflowOutputStreamNode InputStream { get; set; }
        /// <summary>
        /// It has a private setter and no binding attribute, so it is never bound from markup; the
        /// constructor sets it once.
        /// </summary>
        public AstAdfDataflowOutputStreamNode OutputStream { get; private set; }
        /// <summary>
        /// PartitionOption starts as "Unset", the first name of AdfDataflowPartitionOption.
        /// PartitionSettings starts null and takes any partition settings kind.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = "Unset";
        [AstXNameBinding] public AstAdfDataflowPartitionSettingsBaseNode PartitionSettings { get; set; }
    }

    public partial class AstAdfDataflowUnionStreamNode : AstNode
    {
        public AstAdfDataflowUnionStreamNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Bound under DataflowStreamName, this holds one extra input stream for a union.
        /// </summary>
        [AstXNameBinding("DataflowStreamName")] public AstAdfDataflowOutputStreamNode DataflowStream { get; set; }
    }

    public partial class AstAdfDataflowUnionTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowUnionTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string UnionByName { get; set; }
        /// <summary>
        /// These extra inputs join the inherited InputStream; UnionByName defaults to "true" in
        /// both constants.
        /// </summary>
        [AstXNameBinding("UnionStream")] public VulcanCollection<AstAdfDataflowUnionStreamNode> UnionStreams { get; private set; }
        public static string UnionByNameDefaultValue => "true";
        public static string UnionByNameDataflowOverrideTypeDefaultValue => "true";
    }

    public partial class AstAdfDataflowUnpivotTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowUnpivotTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ColumnArrangement { get; set; }
        [AstXNameBinding] public string DropRowsWithNull { get; set; }
        /// <summary>
        /// Bound under the same element name, Column, as UnpivotColumns below, but with a different
        /// item type.
        /// </summary>
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowNameAsColumnNode> UngroupBy { get; private set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowDatasetColumnNode> UnpivotColumns { get; private set; }
        [AstXNameBinding] public string UnpivotDataType { get; set; }
        [AstXNameBinding] public string UnpivotKeyName { get; set; }
        /// <summary>
        /// UnpivotValues takes one string per Value element; DropRowsWithNull defaults to "false".
        /// </summary>
        [AstXNameBinding("Value")] public VulcanCollection<string> UnpivotValues { get; private set; }
        public static string DropRowsWithNullDefaultValue => "false";
        public static string DropRowsWithNullDataflowOverrideTypeDefaultValue => "false";
    }

    public partial class AstAdfDataflowWindowTransformationNode : AstAdfDataflowTransformationBaseNode
    {
        public AstAdfDataflowWindowTransformationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string EndOffset { get; set; }
        /// <summary>
        /// Bound under Column, the same element name SortColumns uses, but with the
        /// name-and-expression item type.
        /// </summary>
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowNameAsColumnNode> OverColumns { get; private set; }
        [AstXNameBinding] public string RangeBy { get; set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDataflowGenericSortColumnNode> SortColumns { get; private set; }
        /// <summary>
        /// StartOffset and EndOffset are text with null defaults. RangeBy is text;
        /// AdfDataflowWindowRangeBy declares Range and Rows.
        /// </summary>
        [AstXNameBinding] public string StartOffset { get; set; }
        /// <summary>
        /// Window columns are component columns, named with an expression or a pattern.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowComponentColumnBaseNode> WindowColumns { get; private set; }
        public static string EndOffsetDefaultValue => null;
        public static string StartOffsetDefaultValue => null;
    }

    public partial class AstAdfDataflowXmlPrefixPairNode : AstNode
    {
        public AstAdfDataflowXmlPrefixPairNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Prefix { get; set; }
        /// <summary>
        /// A namespace Prefix and its Url, as a text pair with no defaults.
        /// </summary>
        [AstXNameBinding] public string Url { get; set; }
    }

    public partial class AstAdfDataflowXmlSourceSettingsNode : AstAdfDataflowDocumentSourceSettingsNode
    {
        public AstAdfDataflowXmlSourceSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("PrefixPair")] public VulcanCollection<AstAdfDataflowXmlPrefixPairNode> PrefixPairs { get; private set; }
        [AstXNameBinding] public string UseNamespaces { get; set; }
        /// <summary>
        /// ValidationMode starts as "None" through a literal initializer. UseNamespaces defaults to
        /// "true"; PrefixPairs is bound under PrefixPair.
        /// </summary>
        [AstXNameBinding] public string ValidationMode { get; set; } = "None";
        public static string UseNamespacesDefaultValue => "true";
        public static string UseNamespacesDataflowOverrideTypeDefaultValue => "true";
    }

    public partial class AstAdfDynamicRangePartitionSettingsNode : AstAdfDataflowPartitionSettingsBaseNode
    {
        public AstAdfDynamicRangePartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Typed by the column base, so each range column is either named or computed.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowColumnBaseNode> Columns { get; private set; }
    }

    public partial class AstAdfFixedRangePartitionSettingsNode : AstAdfDataflowPartitionSettingsBaseNode
    {
        public AstAdfFixedRangePartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each condition is a named or computed column, since the collection is typed by the
        /// column base.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowColumnBaseNode> Conditions { get; private set; }
    }

    public partial class AstAdfHashPartitionSettingsNode : AstAdfDataflowPartitionSettingsBaseNode
    {
        public AstAdfHashPartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Hash columns are named or computed columns, like the dynamic range ones.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowColumnBaseNode> Columns { get; private set; }
    }

    public partial class AstAdfKeyPartitionSettingsNode : AstAdfDataflowPartitionSettingsBaseNode
    {
        public AstAdfKeyPartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Key partition columns are named or computed columns.
        /// </summary>
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowColumnBaseNode> Columns { get; private set; }
    }

    public partial class AstAdfMappingDataflowNode : AstAdfDataflowBaseNode
    {
        public AstAdfMappingDataflowNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Parameters are bound under Parameter. Sinks, Sources and Transformations hold their base
        /// types, so every inline or dataset kind fits.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDataflowParameterNode> Parameters { get; private set; }
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowDatasetSinkBaseNode> Sinks { get; private set; }
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowDatasetSourceBaseNode> Sources { get; private set; }
        [AstXNameBinding] public VulcanCollection<AstAdfDataflowTransformationBaseNode> Transformations { get; private set; }
    }

    public partial class AstAdfRoundRobinPartitionSettingsNode : AstAdfDataflowPartitionSettingsBaseNode
    {
        /// <summary>
        /// Adds nothing beyond the inherited PartitionCount.
        /// </summary>
        public AstAdfRoundRobinPartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    /// <summary>
    /// None is first, so it is this enum's default value.
    /// </summary>
    public enum AdfDataflowAfterCompletionBehavior
    {
        None,
        Delete,
        Move,
    }

    public enum AdfDataflowExistsType
    {
        Exists,
        DoesNotExist,
    }

    /// <summary>
    /// "None", the first name, is the text that Avro and ORC CompressionCodec properties start
    /// with.
    /// </summary>
    public enum AdfDataflowGeneralCompressionCodec
    {
        None,
        Bzip2,
        Deflate,
        Snappy,
        Xz,
    }

    public enum AdfDataflowLookupBroadcastAction
    {
        Auto,
        Always,
        Never,
    }

    public enum AdfDataflowParseDocumentFormat
    {
        Delimited,
        Json,
    }

    /// <summary>
    /// Unset is first and matches the text the transformation base starts PartitionOption with.
    /// Single is the only option with no partition settings class in this file.
    /// </summary>
    public enum AdfDataflowPartitionOption
    {
        Unset,
        Single,
        RoundRobin,
        Hash,
        DynamicRange,
        FixedRange,
        Key,
    }

    public enum AdfDataflowPivotColumnArrangement
    {
        Normal,
        Lateral,
    }

    public enum AdfDataflowPivotColumnNamePattern
    {
        NameFirst,
        ValueFirst,
    }

    public enum AdfDataflowWindowRangeBy
    {
        Range,
        Rows,
    }

    public enum AdfDelimitedTextCompressionCodec
    {
        // BZip2 is the spelling some translators use for Bzip2.
        None,
        Bzip2,
        /// <summary>
        /// An alias with the same value as Bzip2 (1), so parsing "BZip2" gives the same value.
        /// After it, numbering resumes from 1: Deflate is 2 and ZipDeflate is 8. Formatting the
        /// value 1 may give either name.
        /// </summary>
        BZip2 = Bzip2,
        Deflate,
        Gzip,
        Lz4,
        Snappy,
        Tar,
        TarGZip,
        ZipDeflate,
    }

    public enum AdfErrorRowHandling
    {
        /// <summary>
        /// StopOnFirstError is first and matches ErrorRowHandlingDefaultValue.
        /// </summary>
        StopOnFirstError,
        AllErrors,
    }

    /// <summary>
    /// These are the delimited codec names without Tar and TarGZip.
    /// </summary>
    public enum AdfExcelCompressionCodec
    {
        None,
        Bzip2,
        Deflate,
        Gzip,
        Lz4,
        Snappy,
        ZipDeflate,
    }

    /// <summary>
    /// Lzo and Zlib appear only in this codec enum; None and Snappy are shared with the others.
    /// </summary>
    public enum AdfOrcCompressionCodec
    {
        None,
        Lzo,
        Snappy,
        Zlib,
    }
}
