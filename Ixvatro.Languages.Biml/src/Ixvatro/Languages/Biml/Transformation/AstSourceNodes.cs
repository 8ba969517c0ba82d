/*
 * Defines the model nodes for a data flow task and its source components, with the enums their
 * settings use. Each node is built with its parent item; the source base creates the fixed Output
 * and Error paths in its constructor, and subclasses add only settings. Most settings pair a
 * public DefaultValue constant with the property initializer, so a new node starts at the value
 * that constant names, and an enum property with no initializer starts at its 0 member.
 * Resource-typed properties accept several binding names, each tied to one AstTaskResourceNode
 * subtype. The XML source alone reads a file: on request it derives its outputs from an XML Schema
 * document.
 */
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Task
{
    /// <summary>A data flow task: its transformations, in the order they run along their paths.</summary>
    [AstXNameBinding("Dataflow")]
    public partial class AstDataflowTaskNode : AstTaskNode
    {
        public AstDataflowTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Transformation")]
        public VulcanCollection<Transformation.AstTransformationNode> Transformations { get; private set; }

        /// <summary>
        /// The buffer settings start at 10000 rows and 10485760 (10 × 1024 × 1024).
        /// AutoAdjustBufferSize has no initializer, so it starts false.
        /// </summary>
        public const int DefaultBufferMaxRowsDefaultValue = 10000;
        [AstXNameBinding("DefaultBufferMaxRows")]
        public int DefaultBufferMaxRows { get; set; } = DefaultBufferMaxRowsDefaultValue;

        public const int DefaultBufferSizeDefaultValue = 10485760;
        [AstXNameBinding("DefaultBufferSize")]
        public int DefaultBufferSize { get; set; } = DefaultBufferSizeDefaultValue;

        /// <summary>
        /// EngineThreads starts at 10 and RunInOptimizedMode at true. The two temp storage paths
        /// have no default and stay null until they are set.
        /// </summary>
        public const int EngineThreadsDefaultValue = 10;
        [AstXNameBinding("EngineThreads")]
        public int EngineThreads { get; set; } = EngineThreadsDefaultValue;

        [AstXNameBinding("BlobTempStoragePath")]
        public string BlobTempStoragePath { get; set; }

        [AstXNameBinding("BufferTempStoragePath")]
        public string BufferTempStoragePath { get; set; }

        public const bool RunInOptimizedModeDefaultValue = true;
        [AstXNameBinding("RunInOptimizedMode")]
        public bool RunInOptimizedMode { get; set; } = RunInOptimizedModeDefaultValue;

        [AstXNameBinding("AutoAdjustBufferSize")]
        public bool AutoAdjustBufferSize { get; set; }
    }
}

namespace Ixvatro.Languages.Biml.Task
{
    [AstXNameBinding("FileNameFromVariable")]
    public partial class AstFileNameFromVariableResourceNode : AstTaskResourceNode
    {
        public AstFileNameFromVariableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// This resource names a variable rather than a file. It is the fourth form that the XML
        /// source's XmlDataSource accepts.
        /// </summary>
        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }
}

namespace Ixvatro.Languages.Biml.Transformation
{
    /// <summary>
    /// With no explicit values the members number 0, 1 and 2 in order, so a parameter whose
    /// Direction is never set reads as Input.
    /// </summary>
    public enum OleDbSourceParameterDirection
    {
        Input,
        Output,
        InputOutput,
    }

    /// <summary>How ODBC binds numeric columns: as decimal strings (Accurate) or as doubles (Faster).</summary>
    public enum OdbcNumericMapping
    {
        DecimalString = 0,
        /// <summary>
        /// Accurate is a second name for 0 and Faster for 1. Because both names of a pair share one
        /// value, a stored value can't tell which name was written, and Enum.ToString may return
        /// either. An unset BindNumericAs reads as DecimalString.
        /// </summary>
        Accurate = DecimalString,
        DoubleFloat = 1,
        Faster = DoubleFloat,
    }

