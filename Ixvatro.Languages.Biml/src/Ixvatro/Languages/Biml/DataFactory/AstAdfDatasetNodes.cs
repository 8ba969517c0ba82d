// The datasets of a data factory and their file formats.
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public partial class AstAdfAmazonMarketplaceWebServiceDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        /// <summary>
        /// Declares no members of its own. The node carries the common dataset members and Table
        /// from AstAdfRelationalDatasetBaseNode, and parentItem is passed unchanged up through that
        /// base to AstNamedNode.
        /// </summary>
        public AstAdfAmazonMarketplaceWebServiceDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAmazonRedshiftDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        /// <summary>
        /// Gets Schema and Table from AstAdfSchemaDatasetBaseNode. That base derives straight from
        /// AstAdfDatasetBaseNode, so this node is not an AstAdfRelationalDatasetBaseNode, and code
        /// that tests for that type passes it by.
        /// </summary>
        public AstAdfAmazonRedshiftDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAmazonS3CompatibleDatasetNode : AstAdfCloudStorageDatasetBaseNode
    {
        /// <summary>
        /// Sits three levels below AstAdfDatasetBaseNode. It holds Bucket and Version from the
        /// cloud storage base, File, FolderPath and Format from the format dataset base, and every
        /// common dataset member. The constructor hands parentItem through each of those bases in
        /// turn.
        /// </summary>
        public AstAdfAmazonS3CompatibleDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAmazonS3DatasetNode : AstAdfCloudStorageDatasetBaseNode
    {
        /// <summary>
        /// Has exactly the same members as the node above. The two types differ only in their
        /// names, so anything that must treat them differently has only the runtime type to go on.
        /// </summary>
        public AstAdfAmazonS3DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAvroFormatNode : AstAdfFormatBaseNode
    {
        /// <summary>
        /// Derives from AstAdfFormatBaseNode directly, not from AstAdfGeneralCompressionBaseNode.
        /// It therefore declares its own codec and level pair, and a check against the general
        /// compression base does not find these properties.
        /// </summary>
        public AstAdfAvroFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Has no initializer, so it starts null. That equals CompressionCodecDefaultValue, which
        /// keeps a new node and the declared default in step without an explicit assignment.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        /// <summary>
        /// Static expression-bodied getters return the literal afresh on each read. They are not
        /// fields, so nothing can overwrite them at run time. Only the shared name prefix pairs
        /// each one with its instance property.
        /// </summary>
        public static string CompressionCodecDefaultValue => null;
        public static string CompressionLevelDefaultValue => null;
    }

    public partial class AstAdfAzureBlobDatasetNode : AstAdfFormatDatasetBaseNode
    {
        /// <summary>
        /// A format dataset with one extra member. It inherits File, FolderPath and the polymorphic
        /// Format from AstAdfFormatDatasetBaseNode.
        /// </summary>
        public AstAdfAzureBlobDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Container { get; set; }
        public static string ContainerDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbDatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Derives from AstAdfDatasetBaseNode alone, so it has no Table, File or Format. Collection
        /// is its only dataset-specific value.
        /// </summary>
        public AstAdfAzureCosmosDbDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Collection { get; set; }
        public static string CollectionDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbMongoDbDatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Like the node above, it has only a Collection on top of the common members. No
        /// CollectionDefaultValue is declared here, and the property starts null.
        /// </summary>
        public AstAdfAzureCosmosDbMongoDbDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Collection { get; set; }
    }

    public partial class AstAdfAzureDataExplorerDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfAzureDataExplorerDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureDataLakeGen1DatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfAzureDataLakeGen1DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureDataLakeGen2DatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfAzureDataLakeGen2DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FileSystem starts null and matches FileSystemDefaultValue. The folder and file come from
        /// the inherited FolderPath and File.
        /// </summary>
        [AstXNameBinding] public string FileSystem { get; set; }
        public static string FileSystemDefaultValue => null;
    }

    public partial class AstAdfAzureDatabricksDeltaLakeDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfAzureDatabricksDeltaLakeDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureFileStorageDatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfAzureFileStorageDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureMariaDbDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfAzureMariaDbDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureMySqlDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfAzureMySqlDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzurePostgreSqlDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfAzurePostgreSqlDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSearchIndexDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfAzureSearchIndexDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Index is a string, not a number, so any text bound to it is kept as written.
        /// </summary>
        [AstXNameBinding] public string Index { get; set; }
        public static string IndexDefaultValue => null;
    }

    public partial class AstAdfAzureSqlDataWarehouseDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfAzureSqlDataWarehouseDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSqlDatabaseDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfAzureSqlDatabaseDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureSqlMiDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfAzureSqlMiDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureTableDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfAzureTableDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfBinaryFormatNode : AstAdfGeneralCompressionBaseNode
    {
        /// <summary>
        /// Inherits only CompressionCodec and CompressionLevel from
        /// AstAdfGeneralCompressionBaseNode. It is the one general compression format that adds
        /// nothing further.
        /// </summary>
        public AstAdfBinaryFormatNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfCassandraDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfCassandraDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Keyspace is added next to the inherited Table. The pair therefore names a table within a
        /// keyspace, and both start null.
        /// </summary>
        [AstXNameBinding] public string Keyspace { get; set; }
        public static string KeyspaceDefaultValue => null;
    }

    public abstract partial class AstAdfCloudStorageDatasetBaseNode : AstAdfFormatDatasetBaseNode
    {
        /// <summary>
        /// Abstract base shared by the four cloud storage dataset nodes. Derived constructors call
        /// it, and it passes parentItem to AstAdfFormatDatasetBaseNode.
        /// </summary>
        public AstAdfCloudStorageDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Bucket and Version extend the inherited FolderPath and File. All four start null,
        /// matching their static defaults.
        /// </summary>
        [AstXNameBinding] public string Bucket { get; set; }
        [AstXNameBinding] public string Version { get; set; }
        public static string BucketDefaultValue => null;
        public static string VersionDefaultValue => null;
    }

    public partial class AstAdfCommonDataServiceForAppsDatasetNode : AstAdfEntityNameDatasetBaseNode
    {
        /// <summary>
        /// Gets Entity from AstAdfEntityNameDatasetBaseNode. That is the only member it adds beyond
        /// the common dataset members.
        /// </summary>
        public AstAdfCommonDataServiceForAppsDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfConcurDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfConcurDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfCouchbaseDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfCouchbaseDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfDatasetBaseNode : AstNamedNode
    {
        /// <summary>
        /// Root of every dataset node here. It derives from AstNamedNode, whose Name is read by the
        /// two template properties below.
        /// </summary>
        public AstAdfDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Both the annotation strings and the three child collections have a private setter, so
        /// other classes can add to or clear them but never swap in a new collection. The binding
        /// argument names a single item, "AdfAnnotation", while the property name is plural.
        /// </summary>
        [AstXNameBinding("AdfAnnotation")] public VulcanCollection<string> AdfAnnotations { get; private set; }
        [AstXNameBinding] public string AdfFolder { get; set; }
        /// <summary>
        /// DatasetSchema is bound to "Element" items and Structure to "Column" items. These are two
        /// separate collections of different node types, and filling one does not fill the other.
        /// </summary>
        [AstXNameBinding("Element")] public VulcanCollection<AstAdfDatasetSchemaElementNode> DatasetSchema { get; private set; }
        /// <summary>
        /// Typed as the abstract linked service base and bound under "LinkedServiceName". The
        /// property holds a node reference, not a name string, so any subtype of that base can be
        /// assigned.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDatasetParameterNode> Parameters { get; private set; }
        /// <summary>
        /// Both raw JSON properties are plain strings. Nothing in this class parses or validates
        /// them.
        /// </summary>
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        [AstXNameBinding] public string RawJsonTypeProperties { get; set; }
        [AstXNameBinding("Column")] public VulcanCollection<AstAdfDatasetStructureColumnNode> Structure { get; private set; }
        /// <summary>
        /// Builds a bracketed concat expression from the factoryName parameter and the node's name
        /// with its trailing whitespace removed. For Name "Sales  " it yields
        /// [concat(parameters('factoryName'), '/Sales')]. Leading whitespace is kept. Name must be
        /// non-null whenever this is read, because TrimEnd is called on it.
        /// </summary>
        public string ArmTemplateName => "[concat(parameters('factoryName'), '/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// Uses the same trimming as ArmTemplateName but takes the factoryId variable and inserts
        /// "/datasets/". For Name "Sales" it gives [concat(variables('factoryId'),
        /// '/datasets/Sales')]. The value is recomputed on every read, so it follows any later
        /// rename.
        /// </summary>
        public string ArmTemplateId => "[concat(variables('factoryId'), '/datasets/" + Name.TrimEnd() + "')]";
    }

    public partial class AstAdfDatasetParameterNode : AstNamedNode
    {
        public AstAdfDatasetParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DataType and Value are both kept as strings. The type is not checked against the value
        /// here.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfDatasetReferenceParameterNode : AstNamedNode
    {
        public AstAdfDatasetReferenceParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfDatasetSchemaElementNode : AstNamedNode
    {
        public AstAdfDatasetSchemaElementNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The three Raw size fields are strings, not numbers. For example, "10" and "ten" are held
        /// alike, with no range check in this class.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string RawDataType { get; set; }
        [AstXNameBinding] public string RawLength { get; set; }
        [AstXNameBinding] public string RawPrecision { get; set; }
        [AstXNameBinding] public string RawScale { get; set; }
    }

    public partial class AstAdfDatasetStructureColumnNode : AstNamedNode
    {
        public AstAdfDatasetStructureColumnNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Format is a plain string on a column. It is unrelated to the polymorphic Format property
        /// of AstAdfFormatDatasetBaseNode.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Format { get; set; }
    }

    public partial class AstAdfDb2DatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfDb2DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDelimitedTextFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfDelimitedTextFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Property initializers run before the constructor body. A new node therefore starts with
        /// "," as its delimiter, "UTF-8" as its encoding, a backslash as its escape character, a
        /// double quote as its quote character, "false" for the header flag and "true" for the
        /// empty-as-null flag.
        /// </summary>
        [AstXNameBinding] public string ColumnDelimiter { get; set; } = ColumnDelimiterDefaultValue;
        /// <summary>
        /// These five members have no initializer and start null. Each matches its null static
        /// default.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string Encoding { get; set; } = EncodingDefaultValue;
        [AstXNameBinding] public string EscapeChar { get; set; } = EscapeCharDefaultValue;
        [AstXNameBinding] public string FirstRowAsHeader { get; set; } = FirstRowAsHeaderDefaultValue;
        [AstXNameBinding] public string NullValue { get; set; }
        [AstXNameBinding] public string QuoteChar { get; set; } = QuoteCharDefaultValue;
        [AstXNameBinding] public string RowDelimiter { get; set; }
        [AstXNameBinding] public string SkipLineCount { get; set; }
        [AstXNameBinding] public string TreatEmptyAsNull { get; set; } = TreatEmptyAsNullDefaultValue;
        /// <summary>
        /// The defaults are expression-bodied statics that the initializers above read. Changing
        /// one changes both the starting value of new nodes and the value any caller compares
        /// against.
        /// </summary>
        public static string ColumnDelimiterDefaultValue => ",";
        public static string CompressionCodecDefaultValue => null;
        public static string CompressionLevelDefaultValue => null;
        public static string EncodingDefaultValue => "UTF-8";
        public static string EscapeCharDefaultValue => "\\";
        /// <summary>
        /// The two flags are strings, not booleans. "false" and "true" are kept as text, so
        /// comparisons must use the exact spelling.
        /// </summary>
        public static string FirstRowAsHeaderDefaultValue => "false";
        public static string NullValueDefaultValue => null;
        public static string QuoteCharDefaultValue => "\"";
        public static string RowDelimiterDefaultValue => null;
        public static string SkipLineCountDefaultValue => null;
        public static string TreatEmptyAsNullDefaultValue => "true";
    }

    public partial class AstAdfDrillDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfDrillDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDynamicsAxDatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Path is the only dataset-specific value. The node has no Table, File or Format.
        /// </summary>
        public AstAdfDynamicsAxDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfDynamicsCrmDatasetNode : AstAdfEntityNameDatasetBaseNode
    {
        public AstAdfDynamicsCrmDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDynamicsDatasetNode : AstAdfEntityNameDatasetBaseNode
    {
        public AstAdfDynamicsDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfEloquaDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfEloquaDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfEntityNameDatasetBaseNode : AstAdfDatasetBaseNode
    {
        public AstAdfEntityNameDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Entity is the single value shared by the three entity-name dataset nodes. It starts
        /// null.
        /// </summary>
        [AstXNameBinding] public string Entity { get; set; }
        public static string EntityDefaultValue => null;
    }

    public partial class AstAdfExcelFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfExcelFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FirstRowAsHeader starts as "false", the same text as the delimited text format.
        /// NullValue, Range and Sheet start null.
        /// </summary>
        [AstXNameBinding] public string FirstRowAsHeader { get; set; } = FirstRowAsHeaderDefaultValue;
        [AstXNameBinding] public string NullValue { get; set; }
        [AstXNameBinding] public string Range { get; set; }
        [AstXNameBinding] public string Sheet { get; set; }
        public static string FirstRowAsHeaderDefaultValue => "false";
        public static string NullValueDefaultValue => null;
        public static string RangeDefaultValue => null;
        public static string SheetDefaultValue => null;
    }

    public partial class AstAdfFileCompressionNode : AstNode
    {
        /// <summary>
        /// Derives from AstNode rather than AstAdfFormatBaseNode. It cannot be assigned to the
        /// Format property of a format dataset, and it uses CompressionType where the format nodes
        /// use CompressionCodec.
        /// </summary>
        public AstAdfFileCompressionNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompressionLevel { get; set; }
        [AstXNameBinding] public string CompressionType { get; set; }
        public static string CompressionLevelDefaultValue => null;
        public static string CompressionTypeDefaultValue => null;
    }

    public partial class AstAdfFileShareDatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfFileShareDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfFormatBaseNode : AstNode
    {
        /// <summary>
        /// Empty abstract base. It exists so that Format can be typed to accept any of the eight
        /// format node types bound below.
        /// </summary>
        public AstAdfFormatBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfFormatDatasetBaseNode : AstAdfDatasetBaseNode
    {
        public AstAdfFormatDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// File and FolderPath start null. Every format dataset, including the cloud storage ones,
        /// inherits them.
        /// </summary>
        [AstXNameBinding] public string File { get; set; }
        [AstXNameBinding] public string FolderPath { get; set; }
        /// <summary>
        /// Each attribute pairs one element name with the concrete format type that the name
        /// produces, for example "ParquetFormat" with AstAdfParquetFormatNode. The property holds
        /// at most one format at a time, and only these eight names are declared for it.
        /// </summary>
        [AstXNameBinding("AvroFormat", SubtypeOverride = typeof(AstAdfAvroFormatNode))]
        [AstXNameBinding("BinaryFormat", SubtypeOverride = typeof(AstAdfBinaryFormatNode))]
        [AstXNameBinding("DelimitedTextFormat", SubtypeOverride = typeof(AstAdfDelimitedTextFormatNode))]
        [AstXNameBinding("ExcelFormat", SubtypeOverride = typeof(AstAdfExcelFormatNode))]
        [AstXNameBinding("JsonFormat", SubtypeOverride = typeof(AstAdfJsonFormatNode))]
        [AstXNameBinding("OrcFormat", SubtypeOverride = typeof(AstAdfOrcFormatNode))]
        [AstXNameBinding("ParquetFormat", SubtypeOverride = typeof(AstAdfParquetFormatNode))]
        [AstXNameBinding("XmlFormat", SubtypeOverride = typeof(AstAdfXmlFormatNode))] public AstAdfFormatBaseNode Format { get; set; }
        public static string FileDefaultValue => null;
        public static string FolderPathDefaultValue => null;
    }

    public partial class AstAdfFtpDatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfFtpDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfGeneralCompressionBaseNode : AstAdfFormatBaseNode
    {
        /// <summary>
        /// Abstract base for the binary, JSON and XML formats. Avro, ORC, Parquet and delimited
        /// text do not use it, even though they have codec properties.
        /// </summary>
        public AstAdfGeneralCompressionBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The pair starts null. Derived formats inherit it, so they must not declare these names
        /// again.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; }
        [AstXNameBinding] public string CompressionLevel { get; set; }
        public static string CompressionCodecDefaultValue => null;
        public static string CompressionLevelDefaultValue => null;
    }

    public partial class AstAdfGoogleAdWordsDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfGoogleAdWordsDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfGoogleBigQueryDatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Has Dataset and Table but derives from AstAdfDatasetBaseNode. It is neither a relational
        /// nor a schema dataset node, so code handling those bases' Table does not reach this one.
        /// </summary>
        public AstAdfGoogleBigQueryDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Dataset { get; set; }
        [AstXNameBinding] public string Table { get; set; }
        public static string DatasetDefaultValue => null;
        public static string TableDefaultValue => null;
    }

    public partial class AstAdfGoogleCloudStorageDatasetNode : AstAdfCloudStorageDatasetBaseNode
    {
        public AstAdfGoogleCloudStorageDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfGreenplumDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfGreenplumDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHBaseDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfHBaseDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHdfsDatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfHdfsDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHiveDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfHiveDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfHttpDatasetNode : AstAdfFormatDatasetBaseNode
    {
        /// <summary>
        /// A format dataset that adds a RelativeUrl next to the inherited File and FolderPath.
        /// </summary>
        public AstAdfHttpDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts null, matching RelativeUrlDefaultValue.
        /// </summary>
        [AstXNameBinding] public string RelativeUrl { get; set; }
        public static string RelativeUrlDefaultValue => null;
    }

    public partial class AstAdfHubspotDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfHubspotDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfImpalaDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfImpalaDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfInformixDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfInformixDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfJiraDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfJiraDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfJsonFormatNode : AstAdfGeneralCompressionBaseNode
    {
        public AstAdfJsonFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts as "UTF-8" through the initializer. Codec and level come from the general
        /// compression base and start null.
        /// </summary>
        [AstXNameBinding] public string Encoding { get; set; } = EncodingDefaultValue;
        public static string EncodingDefaultValue => "UTF-8";
    }

    public partial class AstAdfMagentoDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfMagentoDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMariaDbDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfMariaDbDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMarketoDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfMarketoDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMicrosoftAccessDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfMicrosoftAccessDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMongoDbAtlasDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfMongoDbAtlasDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts null and matches CollectionDefaultValue.
        /// </summary>
        [AstXNameBinding] public string Collection { get; set; }
        public static string CollectionDefaultValue => null;
    }

    public partial class AstAdfMongoDbDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfMongoDbDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Collection { get; set; }
        public static string CollectionDefaultValue => null;
    }

    public partial class AstAdfMongoDbV2DatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Adds a Collection with no static default alongside it. The property starts null.
        /// </summary>
        public AstAdfMongoDbV2DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Collection { get; set; }
    }

    public partial class AstAdfMySqlDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfMySqlDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfNetezzaDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfNetezzaDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfODataDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfODataDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfOdbcDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfOdbcDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOffice365DatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfOffice365DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Predicate is a free string added next to the inherited Table. Nothing here checks its
        /// syntax.
        /// </summary>
        [AstXNameBinding] public string Predicate { get; set; }
        public static string PredicateDefaultValue => null;
    }

    public partial class AstAdfOracleCloudStorageDatasetNode : AstAdfCloudStorageDatasetBaseNode
    {
        public AstAdfOracleCloudStorageDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOracleDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfOracleDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOracleServiceCloudDatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Adds nothing to the common dataset members, so it has no Table or Path.
        /// </summary>
        public AstAdfOracleServiceCloudDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOrcFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfOrcFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The only format-specific value. Unlike the general compression formats, ORC has no
        /// CompressionLevel.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; }
        public static string CompressionCodecDefaultValue => null;
    }

    public partial class AstAdfParquetFormatNode : AstAdfFormatBaseNode
    {
        public AstAdfParquetFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// As with ORC, there is a codec but no level. The value starts null.
        /// </summary>
        [AstXNameBinding] public string CompressionCodec { get; set; }
        public static string CompressionCodecDefaultValue => null;
    }

    public partial class AstAdfPaypalDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfPaypalDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfPhoenixDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfPhoenixDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfPostgreSqlDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfPostgreSqlDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfPrestoDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfPrestoDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfQuickBooksDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfQuickBooksDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfRelationalDatasetBaseNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Abstract base for the many dataset nodes that are addressed by a table name alone.
        /// </summary>
        public AstAdfRelationalDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The single member shared by all relational dataset nodes. It starts null, matching
        /// TableDefaultValue.
        /// </summary>
        [AstXNameBinding] public string Table { get; set; }
        public static string TableDefaultValue => null;
    }

    public partial class AstAdfResponsysDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfResponsysDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfRestResourceDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfRestResourceDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Both collections hold AstAdfNameValueNode items. They are told apart only by the element
        /// names "Header" and "Rule", so an item bound as a header never lands among the pagination
        /// rules.
        /// </summary>
        [AstXNameBinding("Header")] public VulcanCollection<AstAdfNameValueNode> AdditionalHeaders { get; private set; }
        [AstXNameBinding("Rule")] public VulcanCollection<AstAdfNameValueNode> PaginationRules { get; private set; }
        [AstXNameBinding] public string RelativeUrl { get; set; }
        /// <summary>
        /// RequestBody and RequestMethod are plain strings with null defaults. Nothing here ties
        /// the method to whether a body is present.
        /// </summary>
        [AstXNameBinding] public string RequestBody { get; set; }
        [AstXNameBinding] public string RequestMethod { get; set; }
        public static string RelativeUrlDefaultValue => null;
        public static string RequestBodyDefaultValue => null;
        public static string RequestMethodDefaultValue => null;
    }

    public abstract partial class AstAdfSalesforceDatasetBaseNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Abstract base for two dataset nodes. It adds ObjectApi and nothing else.
        /// </summary>
        public AstAdfSalesforceDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ObjectApi { get; set; }
        public static string ObjectApiDefaultValue => null;
    }

    public partial class AstAdfSalesforceDatasetNode : AstAdfSalesforceDatasetBaseNode
    {
        public AstAdfSalesforceDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSalesforceMarketingCloudDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfSalesforceMarketingCloudDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSalesforceServiceCloudDatasetNode : AstAdfSalesforceDatasetBaseNode
    {
        public AstAdfSalesforceServiceCloudDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSapBusinessWarehouseDatasetNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Declares no members. Only the common dataset members apply.
        /// </summary>
        public AstAdfSapBusinessWarehouseDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSapCloudForCustomerDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfSapCloudForCustomerDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfSapEccDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfSapEccDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfSapHanaDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfSapHanaDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSapOpenHubDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfSapOpenHubDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Destination starts null and is the node's only specific value.
        /// </summary>
        [AstXNameBinding] public string Destination { get; set; }
        public static string DestinationDefaultValue => null;
    }

    public partial class AstAdfSapTableDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfSapTableDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfSchemaDatasetBaseNode : AstAdfDatasetBaseNode
    {
        /// <summary>
        /// Abstract base that declares its own Table. That Table is a separate member from the one
        /// in AstAdfRelationalDatasetBaseNode, even though the name, type and null default match.
        /// </summary>
        public AstAdfSchemaDatasetBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Schema and Table both start null. A node can hold one without the other, since nothing
        /// here requires both.
        /// </summary>
        [AstXNameBinding] public string Schema { get; set; }
        [AstXNameBinding] public string Table { get; set; }
        public static string SchemaDefaultValue => null;
        public static string TableDefaultValue => null;
    }

    public partial class AstAdfServiceNowDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfServiceNowDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSftpDatasetNode : AstAdfFormatDatasetBaseNode
    {
        public AstAdfSftpDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSharePointOnlineListDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfSharePointOnlineListDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// List starts null and matches ListDefaultValue.
        /// </summary>
        [AstXNameBinding] public string List { get; set; }
        public static string ListDefaultValue => null;
    }

    public partial class AstAdfShopifyDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfShopifyDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSnowflakeDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfSnowflakeDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSnowflakeV2DatasetNode : AstAdfSchemaDatasetBaseNode
    {
        /// <summary>
        /// Has the same members as the node above it. Only the type name separates the two.
        /// </summary>
        public AstAdfSnowflakeV2DatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSparkDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfSparkDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSqlServerDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfSqlServerDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSquareDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfSquareDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSybaseDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfSybaseDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfTeradataDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfTeradataDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Adds Database to the inherited Table. Both start null.
        /// </summary>
        [AstXNameBinding] public string Database { get; set; }
        public static string DatabaseDefaultValue => null;
    }

    public partial class AstAdfVerticaDatasetNode : AstAdfSchemaDatasetBaseNode
    {
        public AstAdfVerticaDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfWebTableDatasetNode : AstAdfDatasetBaseNode
    {
        public AstAdfWebTableDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Index and Path are both strings that start null. Index is not parsed as a number here.
        /// </summary>
        [AstXNameBinding] public string Index { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string IndexDefaultValue => null;
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfXeroDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        public AstAdfXeroDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfXmlFormatNode : AstAdfGeneralCompressionBaseNode
    {
        public AstAdfXmlFormatNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Encoding starts as "UTF-8", while NullValue starts null. The codec and level pair is
        /// inherited from AstAdfGeneralCompressionBaseNode.
        /// </summary>
        [AstXNameBinding] public string Encoding { get; set; } = EncodingDefaultValue;
        [AstXNameBinding] public string NullValue { get; set; }
        public static string EncodingDefaultValue => "UTF-8";
        public static string NullValueDefaultValue => null;
    }

    public partial class AstAdfZohoDatasetNode : AstAdfRelationalDatasetBaseNode
    {
        /// <summary>
        /// A relational dataset node with no members of its own. Like the others, it holds only
        /// Table and the common members.
        /// </summary>
        public AstAdfZohoDatasetNode(IFrameworkItem parentItem) : base(parentItem) { }
    }
}
