// The copy activity, its sources and sinks with their format settings, column mappings and staging.
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract partial class AstAdfAdditionalColumnsFormatSourceBaseNode : AstAdfFormatSourceBaseNode
    {
        /// <summary>
        /// Format sources that also take AdditionalColumn elements derive from this class. Such a
        /// format node is held in the FormatSettings property of a format dataset source.
        /// </summary>
        public AstAdfAdditionalColumnsFormatSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each AdditionalColumn element adds one named column node that carries its Value text.
        /// </summary>
        [AstXNameBinding("AdditionalColumn")] public VulcanCollection<AstAdfCopySourceAdditionalColumnNode> AdditionalColumns { get; private set; }
    }

    public abstract partial class AstAdfAdditionalColumnsSourceBaseNode : AstAdfQueryableSourceBaseNode
    {
        /// <summary>
        /// Tabular sources extend this class. Through it they get Dataset,
        /// MaxConcurrentConnections, Parameters, RawJsonProperties, Query and AdditionalColumns.
        /// </summary>
        public AstAdfAdditionalColumnsSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("AdditionalColumn")] public VulcanCollection<AstAdfCopySourceAdditionalColumnNode> AdditionalColumns { get; private set; }
    }

    public partial class AstAdfAmazonMarketplaceWebServiceSourceNode : AstAdfTabularSourceBaseNode
    {
        /// <summary>
        /// This node has no properties of its own. Everything it carries comes from the tabular
        /// chain, which adds QueryTimeout on top of the queryable and additional-columns bases.
        /// </summary>
        public AstAdfAmazonMarketplaceWebServiceSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAmazonRedshiftSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfAmazonRedshiftSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// UnloadSettings stays null until an UnloadSettings element sets it.
        /// </summary>
        [AstXNameBinding] public AstAdfAmazonRedshiftSourceUnloadSettingsNode UnloadSettings { get; set; }
    }

    public partial class AstAdfAmazonRedshiftSourceUnloadSettingsNode : AstNode
    {
        public AstAdfAmazonRedshiftSourceUnloadSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Bucket { get; set; }
        /// <summary>
        /// LinkedServiceName names the linked service, and binding resolves it into this property.
        /// The property is typed as the abstract linked service base, so any linked service kind
        /// fits.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string BucketDefaultValue => null;
    }

    public partial class AstAdfAmazonS3CompatibleSourceNode : AstAdfCloudStorageSourceBaseNode
    {
        /// <summary>
        /// This source gets Prefix from the cloud storage base. It gets the modified-date bounds
        /// and the wildcard and listing settings from the bases beneath that.
        /// </summary>
        public AstAdfAmazonS3CompatibleSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAmazonS3SourceNode : AstAdfCloudStorageSourceBaseNode
    {
        public AstAdfAmazonS3SourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAvroFormatSinkNode : AstAdfFileNamePrefixFormatSinkBaseNode
    {
        public AstAdfAvroFormatSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Record and RecordNamespace are free text and both default to null.
        /// </summary>
        [AstXNameBinding] public string Record { get; set; }
        [AstXNameBinding] public string RecordNamespace { get; set; }
        public static string RecordDefaultValue => null;
        public static string RecordNamespaceDefaultValue => null;
    }

    public partial class AstAdfAvroFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        /// <summary>
        /// This adds nothing beyond the AdditionalColumns list of its base.
        /// </summary>
        public AstAdfAvroFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureBlobSinkNode : AstAdfFormatDatasetSinkBaseNode
    {
        /// <summary>
        /// This sink gets Dataset, batching, retries, CopyBehavior and FormatSettings from the
        /// format sink chain, and adds BlockSize as text.
        /// </summary>
        public AstAdfAzureBlobSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string BlockSize { get; set; }
        public static string BlockSizeDefaultValue => null;
    }

    public partial class AstAdfAzureBlobSourceNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        /// <summary>
        /// This source derives from the modified-date base rather than the cloud storage base, so
        /// it declares Prefix itself.
        /// </summary>
        public AstAdfAzureBlobSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Prefix { get; set; }
        public static string PrefixDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbMongoDbSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfAzureCosmosDbMongoDbSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// WriteBehavior is free text and defaults to null. The Azure Search, SAP Cloud for
        /// Customer and Salesforce sinks declare a property of the same name separately.
        /// </summary>
        [AstXNameBinding] public string WriteBehavior { get; set; }
        public static string WriteBehaviorDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbMongoDbSourceNode : AstAdfMongoDbSourceBaseNode
    {
        /// <summary>
        /// All settings come from the Mongo base: AdditionalColumns, BatchSize, CursorMethods,
        /// Filter and QueryTimeout. That base sits directly on the dataset source base, so there is
        /// no Query property.
        /// </summary>
        public AstAdfAzureCosmosDbMongoDbSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureCosmosDbSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfAzureCosmosDbSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// NestingSeparator is kept as the text written in markup.
        /// </summary>
        [AstXNameBinding] public string NestingSeparator { get; set; }
        public static string NestingSeparatorDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfAzureCosmosDbSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Query and AdditionalColumns are inherited. DetectDateTime and PageSize are plain text
        /// with null defaults.
        /// </summary>
        [AstXNameBinding] public string DetectDateTime { get; set; }
        [AstXNameBinding] public string PageSize { get; set; }
        public static string DetectDateTimeDefaultValue => null;
        public static string PageSizeDefaultValue => null;
    }

    public partial class AstAdfAzureDataExplorerSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfAzureDataExplorerSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FlushImmediately, IngestionMapping and IngestionMappingJson are three independent text
        /// values that all start null. Setting one mapping form does not clear the other.
        /// </summary>
        [AstXNameBinding] public string FlushImmediately { get; set; }
        [AstXNameBinding] public string IngestionMapping { get; set; }
        [AstXNameBinding] public string IngestionMappingJson { get; set; }
        public static string FlushImmediatelyDefaultValue => null;
        public static string IngestionMappingDefaultValue => null;
        public static string IngestionMappingJsonDefaultValue => null;
    }

    public partial class AstAdfAzureDataExplorerSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfAzureDataExplorerSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// NoTruncation is text, so a flag here is stored as whatever string the markup holds.
        /// </summary>
        [AstXNameBinding] public string NoTruncation { get; set; }
        public static string NoTruncationDefaultValue => null;
    }

    public partial class AstAdfAzureDataLakeGen1SinkNode : AstAdfFormatDatasetSinkBaseNode
    {
        public AstAdfAzureDataLakeGen1SinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// ExpiryDateTime is stored as text and is not parsed as a date.
        /// </summary>
        [AstXNameBinding] public string ExpiryDateTime { get; set; }
        public static string ExpiryDateTimeDefaultValue => null;
    }

    public partial class AstAdfAzureDataLakeGen1SourceNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        public AstAdfAzureDataLakeGen1SourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// ListAfter and ListBefore are stored as written and are never compared here. The Gen2
        /// source declares the same pair on its own.
        /// </summary>
        [AstXNameBinding] public string ListAfter { get; set; }
        [AstXNameBinding] public string ListBefore { get; set; }
        public static string ListAfterDefaultValue => null;
        public static string ListBeforeDefaultValue => null;
    }

    public partial class AstAdfAzureDataLakeGen2SinkNode : AstAdfFormatDatasetSinkBaseNode
    {
        public AstAdfAzureDataLakeGen2SinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// BlockSize works as on the blob sink: plain text, null until set.
        /// </summary>
        [AstXNameBinding] public string BlockSize { get; set; }
    }

    public partial class AstAdfAzureDataLakeGen2SourceNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        public AstAdfAzureDataLakeGen2SourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ListAfter { get; set; }
        [AstXNameBinding] public string ListBefore { get; set; }
        public static string ListAfterDefaultValue => null;
        public static string ListBeforeDefaultValue => null;
    }

    public partial class AstAdfAzureDatabricksDeltaLakeSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        /// <summary>
        /// PreCopyScript comes from the pre-copy script base. DateFormat and TimeFormat are added
        /// here and mirrored on the Delta Lake source.
        /// </summary>
        public AstAdfAzureDatabricksDeltaLakeSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string DateFormat { get; set; }
        [AstXNameBinding] public string TimeFormat { get; set; }
        public static string DateFormatDefaultValue => null;
        public static string TimeFormatDefaultValue => null;
    }

    public partial class AstAdfAzureDatabricksDeltaLakeSourceNode : AstAdfQueryableSourceBaseNode
    {
        /// <summary>
        /// This is a queryable source, not a tabular one, so it has Query but neither
        /// AdditionalColumns nor QueryTimeout.
        /// </summary>
        public AstAdfAzureDatabricksDeltaLakeSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string DateFormat { get; set; }
        [AstXNameBinding] public string TimeFormat { get; set; }
        public static string DateFormatDefaultValue => null;
        public static string TimeFormatDefaultValue => null;
    }

    public partial class AstAdfAzureFileStorageSinkNode : AstAdfFormatDatasetSinkBaseNode
    {
        /// <summary>
        /// This sink has only what the format dataset sink chain provides.
        /// </summary>
        public AstAdfAzureFileStorageSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureFileStorageSourceNode : AstAdfCloudStorageSourceBaseNode
    {
        /// <summary>
        /// Prefix and all file listing settings come from the cloud storage base and the bases
        /// below it.
        /// </summary>
        public AstAdfAzureFileStorageSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureMariaDbSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfAzureMariaDbSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureMySqlSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfAzureMySqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzurePostgreSqlSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        /// <summary>
        /// The only extra over the dataset sink base is PreCopyScript, inherited from the pre-copy
        /// script base.
        /// </summary>
        public AstAdfAzurePostgreSqlSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzurePostgreSqlSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfAzurePostgreSqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSearchIndexSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfAzureSearchIndexSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// WriteBehavior is plain text and starts null.
        /// </summary>
        [AstXNameBinding] public string WriteBehavior { get; set; }
        public static string WriteBehaviorDefaultValue => null;
    }

    public partial class AstAdfAzureSqlDataWarehouseSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        public AstAdfAzureSqlDataWarehouseSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// CopyMethod and CopyMethodSettings are separate properties. Setting one does not change
        /// the other.
        /// </summary>
        [AstXNameBinding] public string CopyMethod { get; set; }
        /// <summary>
        /// A PolyBaseSettings element binds as AstAdfPolyBaseSettingsNode and a CopyCommandSettings
        /// element as AstAdfCopyCommandSettingsNode. Both go into this single AstNode property, so
        /// it holds at most one of them at a time, and readers must test its runtime type.
        /// </summary>
        [AstXNameBinding("PolyBaseSettings", SubtypeOverride = typeof(AstAdfPolyBaseSettingsNode))]
        [AstXNameBinding("CopyCommandSettings", SubtypeOverride = typeof(AstAdfCopyCommandSettingsNode))] public AstNode CopyMethodSettings { get; set; }
    }

    public partial class AstAdfAzureSqlDataWarehouseSourceNode : AstAdfSqlServerSourceBaseNode
    {
        /// <summary>
        /// PartitionOption, PartitionSettings and the stored procedure settings come from the SQL
        /// Server source base.
        /// </summary>
        public AstAdfAzureSqlDataWarehouseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSqlDatabaseSinkNode : AstAdfSqlServerDatabaseSinkBaseNode
    {
        /// <summary>
        /// PreCopyScript, StoredProcedure, its parameters and the table type settings are all
        /// inherited from the SQL Server database sink base.
        /// </summary>
        public AstAdfAzureSqlDatabaseSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSqlDatabaseSourceNode : AstAdfSqlServerSourceBaseNode
    {
        public AstAdfAzureSqlDatabaseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Among the SQL Server-derived sources in this file, only the Azure SQL database source
        /// adds IsolationLevel, kept as text.
        /// </summary>
        [AstXNameBinding] public string IsolationLevel { get; set; }
        public static string IsolationLevelDefaultValue => null;
    }

    public partial class AstAdfAzureSqlMiSinkNode : AstAdfSqlServerDatabaseSinkBaseNode
    {
        public AstAdfAzureSqlMiSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSqlMiSourceNode : AstAdfSqlServerSourceBaseNode
    {
        public AstAdfAzureSqlMiSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureTableSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfAzureTableSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// All four key and insert settings are plain text with null defaults.
        /// </summary>
        [AstXNameBinding] public string DefaultPartitionKeyValue { get; set; }
        [AstXNameBinding] public string InsertType { get; set; }
        [AstXNameBinding] public string PartitionKey { get; set; }
        [AstXNameBinding] public string RowKey { get; set; }
        public static string DefaultPartitionKeyValueDefaultValue => null;
        public static string InsertTypeDefaultValue => null;
        public static string PartitionKeyDefaultValue => null;
        public static string RowKeyDefaultValue => null;
    }

    public partial class AstAdfAzureTableSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfAzureTableSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// IgnoreTableNotFound is text, not bool.
        /// </summary>
        [AstXNameBinding] public string IgnoreTableNotFound { get; set; }
        public static string IgnoreTableNotFoundDefaultValue => null;
    }

    public partial class AstAdfBinaryFormatSinkNode : AstAdfFormatSinkBaseNode
    {
        /// <summary>
        /// This derives directly from the format sink base and adds no settings.
        /// </summary>
        public AstAdfBinaryFormatSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfBinaryFormatSourceNode : AstAdfFormatSourceBaseNode
    {
        /// <summary>
        /// This derives directly from the format source base, so it has no AdditionalColumns list.
        /// </summary>
        public AstAdfBinaryFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfCassandraSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfCassandraSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// ConsistencyLevel is free text and defaults to null.
        /// </summary>
        [AstXNameBinding] public string ConsistencyLevel { get; set; }
        public static string ConsistencyLevelDefaultValue => null;
    }

    public abstract partial class AstAdfCloudStorageSourceBaseNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        /// <summary>
        /// This abstract base adds Prefix to the modified-date file source settings. The Amazon S3,
        /// S3-compatible, Azure file storage, Google and Oracle cloud storage sources share it.
        /// </summary>
        public AstAdfCloudStorageSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Prefix { get; set; }
    }

    public partial class AstAdfCollectionReferenceNode : AstAdfTabularTranslatorBaseNode
    {
        /// <summary>
        /// This is one kind of entry in the copy activity's Mapping list, and it holds just its
        /// Value text.
        /// </summary>
        public AstAdfCollectionReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfCommonDataServiceForAppsSinkNode : AstAdfDynamicsSinkBaseNode
    {
        /// <summary>
        /// AlternateKey and IgnoreNullValues come from the Dynamics sink base.
        /// </summary>
        public AstAdfCommonDataServiceForAppsSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfCommonDataServiceForAppsSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfCommonDataServiceForAppsSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfConcurSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfConcurSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfCopyActivityLogSettingsNode : AstAdfLogSettingsBaseNode
    {
        public AstAdfCopyActivityLogSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// EnableReliableLogging starts as the text "false", not a bool.
        /// </summary>
        [AstXNameBinding] public string EnableReliableLogging { get; set; } = EnableReliableLoggingDefaultValue;
        /// <summary>
        /// LinkedServiceName is resolved to a linked service node, while Path stays plain text.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string LogLevel { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string EnableReliableLoggingDefaultValue => "false";
        public static string LogLevelDefaultValue => null;
    }

    public partial class AstAdfCopyActivityMappingNode : AstAdfTabularTranslatorBaseNode
    {
        /// <summary>
        /// This is the other kind of Mapping entry. It pairs a source column description with a
        /// sink column description.
        /// </summary>
        public AstAdfCopyActivityMappingNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// SinkMapping and SourceMapping share one node type, and either side stays null when its
        /// element is absent.
        /// </summary>
        [AstXNameBinding] public AstAdfNamedCopyColumnMappingNode SinkMapping { get; set; }
        [AstXNameBinding] public AstAdfNamedCopyColumnMappingNode SourceMapping { get; set; }
    }

    public partial class AstAdfCopyActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfCopyActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// CloudDataMovementUnits, DataIntegrationUnits and ParallelCopies are numeric settings
        /// held as text, all null until set.
        /// </summary>
        [AstXNameBinding] public string CloudDataMovementUnits { get; set; }
        [AstXNameBinding] public string DataIntegrationUnits { get; set; }
        /// <summary>
        /// EnableSkipIncompatibleRow and EnableStaging start as the text "false" instead of a bool.
        /// </summary>
        [AstXNameBinding] public string EnableSkipIncompatibleRow { get; set; } = EnableSkipIncompatibleRowDefaultValue;
        [AstXNameBinding] public string EnableStaging { get; set; } = EnableStagingDefaultValue;
        [AstXNameBinding] public AstAdfCopyActivityLogSettingsNode LogSettings { get; set; }
        [AstXNameBinding] public string ParallelCopies { get; set; }
        /// <summary>
        /// Each PreserveRule element adds one plain string.
        /// </summary>
        [AstXNameBinding("PreserveRule")] public VulcanCollection<string> PreserveRules { get; private set; }
        [AstXNameBinding] public AstAdfCopyActivityRedirectIncompatibleRowSettingsNode RedirectIncompatibleRowSettings { get; set; }
        /// <summary>
        /// SinkDataset takes any dataset sink subclass and SourceDataset any dataset source
        /// subclass. The concrete node chosen decides which extra settings the copy carries.
        /// </summary>
        [AstXNameBinding] public AstAdfDatasetSinkBaseNode SinkDataset { get; set; }
        [AstXNameBinding] public AstAdfDatasetSourceBaseNode SourceDataset { get; set; }
        /// <summary>
        /// StagingSettings and EnableStaging are independent properties. Setting either leaves the
        /// other unchanged.
        /// </summary>
        [AstXNameBinding] public AstAdfCopyActivityStagingSettingsNode StagingSettings { get; set; }
        /// <summary>
        /// This is bound to Mapping elements, and entries are typed as the abstract translator
        /// base. In this file that base covers collection references and copy column mappings.
        /// </summary>
        [AstXNameBinding("Mapping")] public VulcanCollection<AstAdfTabularTranslatorBaseNode> TabularTranslator { get; private set; }
        /// <summary>
        /// ValidateDataConsistency is text and starts null.
        /// </summary>
        [AstXNameBinding] public string ValidateDataConsistency { get; set; }
        public static string CloudDataMovementUnitsDefaultValue => null;
        public static string DataIntegrationUnitsDefaultValue => null;
        public static string EnableSkipIncompatibleRowDefaultValue => "false";
        public static string EnableStagingDefaultValue => "false";
        public static string ParallelCopiesDefaultValue => null;
        public static string ValidateDataConsistencyDefaultValue => null;
    }

    public partial class AstAdfCopyActivityRedirectIncompatibleRowSettingsNode : AstNode
    {
        public AstAdfCopyActivityRedirectIncompatibleRowSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// LinkedServiceName is resolved to a node, while Path stays text with a null default.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfCopyActivityStagingSettingsNode : AstNode
    {
        public AstAdfCopyActivityStagingSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// EnableCompression starts as the text "false". LinkedService and Path hold where staged
        /// data goes.
        /// </summary>
        [AstXNameBinding] public string EnableCompression { get; set; } = EnableCompressionDefaultValue;
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string EnableCompressionDefaultValue => "false";
        public static string PathDefaultValue => null;
    }

    public abstract partial class AstAdfCopyBehaviorSinkBaseNode : AstAdfDatasetSinkBaseNode
    {
        /// <summary>
        /// This abstract layer adds CopyBehavior to dataset sinks, and the format dataset sinks
        /// build on it.
        /// </summary>
        public AstAdfCopyBehaviorSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// CopyBehavior starts as "None", the same text as the None member of
        /// AdfDatasetSinkCopyBehavior.
        /// </summary>
        [AstXNameBinding] public string CopyBehavior { get; set; } = CopyBehaviorDefaultValue;
        public static string CopyBehaviorDefaultValue => "None";
    }

    public partial class AstAdfCopyCommandDefaultValueNode : AstNode
    {
        public AstAdfCopyCommandDefaultValueNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Column and Value are a plain text pair, both null by default.
        /// </summary>
        [AstXNameBinding] public string Column { get; set; }
        [AstXNameBinding] public string Value { get; set; }
        public static string ColumnDefaultValue => null;
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfCopyCommandSettingsNode : AstNode
    {
        public AstAdfCopyCommandSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DateFormat and InsertIdentity start as "Default", matching their enums' only member.
        /// MaxErrorCount starts as the text "0".
        /// </summary>
        [AstXNameBinding] public string DateFormat { get; set; } = DateFormatDefaultValue;
        /// <summary>
        /// Each DefaultValue element adds one Column and Value pair.
        /// </summary>
        [AstXNameBinding("DefaultValue")] public VulcanCollection<AstAdfCopyCommandDefaultValueNode> DefaultValues { get; private set; }
        [AstXNameBinding] public string InsertIdentity { get; set; } = InsertIdentityDefaultValue;
        [AstXNameBinding] public string MaxErrorCount { get; set; } = MaxErrorCountDefaultValue;
        public static string DateFormatDefaultValue => "Default";
        public static string InsertIdentityDefaultValue => "Default";
        public static string MaxErrorCountDefaultValue => "0";
    }

    public partial class AstAdfCopySourceAdditionalColumnNode : AstNamedNode
    {
        public AstAdfCopySourceAdditionalColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The column name comes from AstNamedNode. Value is the only setting declared here.
        /// </summary>
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfCouchbaseSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfCouchbaseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfCursorMethodsNode : AstNode
    {
        public AstAdfCursorMethodsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Limit, Project, Skip and Sort are kept as the raw text written in markup, each null by
        /// default.
        /// </summary>
        [AstXNameBinding] public string Limit { get; set; }
        [AstXNameBinding] public string Project { get; set; }
        [AstXNameBinding] public string Skip { get; set; }
        [AstXNameBinding] public string Sort { get; set; }
        public static string LimitDefaultValue => null;
        public static string ProjectDefaultValue => null;
        public static string SkipDefaultValue => null;
        public static string SortDefaultValue => null;
    }

    public partial class AstAdfDataWarehouseSinkNode : AstAdfDatasetSinkBaseNode
    {
        /// <summary>
        /// This sink adds nothing to the dataset sink base.
        /// </summary>
        public AstAdfDataWarehouseSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataWarehouseSourceNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfDataWarehouseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfDatasetSinkBaseNode : AstNode
    {
        /// <summary>
        /// This is the abstract root of every copy sink. It holds the dataset reference,
        /// parameters, connection limit, raw JSON, retries and batching.
        /// </summary>
        public AstAdfDatasetSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DatasetName names the dataset, and binding resolves it into this property. The type is
        /// the abstract dataset base, so any dataset kind fits.
        /// </summary>
        [AstXNameBinding("DatasetName")] public AstAdfDatasetBaseNode Dataset { get; set; }
        [AstXNameBinding] public string MaxConcurrentConnections { get; set; }
        /// <summary>
        /// Each Parameter element adds one AstAdfCopyActivityParameterNode, in markup order.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfCopyActivityParameterNode> Parameters { get; private set; }
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        /// <summary>
        /// The retry and batch settings are all stored as text and start null.
        /// </summary>
        [AstXNameBinding] public string RetryCount { get; set; }
        [AstXNameBinding] public string RetryWait { get; set; }
        [AstXNameBinding] public string WriteBatchSize { get; set; }
        [AstXNameBinding] public string WriteBatchTimeout { get; set; }
        public static string MaxConcurrentConnectionsDefaultValue => null;
        public static string RetryCountDefaultValue => null;
        public static string RetryWaitDefaultValue => null;
        public static string WriteBatchSizeDefaultValue => null;
        public static string WriteBatchTimeoutDefaultValue => null;
    }

    public abstract partial class AstAdfDatasetSourceBaseNode : AstNode
    {
        /// <summary>
        /// This is the abstract root of every copy source. The Dataset binding and the extra
        /// settings below mirror the sink root.
        /// </summary>
        public AstAdfDatasetSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The dataset reference stays null until binding resolves DatasetName.
        /// </summary>
        [AstXNameBinding("DatasetName")] public AstAdfDatasetBaseNode Dataset { get; set; }
        [AstXNameBinding] public string MaxConcurrentConnections { get; set; }
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfCopyActivityParameterNode> Parameters { get; private set; }
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        /// <summary>The dataset the source reads.</summary>
        public virtual AstAdfDatasetBaseNode DatasetBase => Dataset;
        public static string MaxConcurrentConnectionsDefaultValue => null;
    }

    public partial class AstAdfDb2SourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfDb2SourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDelimitedTextFormatSinkNode : AstAdfFileNamePrefixFormatSinkBaseNode
    {
        public AstAdfDelimitedTextFormatSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FileExtension and QuoteAllText are free text with null defaults.
        /// </summary>
        [AstXNameBinding] public string FileExtension { get; set; }
        [AstXNameBinding] public string QuoteAllText { get; set; }
        public static string FileExtensionDefaultValue => null;
        public static string QuoteAllTextDefaultValue => null;
    }

    public partial class AstAdfDelimitedTextFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        public AstAdfDelimitedTextFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// SkipLineCount starts as the text "false".
        /// </summary>
        [AstXNameBinding] public string SkipLineCount { get; set; } = SkipLineCountDefaultValue;
        public static string SkipLineCountDefaultValue => "false";
    }

    public partial class AstAdfDrillSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfDrillSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDynamicsAxSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfDynamicsAxSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// RequestTimeout is plain text with a null default.
        /// </summary>
        [AstXNameBinding] public string RequestTimeout { get; set; }
        public static string RequestTimeoutDefaultValue => null;
    }

    public partial class AstAdfDynamicsCrmSinkNode : AstAdfDynamicsSinkBaseNode
    {
        public AstAdfDynamicsCrmSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDynamicsCrmSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfDynamicsCrmSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfDynamicsSinkBaseNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfDynamicsSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// AlternateKey and IgnoreNullValues are shared by the Dynamics, Dynamics CRM and Common
        /// Data Service sinks through this base.
        /// </summary>
        [AstXNameBinding] public string AlternateKey { get; set; }
        [AstXNameBinding] public string IgnoreNullValues { get; set; }
        public static string IgnoreNullValuesDefaultValue => null;
    }

    public partial class AstAdfDynamicsSinkNode : AstAdfDynamicsSinkBaseNode
    {
        public AstAdfDynamicsSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDynamicsSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfDynamicsSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfEloquaSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfEloquaSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfExcelFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        /// <summary>
        /// The Excel format source adds nothing beyond AdditionalColumns.
        /// </summary>
        public AstAdfExcelFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfFabricSqlDatabaseSinkNode : AstAdfDatasetSinkBaseNode
    {
        /// <summary>
        /// This sink adds nothing to the dataset sink base.
        /// </summary>
        public AstAdfFabricSqlDatabaseSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfFabricSqlDatabaseSourceNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfFabricSqlDatabaseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfFileInformationSourceBaseNode : AstAdfFormatDatasetSourceBaseNode
    {
        /// <summary>
        /// This abstract base adds file listing settings on top of the format dataset source: a
        /// file list path, recursion and wildcard filters.
        /// </summary>
        public AstAdfFileInformationSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string FileListPath { get; set; }
        /// <summary>
        /// IsRecursive starts as the text "false", while FileListPath and both wildcard properties
        /// start null.
        /// </summary>
        [AstXNameBinding] public string IsRecursive { get; set; } = IsRecursiveDefaultValue;
        [AstXNameBinding] public string WildCardFileName { get; set; }
        [AstXNameBinding] public string WildCardFolderPath { get; set; }
        public static string FileListPathDefaultValue => null;
        public static string IsRecursiveDefaultValue => "false";
        public static string WildCardFileNameDefaultValue => null;
        public static string WildCardFolderPathDefaultValue => null;
    }

    public partial class AstAdfFileShareSinkNode : AstAdfFormatDatasetSinkBaseNode
    {
        public AstAdfFileShareSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfFileShareSourceNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        public AstAdfFileShareSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FileFilter is text and starts null.
        /// </summary>
        [AstXNameBinding] public string FileFilter { get; set; }
        public static string FileFilterDefaultValue => null;
    }

    public abstract partial class AstAdfFormatDatasetSinkBaseNode : AstAdfCopyBehaviorSinkBaseNode
    {
        public AstAdfFormatDatasetSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FormatSettings is typed as the abstract format sink base. It holds one format node, such
        /// as the Avro, Binary, delimited text, JSON, ORC or Parquet sink nodes here.
        /// </summary>
        [AstXNameBinding] public AstAdfFormatSinkBaseNode FormatSettings { get; set; }
    }

    public abstract partial class AstAdfFormatDatasetSourceBaseNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfFormatDatasetSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string DeleteFilesAfterCompletion { get; set; }
        /// <summary>
        /// EnablePartitionDiscovery starts as the text "false". DeleteFilesAfterCompletion,
        /// PartitionRootPath and PreserveZipFileNameAsFolder start null.
        /// </summary>
        [AstXNameBinding] public string EnablePartitionDiscovery { get; set; } = EnablePartitionDiscoveryDefaultValue;
        /// <summary>
        /// FormatSettings holds one format source node, such as Avro, Binary, delimited text,
        /// Excel, JSON, ORC, Parquet, Tar, TarGZip or XML.
        /// </summary>
        [AstXNameBinding] public AstAdfFormatSourceBaseNode FormatSettings { get; set; }
        [AstXNameBinding] public string PartitionRootPath { get; set; }
        [AstXNameBinding] public string PreserveZipFileNameAsFolder { get; set; }
        public static string DeleteFilesAfterCompletionDefaultValue => null;
        public static string EnablePartitionDiscoveryDefaultValue => "false";
        public static string PartitionRootPathDefaultValue => null;
        public static string PreserveZipFileNameAsFolderDefaultValue => null;
    }

    public partial class AstAdfFormatNode : AstNode
    {
        public AstAdfFormatNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfFormatSourceBaseNode : AstNode
    {
        /// <summary>
        /// This abstract base has no settings of its own. It only fixes the type that
        /// FormatSettings on format dataset sources accepts.
        /// </summary>
        public AstAdfFormatSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfFtpSourceNode : AstAdfFileInformationSourceBaseNode
    {
        public AstAdfFtpSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DeleteAfterCompletion is separate from the inherited DeleteFilesAfterCompletion, and
        /// each keeps its own text.
        /// </summary>
        [AstXNameBinding] public string DeleteAfterCompletion { get; set; }
        /// <summary>
        /// UseBinaryTransfer starts as the text "false".
        /// </summary>
        [AstXNameBinding] public string UseBinaryTransfer { get; set; } = UseBinaryTransferDefaultValue;
        public static string DeleteAfterCompletionDefaultValue => null;
        public static string UseBinaryTransferDefaultValue => "false";
    }

    public partial class AstAdfGoogleAdWordsSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfGoogleAdWordsSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfGoogleBigQuerySourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfGoogleBigQuerySourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfGoogleCloudStorageSourceNode : AstAdfCloudStorageSourceBaseNode
    {
        public AstAdfGoogleCloudStorageSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfGreenplumSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfGreenplumSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHBaseSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfHBaseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHdfsSourceDistCpSettingsNode : AstNode
    {
        public AstAdfHdfsSourceDistCpSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The three DistCp settings are text and all start null.
        /// </summary>
        [AstXNameBinding] public string DistCpOptions { get; set; }
        [AstXNameBinding] public string ResourceManagerEndpoint { get; set; }
        [AstXNameBinding] public string TempScriptPath { get; set; }
        public static string DistCpOptionsDefaultValue => null;
        public static string ResourceManagerEndpointDefaultValue => null;
        public static string TempScriptPathDefaultValue => null;
    }

    public partial class AstAdfHdfsSourceNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        public AstAdfHdfsSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DistCpSettings stays null until a DistCpSettings element sets it.
        /// </summary>
        [AstXNameBinding] public AstAdfHdfsSourceDistCpSettingsNode DistCpSettings { get; set; }
    }

    public partial class AstAdfHiveSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfHiveSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHttpSourceNode : AstAdfFormatDatasetSourceBaseNode
    {
        /// <summary>
        /// This source derives straight from the format dataset source base, so unlike file sources
        /// it has no wildcard, listing or modified-date settings.
        /// </summary>
        public AstAdfHttpSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each AdditionalHeader element adds one key-value node.
        /// </summary>
        [AstXNameBinding("AdditionalHeader")] public VulcanCollection<AstAdfWebActivityKeyValueNode> AdditionalHeaders { get; private set; }
        [AstXNameBinding] public string RequestBody { get; set; }
        /// <summary>
        /// RequestMethod starts as "GET", while RequestBody and RequestTimeout start null.
        /// </summary>
        [AstXNameBinding] public string RequestMethod { get; set; } = RequestMethodDefaultValue;
        [AstXNameBinding] public string RequestTimeout { get; set; }
        public static string RequestBodyDefaultValue => null;
        public static string RequestMethodDefaultValue => "GET";
        public static string RequestTimeoutDefaultValue => null;
    }

    public partial class AstAdfHubspotSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfHubspotSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfImpalaSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfImpalaSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfInformixSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        public AstAdfInformixSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfInformixSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfInformixSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfJiraSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfJiraSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfJsonFormatSinkNode : AstAdfFormatSinkBaseNode
    {
        public AstAdfJsonFormatSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FilePattern starts at FilePatternDefaultValue instead of null.
        /// </summary>
        [AstXNameBinding] public string FilePattern { get; set; } = FilePatternDefaultValue;
        public static string FilePatternDefaultValue => "";
    }

    public partial class AstAdfJsonFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        public AstAdfJsonFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfLakehouseTableSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfLakehouseTableSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfLakehouseTableSourceNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfLakehouseTableSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMagentoSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfMagentoSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMariaDbSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfMariaDbSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMarketoSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfMarketoSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMicrosoftAccessSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        public AstAdfMicrosoftAccessSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMicrosoftAccessSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfMicrosoftAccessSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfModifiedDateTimeSourceBaseNode : AstAdfFileInformationSourceBaseNode
    {
        /// <summary>
        /// This abstract base adds ModifiedDateTimeStart and ModifiedDateTimeEnd to the file
        /// information source. Both are text bounds stored as written.
        /// </summary>
        public AstAdfModifiedDateTimeSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ModifiedDateTimeEnd { get; set; }
        [AstXNameBinding] public string ModifiedDateTimeStart { get; set; }
        public static string ModifiedDateTimeEndDefaultValue => null;
        public static string ModifiedDateTimeStartDefaultValue => null;
    }

    public partial class AstAdfMongoDbAtlasSourceNode : AstAdfMongoDbSourceBaseNode
    {
        public AstAdfMongoDbAtlasSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfMongoDbSourceBaseNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfMongoDbSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// This base declares its own AdditionalColumns because it derives directly from the
        /// dataset source base.
        /// </summary>
        [AstXNameBinding("AdditionalColumn")] public VulcanCollection<AstAdfCopySourceAdditionalColumnNode> AdditionalColumns { get; private set; }
        [AstXNameBinding] public string BatchSize { get; set; }
        /// <summary>
        /// CursorMethods stays null until a CursorMethods element sets it. Filter, BatchSize and
        /// QueryTimeout are plain text.
        /// </summary>
        [AstXNameBinding] public AstAdfCursorMethodsNode CursorMethods { get; set; }
        [AstXNameBinding] public string Filter { get; set; }
        [AstXNameBinding] public string QueryTimeout { get; set; }
        public static string BatchSizeDefaultValue => null;
        public static string FilterDefaultValue => null;
    }

    public partial class AstAdfMongoDbSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        /// <summary>
        /// This source follows the additional-columns path rather than the Mongo base. That gives
        /// it Query and AdditionalColumns but not Filter, BatchSize or CursorMethods.
        /// </summary>
        public AstAdfMongoDbSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMongoDbV2SourceNode : AstAdfMongoDbSourceBaseNode
    {
        public AstAdfMongoDbV2SourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMySqlSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfMySqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfNamedCopyColumnMappingNode : AstNode
    {
        public AstAdfNamedCopyColumnMappingNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Column { get; set; }
        [AstXNameBinding] public string Culture { get; set; }
        /// <summary>
        /// DataType starts as "Unspecified". Column, Culture, Format, Ordinal and Path start null.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; } = DataTypeDefaultValue;
        [AstXNameBinding] public string Format { get; set; }
        [AstXNameBinding] public string Ordinal { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string CultureDefaultValue => null;
        public static string DataTypeDefaultValue => "Unspecified";
        public static string FormatDefaultValue => null;
        public static string OrdinalDefaultValue => null;
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfNetezzaSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfNetezzaSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PartitionOption starts as "None", and PartitionSettings takes the SQL partition settings
        /// node.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = PartitionOptionDefaultValue;
        [AstXNameBinding] public AstAdfSqlPartitionSettingsNode PartitionSettings { get; set; }
        public static string PartitionOptionDefaultValue => "None";
    }

    public partial class AstAdfODataSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfODataSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOdbcSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        public AstAdfOdbcSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOdbcSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfOdbcSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOffice365SourceColumnNode : AstNamedNode
    {
        /// <summary>
        /// An output column carries nothing but the name from AstNamedNode.
        /// </summary>
        public AstAdfOffice365SourceColumnNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOffice365SourceNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfOffice365SourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each Group element adds one string to AllowedGroups.
        /// </summary>
        [AstXNameBinding("Group")] public VulcanCollection<string> AllowedGroups { get; private set; }
        [AstXNameBinding] public string DateFilterColumn { get; set; }
        [AstXNameBinding] public string EndTime { get; set; }
        /// <summary>
        /// Each OutputColumn element adds one name-only column node.
        /// </summary>
        [AstXNameBinding("OutputColumn")] public VulcanCollection<AstAdfOffice365SourceColumnNode> OutputColumns { get; private set; }
        [AstXNameBinding] public string StartTime { get; set; }
        [AstXNameBinding] public string UserScopeFilterUri { get; set; }
        public static string DateFilterColumnDefaultValue => null;
        public static string EndTimeDefaultValue => null;
        public static string StartTimeDefaultValue => null;
        public static string UserScopeFilterUriDefaultValue => null;
    }

    public partial class AstAdfOracleCloudStorageSourceNode : AstAdfCloudStorageSourceBaseNode
    {
        public AstAdfOracleCloudStorageSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOracleServiceCloudSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfOracleServiceCloudSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOracleSinkNode : AstAdfPreCopyScriptSinkBaseNode
    {
        public AstAdfOracleSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOracleSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfOracleSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PartitionOption starts as "None". QueryTimeout is declared here because this source
        /// derives from the additional-columns base, not the tabular base.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = PartitionOptionDefaultValue;
        [AstXNameBinding] public AstAdfOraclePartitionSettingsNode PartitionSettings { get; set; }
        [AstXNameBinding] public string QueryTimeout { get; set; }
        public static string PartitionOptionDefaultValue => "None";
        public static string QueryTimeoutDefaultValue => null;
    }

    public partial class AstAdfOrcFormatSinkNode : AstAdfFileNamePrefixFormatSinkBaseNode
    {
        public AstAdfOrcFormatSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOrcFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        public AstAdfOrcFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfParquetFormatSinkNode : AstAdfFileNamePrefixFormatSinkBaseNode
    {
        public AstAdfParquetFormatSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfParquetFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        public AstAdfParquetFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfPaypalSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfPaypalSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfPhoenixSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfPhoenixSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfPolyBaseSettingsNode : AstNode
    {
        public AstAdfPolyBaseSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string RejectSampleValue { get; set; }
        /// <summary>
        /// RejectType starts as "Value" and UseTypeDefault as the text "false". RejectValue and
        /// RejectSampleValue start null.
        /// </summary>
        [AstXNameBinding] public string RejectType { get; set; } = RejectTypeDefaultValue;
        [AstXNameBinding] public string RejectValue { get; set; }
        [AstXNameBinding] public string UseTypeDefault { get; set; } = UseTypeDefaultDefaultValue;
        public static string RejectSampleValueDefaultValue => null;
        public static string RejectTypeDefaultValue => "Value";
        public static string RejectValueDefaultValue => null;
        public static string UseTypeDefaultDefaultValue => "false";
    }

    public partial class AstAdfPostgreSqlSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfPostgreSqlSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfPreCopyScriptSinkBaseNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfPreCopyScriptSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PreCopyScript is plain text and starts null. The Oracle, ODBC, Informix, Access,
        /// PostgreSQL, Delta Lake, warehouse and SQL Server database sinks all inherit it.
        /// </summary>
        [AstXNameBinding] public string PreCopyScript { get; set; }
        public static string PreCopyScriptDefaultValue => null;
    }

    public partial class AstAdfPrestoSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfPrestoSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfQueryableSourceBaseNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfQueryableSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// This base adds only Query. The additional-columns and tabular bases build on it.
        /// </summary>
        [AstXNameBinding] public string Query { get; set; }
        public static string QueryDefaultValue => null;
    }

    public partial class AstAdfQuickBooksSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfQuickBooksSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfResponsysSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfResponsysSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfRestSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfRestSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("AdditionalHeader")] public VulcanCollection<AstAdfWebActivityKeyValueNode> AdditionalHeaders { get; private set; }
        [AstXNameBinding] public string RequestInterval { get; set; }
        /// <summary>
        /// RequestMethod starts as "POST" on this sink, while the REST and HTTP sources start with
        /// "GET".
        /// </summary>
        [AstXNameBinding] public string RequestMethod { get; set; } = RequestMethodDefaultValue;
        [AstXNameBinding] public string RequestTimeout { get; set; }
        public static string RequestIntervalDefaultValue => null;
        public static string RequestMethodDefaultValue => "POST";
        public static string RequestTimeoutDefaultValue => null;
    }

    public partial class AstAdfRestSourceNode : AstAdfDatasetSourceBaseNode
    {
        /// <summary>
        /// This source derives straight from the dataset source base and declares AdditionalColumns
        /// itself.
        /// </summary>
        public AstAdfRestSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("AdditionalColumn")] public VulcanCollection<AstAdfCopySourceAdditionalColumnNode> AdditionalColumns { get; private set; }
        [AstXNameBinding("AdditionalHeader")] public VulcanCollection<AstAdfWebActivityKeyValueNode> AdditionalHeaders { get; private set; }
        /// <summary>
        /// Each PaginationRule element adds a key-value node of the same type used for headers.
        /// </summary>
        [AstXNameBinding("PaginationRule")] public VulcanCollection<AstAdfWebActivityKeyValueNode> PaginationRules { get; private set; }
        [AstXNameBinding] public string RequestBody { get; set; }
        [AstXNameBinding] public string RequestInterval { get; set; }
        [AstXNameBinding] public string RequestMethod { get; set; } = RequestMethodDefaultValue;
        [AstXNameBinding] public string RequestTimeout { get; set; }
        public static string RequestBodyDefaultValue => null;
        public static string RequestIntervalDefaultValue => null;
        public static string RequestMethodDefaultValue => "GET";
        public static string RequestTimeoutDefaultValue => null;
    }

    public partial class AstAdfSalesforceMarketingCloudSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSalesforceMarketingCloudSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSalesforceServiceCloudSinkNode : AstAdfSalesforceSinkBaseNode
    {
        public AstAdfSalesforceServiceCloudSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSalesforceServiceCloudSourceNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfSalesforceServiceCloudSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfSalesforceSinkBaseNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfSalesforceSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// ExternalIdField, IgnoreNullValues and WriteBehavior are shared text settings for both
        /// Salesforce sinks.
        /// </summary>
        [AstXNameBinding] public string ExternalIdField { get; set; }
        [AstXNameBinding] public string IgnoreNullValues { get; set; }
        [AstXNameBinding] public string WriteBehavior { get; set; }
        public static string ExternalIdFieldDefaultValue => null;
        public static string IgnoreNullValuesDefaultValue => null;
        public static string WriteBehaviorDefaultValue => null;
    }

    public partial class AstAdfSalesforceSinkNode : AstAdfSalesforceSinkBaseNode
    {
        public AstAdfSalesforceSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSalesforceSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSalesforceSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSapBusinessWarehouseSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSapBusinessWarehouseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSapCloudForCustomerSinkNode : AstAdfDatasetSinkBaseNode
    {
        public AstAdfSapCloudForCustomerSinkNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string WriteBehavior { get; set; }
        public static string WriteBehaviorDefaultValue => null;
    }

    public partial class AstAdfSapCloudForCustomerSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSapCloudForCustomerSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string RequestTimeout { get; set; }
        public static string RequestTimeoutDefaultValue => null;
    }

    public partial class AstAdfSapEccSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSapEccSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSapHanaSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSapHanaSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PartitionOption starts as "None", and PartitionSettings takes the SQL partition settings
        /// node.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = PartitionOptionDefaultValue;
        [AstXNameBinding] public AstAdfSqlPartitionSettingsNode PartitionSettings { get; set; }
        public static string PartitionOptionDefaultValue => "None";
    }

    public partial class AstAdfSapOpenHubSourceNode : AstAdfSapTabularSourceBaseNode
    {
        public AstAdfSapOpenHubSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The Open Hub request, module and delimiter settings are all text with null defaults.
        /// </summary>
        [AstXNameBinding] public string BaseRequestId { get; set; }
        [AstXNameBinding] public string CustomRfcReadTableFunctionModule { get; set; }
        [AstXNameBinding] public string ExcludeLastRequest { get; set; }
        [AstXNameBinding] public string SapDataColumnDelimiter { get; set; }
        public static string BaseRequestIdDefaultValue => null;
        public static string CustomRfcReadTableFunctionModuleDefaultValue => null;
        public static string ExcludeLastRequestDefaultValue => null;
        public static string SapDataColumnDelimiterDefaultValue => null;
    }

    public partial class AstAdfSapPartitionSettingsNode : AstAdfPartitionSettingsBaseNode
    {
        public AstAdfSapPartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// MaxPartitions is text added to the partition settings base.
        /// </summary>
        [AstXNameBinding] public string MaxPartitions { get; set; }
        public static string MaxPartitionsDefaultValue => null;
    }

    public partial class AstAdfSapTableSourceNode : AstAdfSapTabularSourceBaseNode
    {
        public AstAdfSapTableSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string BatchSize { get; set; }
        [AstXNameBinding] public string CustomRfcReadTableFunctionModule { get; set; }
        /// <summary>
        /// PartitionOption starts as "None". PartitionSettings takes the SAP-specific node with
        /// MaxPartitions.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = PartitionOptionDefaultValue;
        [AstXNameBinding] public AstAdfSapPartitionSettingsNode PartitionSettings { get; set; }
        [AstXNameBinding] public string RfcTableFields { get; set; }
        [AstXNameBinding] public string RfcTableOptions { get; set; }
        /// <summary>
        /// RowCount and RowSkips are numeric values kept as text.
        /// </summary>
        [AstXNameBinding] public string RowCount { get; set; }
        [AstXNameBinding] public string RowSkips { get; set; }
        [AstXNameBinding] public string SapDataColumnDelimiter { get; set; }
        public static string BatchSizeDefaultValue => null;
        public static string CustomRfcReadTableFunctionModuleDefaultValue => null;
        public static string PartitionOptionDefaultValue => "None";
        public static string RfcTableFieldsDefaultValue => null;
        public static string RfcTableOptionsDefaultValue => null;
        public static string RowCountDefaultValue => null;
        public static string RowSkipsDefaultValue => null;
        public static string SapDataColumnDelimiterDefaultValue => null;
    }

    public abstract partial class AstAdfSapTabularSourceBaseNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfSapTabularSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The SAP base declares its own AdditionalColumns and QueryTimeout instead of inheriting
        /// them from the tabular chain.
        /// </summary>
        [AstXNameBinding("AdditionalColumn")] public VulcanCollection<AstAdfCopySourceAdditionalColumnNode> AdditionalColumns { get; private set; }
        [AstXNameBinding] public string QueryTimeout { get; set; }
        public static string QueryTimeoutDefaultValue => null;
    }

    public partial class AstAdfServiceNowSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfServiceNowSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSftpSourceNode : AstAdfModifiedDateTimeSourceBaseNode
    {
        public AstAdfSftpSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSharePointOnlineListSourceNode : AstAdfQueryableSourceBaseNode
    {
        public AstAdfSharePointOnlineListSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// HttpRequestTimeout starts as the text "00:05:00", five minutes in hours:minutes:seconds
        /// form.
        /// </summary>
        [AstXNameBinding] public string HttpRequestTimeout { get; set; } = HttpRequestTimeoutDefaultValue;
        public static string HttpRequestTimeoutDefaultValue => "00:05:00";
    }

    public partial class AstAdfShopifySourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfShopifySourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSnowflakeAdditionalCopyOptionNode : AstNamedNode
    {
        public AstAdfSnowflakeAdditionalCopyOptionNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The option name comes from AstNamedNode, and Value is its text.
        /// </summary>
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfSnowflakeAdditionalFormatOptionsNode : AstNode
    {
        public AstAdfSnowflakeAdditionalFormatOptionsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DateFormat, TimeFormat and TimestampFormat are free text with null defaults.
        /// </summary>
        [AstXNameBinding] public string DateFormat { get; set; }
        [AstXNameBinding] public string TimeFormat { get; set; }
        [AstXNameBinding] public string TimestampFormat { get; set; }
        public static string DateFormatDefaultValue => null;
        public static string TimeFormatDefaultValue => null;
        public static string TimestampFormatDefaultValue => null;
    }

    public partial class AstAdfSnowflakeSourceNode : AstAdfQueryableSourceBaseNode
    {
        public AstAdfSnowflakeSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each AdditionalCopyOption element adds one name-value node. AdditionalFormatOptions is a
        /// single node that stays null until set.
        /// </summary>
        [AstXNameBinding("AdditionalCopyOption")] public VulcanCollection<AstAdfSnowflakeAdditionalCopyOptionNode> AdditionalCopyOptions { get; private set; }
        [AstXNameBinding] public AstAdfSnowflakeAdditionalFormatOptionsNode AdditionalFormatOptions { get; set; }
    }

    public partial class AstAdfSnowflakeV2SourceNode : AstAdfQueryableSourceBaseNode
    {
        public AstAdfSnowflakeV2SourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The V2 source has exactly the same option properties as the first Snowflake source.
        /// </summary>
        [AstXNameBinding("AdditionalCopyOption")] public VulcanCollection<AstAdfSnowflakeAdditionalCopyOptionNode> AdditionalCopyOptions { get; private set; }
        [AstXNameBinding] public AstAdfSnowflakeAdditionalFormatOptionsNode AdditionalFormatOptions { get; set; }
    }

    public partial class AstAdfSparkSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSparkSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSqlPartitionSettingsNode : AstAdfPartitionSettingsBaseNode
    {
        public AstAdfSqlPartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfSqlServerDatabaseSinkBaseNode : AstAdfPreCopyScriptSinkBaseNode
    {
        public AstAdfSqlServerDatabaseSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// StoredProcedure, StoredProcedureTableTypeParameterName and TableType are plain text.
        /// Each StoredProcedureParameter element adds one parameter node.
        /// </summary>
        [AstXNameBinding] public string StoredProcedure { get; set; }
        [AstXNameBinding("StoredProcedureParameter")] public VulcanCollection<AstAdfStoredProcedureParameterNode> StoredProcedureParameters { get; private set; }
        [AstXNameBinding] public string StoredProcedureTableTypeParameterName { get; set; }
        [AstXNameBinding] public string TableType { get; set; }
        public static string StoredProcedureDefaultValue => null;
        public static string TableTypeDefaultValue => null;
    }

    public partial class AstAdfSqlServerSinkNode : AstAdfSqlServerDatabaseSinkBaseNode
    {
        public AstAdfSqlServerSinkNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfSqlServerSourceBaseNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSqlServerSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PartitionOption starts as "None". ProduceAdditionalTypes and StoredProcedure stay text.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = PartitionOptionDefaultValue;
        [AstXNameBinding] public AstAdfSqlPartitionSettingsNode PartitionSettings { get; set; }
        [AstXNameBinding] public string ProduceAdditionalTypes { get; set; }
        [AstXNameBinding] public string StoredProcedure { get; set; }
        /// <summary>
        /// Each StoredProcedureParameter element adds one parameter node, as on the SQL Server
        /// database sink.
        /// </summary>
        [AstXNameBinding("StoredProcedureParameter")] public VulcanCollection<AstAdfStoredProcedureParameterNode> StoredProcedureParameters { get; private set; }
        public static string PartitionOptionDefaultValue => "None";
        public static string StoredProcedureDefaultValue => null;
    }

    public partial class AstAdfSqlServerSourceNode : AstAdfSqlServerSourceBaseNode
    {
        public AstAdfSqlServerSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSquareSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSquareSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSybaseSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfSybaseSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfTabularSourceBaseNode : AstAdfAdditionalColumnsSourceBaseNode
    {
        public AstAdfTabularSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// QueryTimeout is the one setting the tabular base adds over the additional-columns base.
        /// </summary>
        [AstXNameBinding] public string QueryTimeout { get; set; }
        public static string QueryTimeoutDefaultValue => null;
    }

    public abstract partial class AstAdfTabularTranslatorBaseNode : AstNode
    {
        /// <summary>
        /// The copy activity's Mapping list is typed to this abstract base, which has no settings
        /// of its own.
        /// </summary>
        public AstAdfTabularTranslatorBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfTarFormatSourceNode : AstAdfFormatSourceBaseNode
    {
        public AstAdfTarFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PreserveCompressionFileNameAsFolder is text and starts null.
        /// </summary>
        [AstXNameBinding] public string PreserveCompressionFileNameAsFolder { get; set; }
        public static string PreserveCompressionFileNameAsFolderDefaultValue => null;
    }

    public partial class AstAdfTarGZipFormatSourceNode : AstAdfFormatSourceBaseNode
    {
        public AstAdfTarGZipFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfTeradataSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfTeradataSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// PartitionOption starts as "None", and PartitionSettings takes the SQL partition settings
        /// node.
        /// </summary>
        [AstXNameBinding] public string PartitionOption { get; set; } = PartitionOptionDefaultValue;
        [AstXNameBinding] public AstAdfSqlPartitionSettingsNode PartitionSettings { get; set; }
        public static string PartitionOptionDefaultValue => "None";
    }

    public partial class AstAdfVerticaSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfVerticaSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfWebTableSourceNode : AstAdfDatasetSourceBaseNode
    {
        public AstAdfWebTableSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The web table source declares AdditionalColumns directly on the dataset source base, so
        /// it has no Query.
        /// </summary>
        [AstXNameBinding("AdditionalColumn")] public VulcanCollection<AstAdfCopySourceAdditionalColumnNode> AdditionalColumns { get; private set; }
    }

    public partial class AstAdfXeroSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfXeroSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfXmlFormatSourceNode : AstAdfAdditionalColumnsFormatSourceBaseNode
    {
        public AstAdfXmlFormatSourceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string DetectDataType { get; set; }
        /// <summary>
        /// EnableNamespaces starts as the text "false". DetectDataType and ValidationMode start
        /// null.
        /// </summary>
        [AstXNameBinding] public string EnableNamespaces { get; set; } = EnableNamespacesDefaultValue;
        /// <summary>
        /// Each NamespaceMapping element adds one prefix and namespace pair.
        /// </summary>
        [AstXNameBinding("NamespaceMapping")] public VulcanCollection<AstAdfXmlNamespaceMappingNode> NamespaceMappings { get; private set; }
        [AstXNameBinding] public string ValidationMode { get; set; }
        public static string DetectDataTypeDefaultValue => null;
        public static string EnableNamespacesDefaultValue => "false";
        public static string ValidationModeDefaultValue => null;
    }

    public partial class AstAdfXmlNamespaceMappingNode : AstNode
    {
        public AstAdfXmlNamespaceMappingNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Namespace and Prefix are plain text.
        /// </summary>
        [AstXNameBinding] public string Namespace { get; set; }
        [AstXNameBinding] public string Prefix { get; set; }
    }

    public partial class AstAdfZohoSourceNode : AstAdfTabularSourceBaseNode
    {
        public AstAdfZohoSourceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }
}