    /// <summary>How ODBC binds character columns: as wide (Unicode) or as narrow (Ansi) characters.</summary>
    public enum OdbcCharColumnMapping
    {
        WChar = 0,
        /// <summary>
        /// Uses the same aliasing as the numeric mapping: Unicode equals WChar (0) and Ansi equals
        /// Char (1). An unset BindCharColumnAs therefore reads as WChar.
        /// </summary>
        Unicode = WChar,
        Char = 1,
        Ansi = Char,
    }

    /// <summary>
    /// V1 is 0, so an OData source that never sets ProtocolVersion uses V1.
    /// </summary>
    public enum ODataProtocolVersion
    {
        V1,
        V2,
    }

    /// <summary>A source: what it reads, the columns it renames (Columns) and its Output and Error paths.</summary>
    public abstract partial class AstSourceNode : AstTransformationNode
    {
        protected AstSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Every source gets both paths here, before any subclass constructor body runs, so
            // Output and Error exist even when the markup names neither. Of the two calls, only
            // the error path's passes the extra true.
            OutputPath = CreateOutputPath("Output", "OutputPath");
            ErrorPath = CreateOutputPath("Error", "ErrorPath", true);
        }

        [AstXNameBinding("OutputPath")]
        public AstDataflowOutputPathNode OutputPath { get; private set; }

        [AstXNameBinding("ErrorPath")]
        public AstDataflowOutputPathNode ErrorPath { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Columns { get; private set; }
    }

