/*
 * Node types for the dataflow destinations of the Biml model, each one the target of a single
 * input. An abstract base holds the column mappings. A table branch adds an error output, a
 * destination resource and batch settings, and a cloud branch adds a file path and format. Each
 * concrete class adds its connection and its own options. Each option's markup name comes from an
 * AstXNameBinding attribute. Most options pair a public DefaultValue constant with a property
 * initializer that reads it, so the constant and the starting value stay equal.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Transformation
{
    /// <summary>
    /// Choices for how a raw file destination opens its file. Create is the property default in
    /// AstRawFileDestinationNode.
    /// </summary>
    public enum RawFileDestinationWriteOption
    {
        /// <summary>
        /// Explicit values run from 0 to 3, so a stored or cast integer keeps naming the same
        /// member if the members are reordered.
        /// </summary>
        Create = 0,
        CreateOnce = 1,
        Append = 2,
        TruncateAndAppend = 3,
    }

    /// <summary>A destination: its input, what it writes to and the columns it writes under other names (Columns).</summary>
    public abstract partial class AstDestinationNode : AstSingleInTransformationNode
    {
        /// <summary>
        /// The constructor only forwards the parent, so Columns is set up nowhere in this
        /// constructor.
        /// </summary>
        protected AstDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Each "Column" element binds into this collection. The private setter means only this
        /// class can swap the collection, while mappings are still added through the collection
        /// itself.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Columns { get; private set; }
    }

    /// <summary>A destination writing to a table (or a query's target) with an error output.</summary>
    public abstract partial class AstTableDestinationNode : AstDestinationNode
    {
        /// <summary>
        /// The base constructor finishes before the error output is created, so CreateOutputPath
        /// runs on a node whose parent is already set.
        /// </summary>
        protected AstTableDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Every table-based destination gets its error output here, named "Error" and bound as
            // "ErrorOutput". The private setter keeps that path fixed for the node's life.
            ErrorOutput = CreateOutputPath("Error", "ErrorOutput", true);
        }

        [AstXNameBinding("ErrorOutput")]
        public AstDataflowOutputPathNode ErrorOutput { get; private set; }

        /// <summary>
        /// Four markup element names share this one property, and each picks a different resource
        /// subtype. The element actually present decides the runtime type of Destination, for
        /// example a "Table" element yields an AstUnmanagedTableResourceNode.
        /// </summary>
        [AstXNameBinding("Table", SubtypeOverride = typeof(AstUnmanagedTableResourceNode)), AstXNameBinding("TableFromVariable", SubtypeOverride = typeof(AstTableFromVariableResourceNode)), AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode)), AstXNameBinding("VariableInput", SubtypeOverride = typeof(AstVariableResourceNode))]
        public AstTaskResourceNode Destination { get; set; }

        /// <summary>
        /// Nullable, so null marks a code page that was never given, apart from any real page
        /// number.
        /// </summary>
        [AstXNameBinding("DefaultCodePage")]
        public int? DefaultCodePage { get; set; }

        /// <summary>
        /// No initializer, so this is 0 unless a subclass constructor assigns it. The ODBC and
        /// Oracle constructors set 1000 and 100, while OLE DB and PDW destinations start at 0.
        /// </summary>
        [AstXNameBinding("BatchSize")]
        public int BatchSize { get; set; }
    }

    public partial class AstOleDbDestinationNode : AstTableDestinationNode
    {
        public AstOleDbDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        /// <summary>
        /// The defaults of this block (fast load on, identity and nulls not kept, timeout 0, no
        /// options string) apply only to OLE DB and, through inheritance, Excel destinations.
        /// </summary>
        public const bool UseFastLoadIfAvailableDefaultValue = true;
        [AstXNameBinding("UseFastLoadIfAvailable")]
        public bool UseFastLoadIfAvailable { get; set; } = UseFastLoadIfAvailableDefaultValue;

        public const bool KeepIdentityDefaultValue = false;
        [AstXNameBinding("KeepIdentity")]
        public bool KeepIdentity { get; set; } = KeepIdentityDefaultValue;

        public const bool KeepNullsDefaultValue = false;
        [AstXNameBinding("KeepNulls")]
        public bool KeepNulls { get; set; } = KeepNullsDefaultValue;

        public const int TimeoutDefaultValue = 0;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const bool AlwaysUseDefaultCodePageDefaultValue = false;
        [AstXNameBinding("AlwaysUseDefaultCodePage")]
        public bool AlwaysUseDefaultCodePage { get; set; } = AlwaysUseDefaultCodePageDefaultValue;

        /// <summary>
        /// Null is the starting value, so readers must handle an absent options string.
        /// </summary>
        public const string FastLoadOptionsDefaultValue = null;
        [AstXNameBinding("FastLoadOptions")]
        public string FastLoadOptions { get; set; } = FastLoadOptionsDefaultValue;

        /// <summary>
        /// This and the next two options have no default constant, so they start at 0 and false.
        /// </summary>
        [AstXNameBinding("MaximumInsertCommitSize")]
        public int MaximumInsertCommitSize { get; set; }

        [AstXNameBinding("TableLock")]
        public bool TableLock { get; set; }

        [AstXNameBinding("CheckConstraints")]
        public bool CheckConstraints { get; set; }
    }

    public partial class AstExcelDestinationNode : AstOleDbDestinationNode
    {
        /// <summary>
        /// Adds nothing, so Excel destinations carry every OLE DB option and connect through an
        /// AstOleDbConnectionNode.
        /// </summary>
        public AstExcelDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstOdbcDestinationNode : AstTableDestinationNode
    {
        public AstOdbcDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // BatchSize is declared on the base class, so a property initializer can't set its
            // default here. Assigning it in the constructor gives ODBC destinations 1000 instead
            // of the base's 0.
            BatchSize = BatchSizeDefaultValue;
        }

        [AstXNameBinding("ConnectionName")]
        public AstOdbcConnectionNode Connection { get; set; }

        /// <summary>
        /// Declared after the constructor that reads it, which is allowed because it is a
        /// compile-time constant.
        /// </summary>
        public const int BatchSizeDefaultValue = 1000;

        public const int TransactionSizeDefaultValue = 0;
        [AstXNameBinding("TransactionSize")]
        public int TransactionSize { get; set; } = TransactionSizeDefaultValue;

        public const int LobChunkSizeDefaultValue = 32768;
        [AstXNameBinding("LobChunkSize")]
        public int LobChunkSize { get; set; } = LobChunkSizeDefaultValue;

        /// <summary>
        /// This is separate from the OLE DB constant of the same name, since the classes are
        /// siblings. ODBC starts at 120, OLE DB at 0.
        /// </summary>
        public const int TimeoutDefaultValue = 120;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        [AstXNameBinding("UseBatch")]
        public bool UseBatch { get; set; }

        /// <summary>
        /// No initializer, so this starts at the enum's zero value. The same holds for
        /// BindCharColumnAs below.
        /// </summary>
        [AstXNameBinding("BindNumericAs")]
        public OdbcNumericMapping BindNumericAs { get; set; }

        [AstXNameBinding("BindCharColumnAs")]
        public OdbcCharColumnMapping BindCharColumnAs { get; set; }
    }

    public partial class AstOracleDestinationNode : AstTableDestinationNode
    {
        public AstOracleDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Same pattern as the ODBC constructor: it overrides the base BatchSize default of 0,
            // with 100 for Oracle.
            BatchSize = BatchSizeDefaultValue;
        }

        [AstXNameBinding("ConnectionName")]
        public AstOracleConnectionNode Connection { get; set; }

        public const int BatchSizeDefaultValue = 100;

        /// <summary>
        /// Oracle declares its own fast-load flag rather than inheriting one. Table destinations
        /// share no such property, so each sibling defines its own.
        /// </summary>
        public const bool UseFastLoadIfAvailableDefaultValue = true;
        [AstXNameBinding("UseFastLoadIfAvailable")]
        public bool UseFastLoadIfAvailable { get; set; } = UseFastLoadIfAvailableDefaultValue;

        public const int MaximumErrorCountDefaultValue = 0;
        [AstXNameBinding("MaximumErrorCount")]
        public int MaximumErrorCount { get; set; } = MaximumErrorCountDefaultValue;

        public const bool UseParallelLoadDefaultValue = false;
        [AstXNameBinding("UseParallelLoad")]
        public bool UseParallelLoad { get; set; } = UseParallelLoadDefaultValue;

        public const bool UseNoLoggingDefaultValue = false;
        [AstXNameBinding("UseNoLogging")]
        public bool UseNoLogging { get; set; } = UseNoLoggingDefaultValue;

        public const int TransferBufferSizeDefaultValue = 64;
        [AstXNameBinding("TransferBufferSize")]
        public int TransferBufferSize { get; set; } = TransferBufferSizeDefaultValue;

        public const int TransactionSizeDefaultValue = 0;
        [AstXNameBinding("TransactionSize")]
        public int TransactionSize { get; set; } = TransactionSizeDefaultValue;

        public const int LobChunkSizeDefaultValue = 32768;
        [AstXNameBinding("LobChunkSize")]
        public int LobChunkSize { get; set; } = LobChunkSizeDefaultValue;
    }

    public partial class AstSqlServerPdwDestinationNode : AstTableDestinationNode
    {
        /// <summary>
        /// Has no constructor body, so BatchSize keeps the base default of 0.
        /// </summary>
        public AstSqlServerPdwDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstSqlServerPdwConnectionNode Connection { get; set; }

        /// <summary>
        /// Both string options start as null, so an unset loading mode or key list reads as null,
        /// not as empty text.
        /// </summary>
        public const string LoadingModeDefaultValue = null;
        [AstXNameBinding("LoadingMode")]
        public string LoadingMode { get; set; } = LoadingModeDefaultValue;

        public const string KeyColumnNamesDefaultValue = null;
        [AstXNameBinding("KeyColumnNames")]
        public string KeyColumnNames { get; set; } = KeyColumnNamesDefaultValue;

        public const bool RollbackOnFailureDefaultValue = false;
        [AstXNameBinding("RollbackOnFailure")]
        public bool RollbackOnFailure { get; set; } = RollbackOnFailureDefaultValue;
    }

    public partial class AstAdoNetDestinationNode : AstDestinationNode
    {
        /// <summary>
        /// Derives straight from AstDestinationNode, so it lacks the table branch's ErrorOutput,
        /// DefaultCodePage and shared BatchSize. Its own error path is created here the same way,
        /// with the binding name "ErrorPath".
        /// </summary>
        public AstAdoNetDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            ErrorPath = CreateOutputPath("Error", "ErrorPath", true);
        }

        [AstXNameBinding("ErrorPath")]
        public AstDataflowOutputPathNode ErrorPath { get; private set; }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        /// <summary>
        /// Accepts three of the table branch's four resource elements. No "VariableInput" binding
        /// exists here.
        /// </summary>
        [AstXNameBinding("Table", SubtypeOverride = typeof(AstUnmanagedTableResourceNode)), AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode)), AstXNameBinding("TableFromVariable", SubtypeOverride = typeof(AstTableFromVariableResourceNode))]
        public AstTaskResourceNode Destination { get; set; }

        public const int TimeoutDefaultValue = 30;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        /// <summary>
        /// An ADO.NET destination's own batch size, separate from the table branch's property,
        /// which starts at 0.
        /// </summary>
        public const int BatchSizeDefaultValue = 0;
        [AstXNameBinding("BatchSize")]
        public int BatchSize { get; set; } = BatchSizeDefaultValue;

        public const bool UseFastLoadIfAvailableDefaultValue = true;
        [AstXNameBinding("UseFastLoadIfAvailable")]
        public bool UseFastLoadIfAvailable { get; set; } = UseFastLoadIfAvailableDefaultValue;
    }

    public partial class AstFlatFileDestinationNode : AstDestinationNode
    {
        public AstFlatFileDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstFlatFileConnectionNode Connection { get; set; }

        /// <summary>
        /// Overwrite starts true, so existing output is replaced unless the markup sets it false.
        /// </summary>
        public const bool OverwriteDefaultValue = true;
        [AstXNameBinding("Overwrite")]
        public bool Overwrite { get; set; } = OverwriteDefaultValue;

        public const string HeaderDefaultValue = null;
        [AstXNameBinding("Header")]
        public string Header { get; set; } = HeaderDefaultValue;
    }

    public partial class AstRawFileDestinationNode : AstDestinationNode
    {
        public AstRawFileDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The element name chooses the file resource subtype, in the same way as the table
        /// Destination property above.
        /// </summary>
        [AstXNameBinding("ExternalFile", SubtypeOverride = typeof(AstExternalFileResourceNode)), AstXNameBinding("File", SubtypeOverride = typeof(AstFileResourceNode)), AstXNameBinding("VariableInput", SubtypeOverride = typeof(AstVariableResourceNode))]
        public AstTaskResourceNode Destination { get; set; }

        [AstXNameBinding("RawFileFormatName")]
        public AstRawFileFormatNode RawFileFormat { get; set; }

        /// <summary>
        /// Create, the enum's zero member, is both this constant and the property's starting value.
        /// </summary>
        public const RawFileDestinationWriteOption WriteOptionDefaultValue = RawFileDestinationWriteOption.Create;
        [AstXNameBinding("WriteOption")]
        public RawFileDestinationWriteOption WriteOption { get; set; } = WriteOptionDefaultValue;
    }

    public partial class AstRecordSetDestinationNode : AstDestinationNode
    {
        public AstRecordSetDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The markup key is "VariableName", while the property holds a variable node typed as the
        /// base AstVariableBaseNode.
        /// </summary>
        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    public partial class AstDataReaderDestinationNode : AstDestinationNode
    {
        public AstDataReaderDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const bool FailOnTimeoutDefaultValue = false;
        [AstXNameBinding("FailOnTimeout")]
        public bool FailOnTimeout { get; set; } = FailOnTimeoutDefaultValue;

        /// <summary>
        /// Starts at 30000. That is a different scale from the ADO.NET timeout of 30, and
        /// FailOnTimeout starts false.
        /// </summary>
        public const int TimeoutDefaultValue = 30000;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;
    }

    public partial class AstDataStreamingDestinationNode : AstSingleInTransformationNode
    {
        /// <summary>
        /// Derives from AstSingleInTransformationNode, not AstDestinationNode, so this node has no
        /// Columns mapping collection.
        /// </summary>
        public AstDataStreamingDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string IdColumnDefaultValue = null;
        [AstXNameBinding("IdColumn")]
        public string IdColumn { get; set; } = IdColumnDefaultValue;
    }

    /// <summary>A destination writing a file to cloud storage.</summary>
    public abstract partial class AstCloudDestinationBaseNode : AstDestinationNode
    {
        protected AstCloudDestinationBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Shared by every cloud destination below. Null is the starting value, so each subclass
        /// inherits an unset path.
        /// </summary>
        public const string FilePathDefaultValue = null;
        [AstXNameBinding("FilePath")]
        public string FilePath { get; set; } = FilePathDefaultValue;

        /// <summary>
        /// Three format elements map to three format subtypes, and the one present decides the
        /// runtime type of Format.
        /// </summary>
        [AstXNameBinding("AdfAvroFormat", SubtypeOverride = typeof(AstAdfAvroFormatNode)), AstXNameBinding("AdfDelimitedTextFormat", SubtypeOverride = typeof(AstAdfDelimitedTextFormatNode)), AstXNameBinding("AdfOrcFormat", SubtypeOverride = typeof(AstAdfOrcFormatNode))]
        public AstAdfFormatBaseNode Format { get; set; }
    }

    public partial class AstAzureDataLakeStoreDestinationNode : AstCloudDestinationBaseNode
    {
        public AstAzureDataLakeStoreDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureDataLakeStoreConnectionNode Connection { get; set; }
    }

    public partial class AstHdfsFileDestinationNode : AstCloudDestinationBaseNode
    {
        public AstHdfsFileDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstHadoopConnectionNode Connection { get; set; }
    }

    public partial class AstAzureBlobDestinationNode : AstCloudDestinationBaseNode
    {
        public AstAzureBlobDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureStorageConnectionNode Connection { get; set; }

        public const string BlobContainerDefaultValue = null;
        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; } = BlobContainerDefaultValue;

        public const string BlobDefaultValue = null;
        [AstXNameBinding("Blob")]
        public string Blob { get; set; } = BlobDefaultValue;

        /// <summary>
        /// Compression is given two ways, a CompressFile flag starting false and a separate
        /// Compression node with no starting value.
        /// </summary>
        public const bool CompressFileDefaultValue = false;
        [AstXNameBinding("CompressFile")]
        public bool CompressFile { get; set; } = CompressFileDefaultValue;

        [AstXNameBinding("Compression")]
        public AstAdfFileCompressionNode Compression { get; set; }
    }

    public partial class AstFlexibleFileDestinationNode : AstDestinationNode
    {
        public AstFlexibleFileDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Typed as the base AstConnectionBaseNode, so by type any connection kind can be assigned,
        /// unlike the other destinations' specific connection types.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstConnectionBaseNode Connection { get; set; }

        public const string FileDefaultValue = null;
        [AstXNameBinding("File")]
        public string File { get; set; } = FileDefaultValue;

        public const string FolderPathDefaultValue = null;
        [AstXNameBinding("FolderPath")]
        public string FolderPath { get; set; } = FolderPathDefaultValue;

        /// <summary>
        /// No initializer, so FileFormat stays null until the markup supplies it.
        /// </summary>
        [AstXNameBinding("FileFormat")]
        public AstDataflowCloudComponentFileFormatNode FileFormat { get; set; }
    }
}