    public abstract partial class AstQuerySourceNode : AstSourceNode
    {
        protected AstQuerySourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Query takes one of four forms, each binding name tied to its subtype: DirectInput to
        /// AstDirectResourceNode, VariableInput to AstVariableResourceNode, Table to
        /// AstUnmanagedTableResourceNode and TableFromVariable to AstTableFromVariableResourceNode.
        /// A value of another subtype has no name listed for it here.
        /// </summary>
        [AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode)), AstXNameBinding("VariableInput", SubtypeOverride = typeof(AstVariableResourceNode)), AstXNameBinding("Table", SubtypeOverride = typeof(AstUnmanagedTableResourceNode)), AstXNameBinding("TableFromVariable", SubtypeOverride = typeof(AstTableFromVariableResourceNode))]
        public AstTaskResourceNode Query { get; set; }

        /// <summary>
        /// The code page is nullable, so it stays null until set, which keeps "not given" apart
        /// from every numeric value, 0 included.
        /// </summary>
        [AstXNameBinding("DefaultCodePage")]
        public int? DefaultCodePage { get; set; }
    }

    public partial class AstOleDbSourceNode : AstQuerySourceNode
    {
        public AstOleDbSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        /// <summary>
        /// CommandTimeout starts at 0. AlwaysUseDefaultCodePage has no initializer and starts
        /// false, whatever DefaultCodePage holds.
        /// </summary>
        public const int CommandTimeoutDefaultValue = 0;
        [AstXNameBinding("CommandTimeout")]
        public int CommandTimeout { get; set; } = CommandTimeoutDefaultValue;

        [AstXNameBinding("AlwaysUseDefaultCodePage")]
        public bool AlwaysUseDefaultCodePage { get; set; }

        /// <summary>
        /// Each entry ties a parameter Name to a variable and a Direction, and that Direction reads
        /// as Input until set.
        /// </summary>
        [AstXNameBinding("Parameter")]
        public VulcanCollection<AstOleDbSourceParameterMappingTypeNode> Parameters { get; private set; }
    }

    [AstXNameBinding("Parameter")]
    public partial class AstOleDbSourceParameterMappingTypeNode : AstNode
    {
        public AstOleDbSourceParameterMappingTypeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }

        [AstXNameBinding("Direction")]
        public OleDbSourceParameterDirection Direction { get; set; }
    }

    public partial class AstExcelSourceNode : AstOleDbSourceNode
    {
        /// <summary>
        /// Declares no members of its own: it keeps every OLE DB source setting, including a
        /// Connection typed AstOleDbConnectionNode.
        /// </summary>
        public AstExcelSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstAdoNetSourceNode : AstQuerySourceNode
    {
        public AstAdoNetSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The connection is typed AstAdoNetConnectionNode rather than the OLE DB kind. Timeout
        /// starts at 30 and AllowImplicitStringConversion at true.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const int TimeoutDefaultValue = 30;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const bool AllowImplicitStringConversionDefaultValue = true;
        [AstXNameBinding("AllowImplicitStringConversion")]
        public bool AllowImplicitStringConversion { get; set; } = AllowImplicitStringConversionDefaultValue;
    }

    public partial class AstCdcSourceNode : AstSourceNode
    {
        /// <summary>
        /// Derives from AstSourceNode, not AstQuerySourceNode, so it has no Query or
        /// DefaultCodePage. It still gets the Output and Error paths from the base constructor.
        /// </summary>
        public AstCdcSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        [AstXNameBinding("StateVariableName")]
        public AstVariableNode StateVariable { get; set; }

        /// <summary>
        /// ProcessingMode is a plain int that starts at 0 rather than an enum, so any number is
        /// accepted. CaptureInstance starts null, Timeout at 30 and
        /// IncludeReprocessingIndicatorColumn at false.
        /// </summary>
        public const int ProcessingModeDefaultValue = 0;
        [AstXNameBinding("ProcessingMode")]
        public int ProcessingMode { get; set; } = ProcessingModeDefaultValue;

        public const string CaptureInstanceDefaultValue = null;
        [AstXNameBinding("CaptureInstance")]
        public string CaptureInstance { get; set; } = CaptureInstanceDefaultValue;

        public const int TimeoutDefaultValue = 30;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const bool IncludeReprocessingIndicatorColumnDefaultValue = false;
        [AstXNameBinding("IncludeReprocessingIndicatorColumn")]
        public bool IncludeReprocessingIndicatorColumn { get; set; } = IncludeReprocessingIndicatorColumnDefaultValue;
    }

    public partial class AstFlatFileSourceNode : AstSourceNode
    {
        /// <summary>
        /// Reads through a flat file connection. RetainNulls starts false and FileNameColumnName
        /// null.
        /// </summary>
        public AstFlatFileSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstFlatFileConnectionNode Connection { get; set; }

        public const bool RetainNullsDefaultValue = false;
        [AstXNameBinding("RetainNulls")]
        public bool RetainNulls { get; set; } = RetainNullsDefaultValue;

        public const string FileNameColumnNameDefaultValue = null;
        [AstXNameBinding("FileNameColumnName")]
        public string FileNameColumnName { get; set; } = FileNameColumnNameDefaultValue;
    }

    public partial class AstRawFileSourceNode : AstSourceNode
    {
        public AstRawFileSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Source takes one of three forms, ExternalFile, File or VariableInput, each tied to its
        /// subtype. The raw file format is a separate reference, null until set.
        /// </summary>
        [AstXNameBinding("ExternalFile", SubtypeOverride = typeof(AstExternalFileResourceNode)), AstXNameBinding("File", SubtypeOverride = typeof(AstFileResourceNode)), AstXNameBinding("VariableInput", SubtypeOverride = typeof(AstVariableResourceNode))]
        public AstTaskResourceNode Source { get; set; }

        [AstXNameBinding("RawFileFormatName")]
        public AstRawFileFormatNode RawFileFormat { get; set; }
    }

    /// <summary>An XML source: one output per element of its schema that holds columns.</summary>
    public partial class AstXmlSourceNode : AstTransformationNode
    {
        /// <summary>
        /// Derives straight from AstTransformationNode, so unlike the sources above it gets no
        /// fixed Output or Error path from a constructor. Its outputs are whatever OutputPaths
        /// holds, from markup or from LoadXmlSchemaDefinitions.
        /// </summary>
        public AstXmlSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// XmlDataSource takes four forms, one more than the raw file source: FileNameFromVariable,
        /// tied to AstFileNameFromVariableResourceNode.
        /// </summary>
        [AstXNameBinding("ExternalFile", SubtypeOverride = typeof(AstExternalFileResourceNode)), AstXNameBinding("File", SubtypeOverride = typeof(AstFileResourceNode)), AstXNameBinding("VariableInput", SubtypeOverride = typeof(AstVariableResourceNode)), AstXNameBinding("FileNameFromVariable", SubtypeOverride = typeof(AstFileNameFromVariableResourceNode))]
        public AstTaskResourceNode XmlDataSource { get; set; }

        /// <summary>
        /// Backing field for XmlSchemaDefinition. The setter writes it after passing the value
        /// through Element.
        /// </summary>
        private AstTaskResourceNode _xmlSchemaDefinition;

        /// <summary>The schema file: an XmlSchemaFile (by connection) or XmlSchemaExternalFile element.</summary>
        [AstXNameBinding("XmlSchemaFile", SubtypeOverride = typeof(AstFileResourceNode)), AstXNameBinding("XmlSchemaExternalFile", SubtypeOverride = typeof(AstExternalFileResourceNode))]
        public AstTaskResourceNode XmlSchemaDefinition
        {
            get { return _xmlSchemaDefinition; }
            // The name given to Element follows the value's runtime type: an AstFileResourceNode
            // goes as XmlSchemaFile, and anything else, null or an AstExternalFileResourceNode,
            // goes as XmlSchemaExternalFile.
            set { _xmlSchemaDefinition = Element(value, value is AstFileResourceNode ? "XmlSchemaFile" : "XmlSchemaExternalFile"); }
        }

        /// <summary>
        /// Integers map to Int32 unless set otherwise. Int32 is also the enum's 0 member, so the
        /// initializer and the type's default agree.
        /// </summary>
        public const XmlIntegerMapping XmlIntegerMappingDefaultValue = XmlIntegerMapping.Int32;
        [AstXNameBinding("XmlIntegerMapping")]
        public XmlIntegerMapping XmlIntegerMapping { get; set; } = XmlIntegerMappingDefaultValue;

        [AstXNameBinding("OutputPath")]
        public VulcanCollection<AstDataflowOutputPathNode> OutputPaths { get; private set; }

        /// <summary>
        /// Adds an output path (and its error path) for each element of the schema file that holds
        /// attributes or simple child elements, as SSIS does, unless the source has outputs already;
        /// nothing when the schema file can't be read.
        /// </summary>
        public void LoadXmlSchemaDefinitions()
        {
            // Takes the external file's path when the definition is an
            // AstExternalFileResourceNode, else the FilePath of a file resource's connection. A
            // null definition, another subtype or a missing connection gives null. If the
            // definition is external but its path is null, ?? tries the second cast, which also
            // gives null.
            var path = (XmlSchemaDefinition as AstExternalFileResourceNode)?.ExternalFilePath ?? (XmlSchemaDefinition as AstFileResourceNode)?.FileConnection?.FilePath;
            // Returns without change for three reasons: outputs already exist, so a second call or
            // outputs written in markup are kept as they are; there is no path; or there is no
            // file at that path. XDocument.Load below is not guarded, so a file that exists but is
            // not well-formed XML ends the call with that exception.
            if (OutputPaths.Count > 0 || string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                return;
            }

            // Schema elements live in the XML Schema namespace. The string converts implicitly to
            // an XNamespace, and xs + "element" builds the full element name.
            XNamespace xs = "http://www.w3.org/2001/XMLSchema";
            // Walks every xs:element at any depth, in document order. One without a name
            // attribute, such as one using ref, is skipped.
            foreach (var element in XDocument.Load(path).Descendants(xs + "element").Where(i => i.Attribute("name") != null))
            {
                // Only a complexType directly under the element counts. An element typed through a
                // type attribute has none, so it never gets an output itself.
                var complex = element.Element(xs + "complexType");
                // The element qualifies if its complexType holds any xs:attribute, or any nested
                // xs:element at any depth that has no inline complexType of its own. Example:
                // order holds item, whose complexType holds sku with no complexType. Sku is a
                // descendant of both, so order and item each get outputs while sku gets none.
                if (complex != null && (complex.Descendants(xs + "attribute").Any() || complex.Descendants(xs + "element").Any(i => i.Element(xs + "complexType") == null)))
                {
                    var name = (string)element.Attribute("name");
                    // Each qualifying element adds its output and then its error output, so the
                    // list alternates: for order, "order" then "order Error Output". Both are
                    // created under the name OutputPath, and only the error one passes true.
                    OutputPaths.Add(CreateOutputPath(name, "OutputPath"));
                    OutputPaths.Add(CreateOutputPath(name + " Error Output", "OutputPath", true));
                }
            }
        }
    }

    public enum XmlIntegerMapping
    {
        Int32,
        Decimal,
    }

    public partial class AstOdbcSourceNode : AstQuerySourceNode
    {
        public AstOdbcSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOdbcConnectionNode Connection { get; set; }

        /// <summary>
        /// BatchSize starts at 1000 with UseBatch false, and LobChunkSize at 32768 (32 × 1024).
        /// </summary>
        public const int BatchSizeDefaultValue = 1000;
        [AstXNameBinding("BatchSize")]
        public int BatchSize { get; set; } = BatchSizeDefaultValue;

        public const int LobChunkSizeDefaultValue = 32768;
        [AstXNameBinding("LobChunkSize")]
        public int LobChunkSize { get; set; } = LobChunkSizeDefaultValue;

        /// <summary>
        /// ExposeCharColumnsAsUnicode starts false and CommandTimeout at 0. The two binding enums
        /// have no initializer, so they start at their 0 members, DecimalString and WChar.
        /// </summary>
        public const bool ExposeCharColumnsAsUnicodeDefaultValue = false;
        [AstXNameBinding("ExposeCharColumnsAsUnicode")]
        public bool ExposeCharColumnsAsUnicode { get; set; } = ExposeCharColumnsAsUnicodeDefaultValue;

        public const int CommandTimeoutDefaultValue = 0;
        [AstXNameBinding("CommandTimeout")]
        public int CommandTimeout { get; set; } = CommandTimeoutDefaultValue;

        [AstXNameBinding("UseBatch")]
        public bool UseBatch { get; set; }

        [AstXNameBinding("BindNumericAs")]
        public OdbcNumericMapping BindNumericAs { get; set; }

        [AstXNameBinding("BindCharColumnAs")]
        public OdbcCharColumnMapping BindCharColumnAs { get; set; }
    }

    public partial class AstOracleSourceNode : AstQuerySourceNode
    {
        public AstOracleSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOracleConnectionNode Connection { get; set; }

        /// <summary>
        /// BatchSize starts at 100 here, not the 1000 of the ODBC source. PrefetchCount starts at 0
        /// and LobChunkSize at 32768.
        /// </summary>
        public const int BatchSizeDefaultValue = 100;
        [AstXNameBinding("BatchSize")]
        public int BatchSize { get; set; } = BatchSizeDefaultValue;

        public const int PrefetchCountDefaultValue = 0;
        [AstXNameBinding("PrefetchCount")]
        public int PrefetchCount { get; set; } = PrefetchCountDefaultValue;

        public const int LobChunkSizeDefaultValue = 32768;
        [AstXNameBinding("LobChunkSize")]
        public int LobChunkSize { get; set; } = LobChunkSizeDefaultValue;
    }

    public partial class AstODataSourceNode : AstSourceNode
    {
        public AstODataSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstODataConnectionNode Connection { get; set; }

        /// <summary>
        /// Source and QueryOptions start null, and ProtocolVersion starts at V1.
        /// </summary>
        public const string SourceDefaultValue = null;
        [AstXNameBinding("Source")]
        public string Source { get; set; } = SourceDefaultValue;

        public const string QueryOptionsDefaultValue = null;
        [AstXNameBinding("QueryOptions")]
        public string QueryOptions { get; set; } = QueryOptionsDefaultValue;

        [AstXNameBinding("ProtocolVersion")]
        public ODataProtocolVersion ProtocolVersion { get; set; }
    }

    /// <summary>A source reading a file from cloud storage.</summary>
    public abstract partial class AstCloudSourceBaseNode : AstSourceNode
    {
        protected AstCloudSourceBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Shared by the three cloud sources below. They differ in the connection type each
        /// declares, and the blob source adds container, blob and compression settings.
        /// </summary>
        public const string FilePathDefaultValue = null;
        [AstXNameBinding("FilePath")]
        public string FilePath { get; set; } = FilePathDefaultValue;

        /// <summary>
        /// Format takes one of three forms, AdfAvroFormat, AdfDelimitedTextFormat or AdfOrcFormat,
        /// each tied to its subtype of AstAdfFormatBaseNode. It stays null until set.
        /// </summary>
        [AstXNameBinding("AdfAvroFormat", SubtypeOverride = typeof(AstAdfAvroFormatNode)), AstXNameBinding("AdfDelimitedTextFormat", SubtypeOverride = typeof(AstAdfDelimitedTextFormatNode)), AstXNameBinding("AdfOrcFormat", SubtypeOverride = typeof(AstAdfOrcFormatNode))]
        public AstAdfFormatBaseNode Format { get; set; }
    }

    public partial class AstAzureDataLakeStoreSourceNode : AstCloudSourceBaseNode
    {
        public AstAzureDataLakeStoreSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureDataLakeStoreConnectionNode Connection { get; set; }
    }

    public partial class AstHdfsFileSourceNode : AstCloudSourceBaseNode
    {
        public AstHdfsFileSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstHadoopConnectionNode Connection { get; set; }
    }

    public partial class AstAzureBlobSourceNode : AstCloudSourceBaseNode
    {
        public AstAzureBlobSourceNode(IFrameworkItem parentItem)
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
        /// DecompressFile starts false and CompressionType null. They are separate settings, and
        /// nothing in this node ties one to the other.
        /// </summary>
        public const bool DecompressFileDefaultValue = false;
        [AstXNameBinding("DecompressFile")]
        public bool DecompressFile { get; set; } = DecompressFileDefaultValue;

        public const string CompressionTypeDefaultValue = null;
        [AstXNameBinding("CompressionType")]
        public string CompressionType { get; set; } = CompressionTypeDefaultValue;
    }

    /// <summary>The file format of a flexible file source or destination.</summary>
    [AstXNameBinding("FileFormat")]
    public partial class AstDataflowCloudComponentFileFormatNode : AstNode
    {
        public AstDataflowCloudComponentFileFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Defaults: Text files, comma-delimited, first row as header, empty values as null and no
        /// compression. Every other text setting starts null, and SkipLineCount starts at 0.
        /// </summary>
        public const string FileTypeDefaultValue = "Text";
        [AstXNameBinding("FileType")]
        public string FileType { get; set; } = FileTypeDefaultValue;

        public const string ColumnDelimiterDefaultValue = ",";
        [AstXNameBinding("ColumnDelimiter")]
        public string ColumnDelimiter { get; set; } = ColumnDelimiterDefaultValue;

        public const bool FirstRowAsHeaderDefaultValue = true;
        [AstXNameBinding("FirstRowAsHeader")]
        public bool FirstRowAsHeader { get; set; } = FirstRowAsHeaderDefaultValue;

        public const string CompressionCodecDefaultValue = null;
        [AstXNameBinding("CompressionCodec")]
        public string CompressionCodec { get; set; } = CompressionCodecDefaultValue;

        public const string CompressionLevelDefaultValue = null;
        [AstXNameBinding("CompressionLevel")]
        public string CompressionLevel { get; set; } = CompressionLevelDefaultValue;

        public const string EncodingDefaultValue = null;
        [AstXNameBinding("Encoding")]
        public string Encoding { get; set; } = EncodingDefaultValue;

        public const string EscapeCharDefaultValue = null;
        [AstXNameBinding("EscapeChar")]
        public string EscapeChar { get; set; } = EscapeCharDefaultValue;

        public const string NullValueDefaultValue = null;
        [AstXNameBinding("NullValue")]
        public string NullValue { get; set; } = NullValueDefaultValue;

        public const string QuoteCharDefaultValue = null;
        [AstXNameBinding("QuoteChar")]
        public string QuoteChar { get; set; } = QuoteCharDefaultValue;

        public const string RowDelimiterDefaultValue = null;
        [AstXNameBinding("RowDelimiter")]
        public string RowDelimiter { get; set; } = RowDelimiterDefaultValue;

        public const int SkipLineCountDefaultValue = 0;
        [AstXNameBinding("SkipLineCount")]
        public int SkipLineCount { get; set; } = SkipLineCountDefaultValue;

        public const bool TreatEmptyAsNullDefaultValue = true;
        [AstXNameBinding("TreatEmptyAsNull")]
        public bool TreatEmptyAsNull { get; set; } = TreatEmptyAsNullDefaultValue;

        public const bool UseCompressionDefaultValue = false;
        [AstXNameBinding("UseCompression")]
        public bool UseCompression { get; set; } = UseCompressionDefaultValue;
    }

    public partial class AstFlexibleFileSourceNode : AstSourceNode
    {
        public AstFlexibleFileSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The connection is typed AstConnectionBaseNode, so any connection kind is accepted,
        /// unlike the cloud sources' typed connections. File and FolderPath are separate strings.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstConnectionBaseNode Connection { get; set; }

        [AstXNameBinding("File")]
        public string File { get; set; }

        [AstXNameBinding("FolderPath")]
        public string FolderPath { get; set; }

        /// <summary>
        /// Bound under FileFormat, the same name as its class, and null until set.
        /// </summary>
        [AstXNameBinding("FileFormat")]
        public AstDataflowCloudComponentFileFormatNode FileFormat { get; set; }
    }

    public partial class AstTheobaldXtractSapSourceNode : AstTransformationNode
    {
        /// <summary>
        /// Derives from AstTransformationNode and creates only an Output path, so this source has
        /// no Error path.
        /// </summary>
        public AstTheobaldXtractSapSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            OutputPath = CreateOutputPath("Output", "OutputPath");
        }

        [AstXNameBinding("OutputPath")]
        public AstDataflowOutputPathNode OutputPath { get; private set; }

        [AstXNameBinding("ConnectionName")]
        public AstTheobaldXtractSapConnectionNode Connection { get; set; }

        public const string DelimiterDefaultValue = null;
        [AstXNameBinding("Delimiter")]
        public string Delimiter { get; set; } = DelimiterDefaultValue;

        /// <summary>
        /// MaxRows starts at 0 and StringConversion at false. Every text setting of this node
        /// starts null.
        /// </summary>
        public const int MaxRowsDefaultValue = 0;
        [AstXNameBinding("MaxRows")]
        public int MaxRows { get; set; } = MaxRowsDefaultValue;

        public const bool StringConversionDefaultValue = false;
        [AstXNameBinding("StringConversion")]
        public bool StringConversion { get; set; } = StringConversionDefaultValue;

        public const string CustomFunctionDefaultValue = null;
        [AstXNameBinding("CustomFunction")]
        public string CustomFunction { get; set; } = CustomFunctionDefaultValue;

        public const string TableDefaultValue = null;
        [AstXNameBinding("Table")]
        public string Table { get; set; } = TableDefaultValue;

        public const string WhereClauseDefaultValue = null;
        [AstXNameBinding("WhereClause")]
        public string WhereClause { get; set; } = WhereClauseDefaultValue;

        public const string OrderByClauseDefaultValue = null;
        [AstXNameBinding("OrderByClause")]
        public string OrderByClause { get; set; } = OrderByClauseDefaultValue;

        /// <summary>
        /// Each entry records a source column's type details and whether the column is selected.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstTheobaldXtractSourceColumnMappingNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstTheobaldXtractSourceColumnMappingNode : AstNode
    {
        public AstTheobaldXtractSourceColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceColumn")]
        public string SourceColumn { get; set; }

        [AstXNameBinding("AbapType")]
        public string AbapType { get; set; }

        /// <summary>
        /// Decimals, Length and IsColumnSelected have no initializer, so they start at 0, 0 and
        /// false.
        /// </summary>
        [AstXNameBinding("Decimals")]
        public int Decimals { get; set; }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("IsColumnSelected")]
        public bool IsColumnSelected { get; set; }

        [AstXNameBinding("Length")]
        public int Length { get; set; }

        /// <summary>The column's SSIS data type (an SSIS model enum value).</summary>
        [AstXNameBinding("SsisDataType")]
        public System.Enum SsisDataType { get; set; }
    }
}
