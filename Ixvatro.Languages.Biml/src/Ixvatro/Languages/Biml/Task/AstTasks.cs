/*
 * Declares the node model for control-flow tasks, the resources they read from, foreach loops, and
 * the option enums these nodes use. Every class is a node whose constructor passes its parent item
 * to the base node, and every public property carries an AstXNameBinding name. Many settings pair
 * a public DefaultValue constant with a property initializer that reads it; the rest start at the
 * CLR default for their type, so an enum property with no initializer starts at its first declared
 * member. Properties typed as AstTaskResourceNode, AstNode or an abstract base accept any subclass
 * declared here. Connections, variables and tables are held as node references rather than as name
 * strings.
 */
using System;
using System.Data;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Task
{
    /// <summary>
    /// Members take the implicit values 0 to 3 in declaration order. Char is therefore the zero
    /// value, and DataFileType on the bulk insert node holds Char until something assigns it.
    /// Inserting a member anywhere but the end shifts every later value and changes what
    /// default(SsisBulkInsertDataFileType) means.
    /// </summary>
    public enum SsisBulkInsertDataFileType
    {
        Char,
        Native,
        WideChar,
        WideNative,
    }

    /// <summary>
    /// UserIdentity is 0 and ServicePrincipal is 1. default(AzureDataLakeStoreAuthentication), and
    /// any field of this type left unassigned, therefore reads as UserIdentity.
    /// </summary>
    public enum AzureDataLakeStoreAuthentication
    {
        UserIdentity,
        ServicePrincipal,
    }

    public partial class AstHadoopClusterInformationNode : AstNode
    {
        /// <summary>
        /// The constructor does nothing beyond handing the parent item to AstNode, so every
        /// property starts at its type's default. Port starts at 0, EnableHTTPS at false,
        /// Authentication at Basic (the zero member of HadoopAuthentication), and Host, User and
        /// Domain at null.
        /// </summary>
        public AstHadoopClusterInformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Host")]
        public string Host { get; set; }

        [AstXNameBinding("Port")]
        public int Port { get; set; }

        [AstXNameBinding("User")]
        public string User { get; set; }

        [AstXNameBinding("Domain")]
        public string Domain { get; set; }

        /// <summary>
        /// HadoopAuthentication is declared further down in this namespace, which C# allows because
        /// declaration order inside a file does not matter. No initializer is present, so a fresh
        /// node reports Basic.
        /// </summary>
        [AstXNameBinding("Authentication")]
        public HadoopAuthentication Authentication { get; set; }

        [AstXNameBinding("EnableHTTPS")]
        public bool EnableHTTPS { get; set; }
    }

    /// <summary>
    /// CopyToADLS is 0, so the Operation property of the data lake file system task reads
    /// CopyToADLS when it has not been assigned.
    /// </summary>
    public enum AzureDataLakeStoreOperationType
    {
        CopyToADLS,
        CopyFromADLS,
    }

    /// <summary>
    /// RoundRobin is 0. TableDistribution on the upload task has no initializer, so a new upload
    /// node starts with RoundRobin and HashColumn null.
    /// </summary>
    public enum AzureSqlDataWarehouseUploadTableDistribution
    {
        RoundRobin,
        Hash,
    }

    /// <summary>
    /// None is the zero member, which is exactly what CompressionTypeDefaultValue evaluates to
    /// through default(AzureSqlDataWarehouseFileCompressionType). Moving GZip above None would
    /// silently change that default.
    /// </summary>
    public enum AzureSqlDataWarehouseFileCompressionType
    {
        None,
        GZip,
    }

    /// <summary>
    /// Optimal is 0, and it is the value CompressionLevelDefaultValue takes through default(...).
    /// Swapping the two members would make Fastest the default.
    /// </summary>
    public enum AzureSqlDataWarehouseFileCompressionLevel
    {
        Optimal,
        Fastest,
    }

    /// <summary>
    /// Database is 0, so a backup node whose BackupAction is never set holds Database. Incremental
    /// is 1 and Log is 2.
    /// </summary>
    public enum BackupDatabaseTaskBackupAction
    {
        Database,
        Incremental,
        Log,
    }

    /// <summary>
    /// Default is 0 and is what BackupCompressionOption holds on a fresh backup node, because that
    /// property has no initializer.
    /// </summary>
    public enum BackupDatabaseTaskBackupCompressionOption
    {
        Default,
        Compress,
        DoNotCompress,
    }

    /// <summary>
    /// Append is 0. ExistingBackupsAction on the manual destination node has no initializer, so it
    /// starts as Append.
    /// </summary>
    public enum BackupDatabaseTaskBackupFilesExist
    {
        Append,
        Overwrite,
    }

    /// <summary>
    /// Disk is 0. BackupDeviceType has no initializer, so a new backup node holds Disk.
    /// </summary>
    public enum BackupDatabaseTaskDevice
    {
        Disk,
        Tape,
    }

    /// <summary>
    /// File is 0. DestinationType on each manual destination object starts as File unless assigned.
    /// </summary>
    public enum BackupDatabaseTaskManualDestinationDeviceType
    {
        File,
        Database,
        Suffix,
    }

    /// <summary>
    /// The eight operations take the values 0 to 7 in the order shown, so Send is the zero member
    /// the FTP task's Operation property starts with. Local and remote variants alternate, so
    /// DeleteRemote is 3 and RemoveDirRemote is 7.
    /// </summary>
    public enum FtpTaskOperation
    {
        Send,
        Receive,
        DeleteLocal,
        DeleteRemote,
        MakeDirLocal,
        MakeDirRemote,
        RemoveDirLocal,
        RemoveDirRemote,
    }

    /// <summary>
    /// LocalToHdfs is 0 and is the starting Operation of the Hadoop file system task, which has no
    /// initializer for it.
    /// </summary>
    public enum HadoopFileSystemOperationType
    {
        LocalToHdfs,
        HdfsToLocal,
        HdfsToHdfs,
    }

    /// <summary>
    /// Basic is 0. Both the cluster information node's Authentication and any unassigned field of
    /// this type read as Basic.
    /// </summary>
    public enum HadoopAuthentication
    {
        Basic,
        Kerberos,
    }

    /// <summary>
    /// Backup is 0. FileTypeSelected on the maintenance cleanup node has no initializer, so it
    /// starts as Backup.
    /// </summary>
    public enum MaintenanceCleanupTaskFileType
    {
        Backup,
        Report,
    }

    /// <summary>
    /// None is 0, so StringCompareType on the message queue node starts as None. Exact, IgnoreCase
    /// and Contains are 1, 2 and 3.
    /// </summary>
    public enum MessageQueueTaskStringCompareType
    {
        None,
        Exact,
        IgnoreCase,
        Contains,
    }

    /// <summary>
    /// Hour is 0 through Year 4. The cleanup tasks set their unit explicitly to Week (2) instead of
    /// relying on default(TimeUnit), which would be Hour. Reordering these members would therefore
    /// change the numeric value stored for Week, but not which member those tasks name.
    /// </summary>
    public enum TimeUnit
    {
        Hour,
        Day,
        Week,
        Month,
        Year,
    }

    /// <summary>
    /// FullScan is 0. The update statistics node's UpdateScanType has no initializer, so it starts
    /// as FullScan.
    /// </summary>
    public enum UpdateStatisticsTaskScanType
    {
        FullScan,
        ScanPerValue,
        UseDefault,
    }

    public abstract partial class AstAzureHDInsightSubmitJobTaskBaseNode : AstTaskBaseNode
    {
        /// <summary>
        /// The constructor is protected because the class is abstract: only the Hive and Pig
        /// subclasses below construct it. Those subclasses add no members, so every setting of
        /// either job kind lives here, and they differ only in the binding name on the class.
        /// </summary>
        protected AstAzureHDInsightSubmitJobTaskBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The binding name ends in Name, but the property holds the connection node itself, so
        /// code reading it gets the object and never the name text. The same pattern recurs on
        /// every ...ConnectionName binding in this file.
        /// </summary>
        [AstXNameBinding("HDInsightConnectionName")]
        public AstHDInsightConnectionNode HDInsightConnection { get; set; }

        [AstXNameBinding("StorageConnectionName")]
        public AstAzureStorageConnectionNode StorageConnection { get; set; }

        [AstXNameBinding("LocalLogFolderPath")]
        public string LocalLogFolderPath { get; set; }

        /// <summary>
        /// A string constant may be null. The initializer copies it, so BlobContainer starts at
        /// null exactly as it would with no initializer; the constant only gives the default a
        /// public name. Public const values are compiled into any assembly that reads them, so a
        /// change here reaches other assemblies only once they are rebuilt.
        /// </summary>
        public const string BlobContainerDefaultValue = null;
        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; } = BlobContainerDefaultValue;

        /// <summary>
        /// Typed as AstTaskResourceNode, so either the BlobScript or the InlineScript resource node
        /// below can be assigned, since both derive from that type.
        /// </summary>
        [AstXNameBinding("Script")]
        public AstTaskResourceNode Script { get; set; }
    }

    [AstXNameBinding("AzureHDInsightHive")]
    public partial class AstAzureHDInsightHiveTaskNode : AstAzureHDInsightSubmitJobTaskBaseNode
    {
        /// <summary>
        /// Adds no members, so a Hive task carries exactly the connections, log folder, blob
        /// container and script of the abstract base. The class-level binding name is the only
        /// thing that sets it apart from the Pig task.
        /// </summary>
        public AstAzureHDInsightHiveTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("AzureHDInsightPig")]
    public partial class AstAzureHDInsightPigTaskNode : AstAzureHDInsightSubmitJobTaskBaseNode
    {
        /// <summary>
        /// Shaped the same as the Hive node. A setting added to the abstract base reaches both
        /// classes at once, while a setting added here reaches only Pig.
        /// </summary>
        public AstAzureHDInsightPigTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("BlobScript")]
    public partial class AstAzureHDInsightJobBlobScriptResourceNode : AstTaskResourceNode
    {
        /// <summary>
        /// Locates a script by three plain strings rather than by a connection node. Its
        /// BlobContainer has no default constant, unlike the one on the job base class, so both
        /// start at null for different reasons.
        /// </summary>
        public AstAzureHDInsightJobBlobScriptResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Blob")]
        public string Blob { get; set; }

        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; }

        [AstXNameBinding("StorageAccount")]
        public string StorageAccount { get; set; }
    }

    [AstXNameBinding("InlineScript")]
    public partial class AstAzureHDInsightJobInlineScriptResourceNode : AstTaskResourceNode
    {
        public AstAzureHDInsightJobInlineScriptResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Bound to "__self" rather than to a named child, like ObjectData on the custom task and
        /// Value on the loop column. No initializer is present, so Script is null until assigned.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Script { get; set; }
    }

    [AstXNameBinding("AzureHDInsightCreateCluster")]
    public partial class AstAzureHDInsightCreateClusterTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// The cluster settings are mostly plain strings. ClusterSize starts at 0 and FailIfExists
        /// at false, because neither has an initializer or a default constant.
        /// </summary>
        public AstAzureHDInsightCreateClusterTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ResourceManagerConnectionName")]
        public AstAzureResourceManagerConnectionNode ResourceManagerConnection { get; set; }

        [AstXNameBinding("StorageConnectionName")]
        public AstAzureStorageConnectionNode StorageConnection { get; set; }

        [AstXNameBinding("SubscriptionId")]
        public string SubscriptionId { get; set; }

        [AstXNameBinding("ResourceGroup")]
        public string ResourceGroup { get; set; }

        [AstXNameBinding("Cluster")]
        public string Cluster { get; set; }

        /// <summary>
        /// An int with no initializer, so an unassigned node reports a ClusterSize of 0 rather than
        /// any positive size.
        /// </summary>
        [AstXNameBinding("ClusterSize")]
        public int ClusterSize { get; set; }

        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; }

        [AstXNameBinding("Username")]
        public string Username { get; set; }

        [AstXNameBinding("SshUsername")]
        public string SshUsername { get; set; }

        [AstXNameBinding("Location")]
        public string Location { get; set; }

        /// <summary>
        /// Starts at false, because no default constant is paired with it.
        /// </summary>
        [AstXNameBinding("FailIfExists")]
        public bool FailIfExists { get; set; }
    }

    [AstXNameBinding("AzureHDInsightDeleteCluster")]
    public partial class AstAzureHDInsightDeleteClusterTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Carries the resource manager connection, subscription, resource group and cluster of the
        /// create task, without the storage, size, user and location settings. FailIfNotExists
        /// starts at false.
        /// </summary>
        public AstAzureHDInsightDeleteClusterTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ResourceManagerConnectionName")]
        public AstAzureResourceManagerConnectionNode ResourceManagerConnection { get; set; }

        [AstXNameBinding("SubscriptionId")]
        public string SubscriptionId { get; set; }

        [AstXNameBinding("ResourceGroup")]
        public string ResourceGroup { get; set; }

        [AstXNameBinding("Cluster")]
        public string Cluster { get; set; }

        [AstXNameBinding("FailIfNotExists")]
        public bool FailIfNotExists { get; set; }
    }

    [AstXNameBinding("AzureBlobDownload")]
    public partial class AstAzureBlobDownloadTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Both time range properties have no initializer, so a new download node holds
        /// DateTime.MinValue in StartTimeRange and in EndTimeRange alike. The strings start at null
        /// and Connection at null.
        /// </summary>
        public AstAzureBlobDownloadTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureStorageConnectionNode Connection { get; set; }

        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; }

        [AstXNameBinding("BlobDirectory")]
        public string BlobDirectory { get; set; }

        [AstXNameBinding("LocalDirectory")]
        public string LocalDirectory { get; set; }

        [AstXNameBinding("FileFilter")]
        public string FileFilter { get; set; }

        /// <summary>
        /// DateTime is a value type, so this property is never null. Unassigned, it equals
        /// DateTime.MinValue, the same value as EndTimeRange.
        /// </summary>
        [AstXNameBinding("StartTimeRange")]
        public DateTime StartTimeRange { get; set; }

        [AstXNameBinding("EndTimeRange")]
        public DateTime EndTimeRange { get; set; }
    }

    [AstXNameBinding("AzureBlobUpload")]
    public partial class AstAzureBlobUploadTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Has the same members as the download node, but the two classes share nothing beyond
        /// AstTaskBaseNode. Editing one class's settings therefore does not carry over to the
        /// other.
        /// </summary>
        public AstAzureBlobUploadTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureStorageConnectionNode Connection { get; set; }

        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; }

        [AstXNameBinding("BlobDirectory")]
        public string BlobDirectory { get; set; }

        [AstXNameBinding("LocalDirectory")]
        public string LocalDirectory { get; set; }

        [AstXNameBinding("FileFilter")]
        public string FileFilter { get; set; }

        [AstXNameBinding("StartTimeRange")]
        public DateTime StartTimeRange { get; set; }

        [AstXNameBinding("EndTimeRange")]
        public DateTime EndTimeRange { get; set; }
    }

    [AstXNameBinding("AzureDataLakeStoreFileSystem")]
    public partial class AstAzureDataLakeStoreFileSystemTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// The only task here typed on the data lake store connection node. Its defaults are spread
        /// across a bool, a string and a DateTime constant below.
        /// </summary>
        public AstAzureDataLakeStoreFileSystemTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureDataLakeStoreConnectionNode Connection { get; set; }

        /// <summary>
        /// No initializer, so the operation starts as CopyToADLS, the zero member of its enum.
        /// </summary>
        [AstXNameBinding("Operation")]
        public AzureDataLakeStoreOperationType Operation { get; set; }

        [AstXNameBinding("DataLakeDirectory")]
        public string DataLakeDirectory { get; set; }

        [AstXNameBinding("LocalDirectory")]
        public string LocalDirectory { get; set; }

        /// <summary>
        /// Equal to the bool default. It gives the default a public name and keeps the
        /// const-plus-initializer pattern used throughout the class.
        /// </summary>
        public const bool IsRecursiveDefaultValue = false;
        [AstXNameBinding("IsRecursive")]
        public bool IsRecursive { get; set; } = IsRecursiveDefaultValue;

        /// <summary>
        /// The default is the single character "*". A new node therefore starts with a filter
        /// string that is not null, unlike DataLakeDirectory and LocalDirectory.
        /// </summary>
        public const string FileFilterDefaultValue = "*";
        [AstXNameBinding("FileFilter")]
        public string FileFilter { get; set; } = FileFilterDefaultValue;

        /// <summary>
        /// Declared static readonly rather than const because C# does not allow DateTime constants.
        /// Unlike the const fields, it is read at run time, so a change here is seen without
        /// rebuilding callers. MinValue equals default(DateTime).
        /// </summary>
        public static readonly DateTime FileExpiryDefaultValue = DateTime.MinValue;
        [AstXNameBinding("FileExpiry")]
        public DateTime FileExpiry { get; set; } = FileExpiryDefaultValue;
    }

    [AstXNameBinding("AzureSqlDataWarehouseUpload")]
    public partial class AstAzureSqlDataWarehouseUploadTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Holds the most defaults of any task in this file. Both connections and the table start
        /// at null, IsNewTable at false, TableDistribution at RoundRobin, and the remaining
        /// settings take the constants paired with them below.
        /// </summary>
        public AstAzureSqlDataWarehouseUploadTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("StorageConnectionName")]
        public AstAzureStorageConnectionNode StorageConnection { get; set; }

        /// <summary>
        /// Typed on the ADO.NET connection node, while the storage side uses the storage connection
        /// node. Two distinct connection kinds are needed for one upload.
        /// </summary>
        [AstXNameBinding("DataWarehouseConnectionName")]
        public AstAdoNetConnectionNode DataWarehouseConnection { get; set; }

        [AstXNameBinding("BlobDirectory")]
        public string BlobDirectory { get; set; }

        /// <summary>
        /// BlobContainer and LocalDirectory both default to null through their constants, the same
        /// value they would hold without initializers.
        /// </summary>
        public const string BlobContainerDefaultValue = null;
        [AstXNameBinding("BlobContainer")]
        public string BlobContainer { get; set; } = BlobContainerDefaultValue;

        public const string LocalDirectoryDefaultValue = null;
        [AstXNameBinding("LocalDirectory")]
        public string LocalDirectory { get; set; } = LocalDirectoryDefaultValue;

        public const bool IsRecursiveDefaultValue = false;
        [AstXNameBinding("IsRecursive")]
        public bool IsRecursive { get; set; } = IsRecursiveDefaultValue;

        public const string FileFilterDefaultValue = "*";
        [AstXNameBinding("FileFilter")]
        public string FileFilter { get; set; } = FileFilterDefaultValue;

        /// <summary>
        /// The default is the literal eight-character text "{CR}{LF}", braces included, because a
        /// regular C# string literal performs no substitution on it. It holds no carriage return or
        /// line feed characters.
        /// </summary>
        public const string RowDelimiterDefaultValue = "{CR}{LF}";
        [AstXNameBinding("RowDelimiter")]
        public string RowDelimiter { get; set; } = RowDelimiterDefaultValue;

        /// <summary>
        /// The default column delimiter is the single character "|". RowDelimiter and
        /// ColumnDelimiter start with text, whereas the bulk insert task's terminators start at
        /// null.
        /// </summary>
        public const string ColumnDelimiterDefaultValue = "|";
        [AstXNameBinding("ColumnDelimiter")]
        public string ColumnDelimiter { get; set; } = ColumnDelimiterDefaultValue;

        public const bool FirstRowAsHeaderDefaultValue = false;
        [AstXNameBinding("FirstRowAsHeader")]
        public bool FirstRowAsHeader { get; set; } = FirstRowAsHeaderDefaultValue;

        public const bool RetainFilesDefaultValue = false;
        [AstXNameBinding("RetainFiles")]
        public bool RetainFiles { get; set; } = RetainFilesDefaultValue;

        /// <summary>
        /// default(...) yields the zero member, None, so an upload node starts uncompressed unless
        /// CompressionType is assigned.
        /// </summary>
        public const AzureSqlDataWarehouseFileCompressionType CompressionTypeDefaultValue = default(AzureSqlDataWarehouseFileCompressionType);
        [AstXNameBinding("CompressionType")]
        public AzureSqlDataWarehouseFileCompressionType CompressionType { get; set; } = CompressionTypeDefaultValue;

        /// <summary>
        /// default(...) yields Optimal, the zero member. This value is kept even while
        /// CompressionType is None, since nothing here ties the two properties together.
        /// </summary>
        public const AzureSqlDataWarehouseFileCompressionLevel CompressionLevelDefaultValue = default(AzureSqlDataWarehouseFileCompressionLevel);
        [AstXNameBinding("CompressionLevel")]
        public AzureSqlDataWarehouseFileCompressionLevel CompressionLevel { get; set; } = CompressionLevelDefaultValue;

        /// <summary>
        /// Holds the target table as an unmanaged table resource node reference. It starts at null.
        /// </summary>
        [AstXNameBinding("Table")]
        public AstUnmanagedTableResourceNode Table { get; set; }

        [AstXNameBinding("IsNewTable")]
        public bool IsNewTable { get; set; }

        /// <summary>
        /// No initializer, so TableDistribution starts as RoundRobin, while HashColumn below starts
        /// at null from its own constant.
        /// </summary>
        [AstXNameBinding("TableDistribution")]
        public AzureSqlDataWarehouseUploadTableDistribution TableDistribution { get; set; }

        public const string HashColumnDefaultValue = null;
        [AstXNameBinding("HashColumn")]
        public string HashColumn { get; set; } = HashColumnDefaultValue;

        /// <summary>
        /// The constant is null, so SQL starts empty in the sense of a null reference rather than
        /// an empty string.
        /// </summary>
        public const string SQLDefaultValue = null;
        [AstXNameBinding("SQL")]
        public string SQL { get; set; } = SQLDefaultValue;

        /// <summary>
        /// The setter is private, so outside code cannot swap the collection itself; callers add or
        /// remove mapping nodes within it. The element type is the mapping node declared next.
        /// </summary>
        [AstXNameBinding("ColumnMapping")]
        public VulcanCollection<AstAzureSqlDataWarehouseUploadMappingNode> ColumnMappings { get; private set; }
    }

    [AstXNameBinding("ColumnMapping")]
    public partial class AstAzureSqlDataWarehouseUploadMappingNode : AstNode
    {
        /// <summary>
        /// Describes one source and one target column with a DbType plus length, precision and
        /// scale. None of these has an initializer, so the ints start at 0 and both DbType
        /// properties at AnsiString, the zero member of System.Data.DbType.
        /// </summary>
        public AstAzureSqlDataWarehouseUploadMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceColumn")]
        public string SourceColumn { get; set; }

        /// <summary>
        /// Unassigned, this reads as DbType.AnsiString because that member has the value 0.
        /// </summary>
        [AstXNameBinding("SourceDataType")]
        public DbType SourceDataType { get; set; }

        [AstXNameBinding("SourceLength")]
        public int SourceLength { get; set; }

        [AstXNameBinding("SourcePrecision")]
        public int SourcePrecision { get; set; }

        [AstXNameBinding("SourceScale")]
        public int SourceScale { get; set; }

        [AstXNameBinding("TargetColumn")]
        public string TargetColumn { get; set; }

        /// <summary>
        /// Like SourceDataType, this starts at DbType.AnsiString, and TargetLength, TargetPrecision
        /// and TargetScale start at 0.
        /// </summary>
        [AstXNameBinding("TargetDataType")]
        public DbType TargetDataType { get; set; }

        [AstXNameBinding("TargetLength")]
        public int TargetLength { get; set; }

        [AstXNameBinding("TargetPrecision")]
        public int TargetPrecision { get; set; }

        [AstXNameBinding("TargetScale")]
        public int TargetScale { get; set; }
    }

    [AstXNameBinding("AnalysisServicesExecuteDdl")]
    public partial class AstAnalysisServicesExecuteDdlTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Takes its DDL through Source, an AstTaskResourceNode, so the DDL can come from any
        /// resource subclass. The connection is an Analysis Services connection node.
        /// </summary>
        public AstAnalysisServicesExecuteDdlTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAnalysisServicesConnectionNode Connection { get; set; }

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }
    }

    [AstXNameBinding("AnalysisServicesProcessing")]
    public partial class AstAnalysisServicesProcessingTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Holds no default constants. UseSingleTransaction and ProcessAffectedObjects start at
        /// false and ParallelTasks at 0 until assigned.
        /// </summary>
        public AstAnalysisServicesProcessingTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAnalysisServicesConnectionNode Connection { get; set; }

        [AstXNameBinding("UseSingleTransaction")]
        public bool UseSingleTransaction { get; set; }

        [AstXNameBinding("ProcessAffectedObjects")]
        public bool ProcessAffectedObjects { get; set; }

        [AstXNameBinding("ParallelTasks")]
        public int ParallelTasks { get; set; }

        [AstXNameBinding("WritebackTable")]
        public WritebackTableOption WritebackTable { get; set; }

        /// <summary>
        /// The setter is private, so entries are added to the collection in place.
        /// ErrorConfiguration below is a single node, not a collection.
        /// </summary>
        [AstXNameBinding("ProcessingConfiguration")]
        public VulcanCollection<AstProcessingConfigurationNode> ProcessingConfigurations { get; private set; }

        [AstXNameBinding("ErrorConfiguration")]
        public AstErrorConfigurationNode ErrorConfiguration { get; set; }
    }

    [AstXNameBinding("BackupDatabase")]
    public partial class AstBackupDatabaseTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Mixes constant-backed defaults with settings that have none. BackupAction,
        /// BackupCompressionOption and BackupDeviceType start at their zero members (Database,
        /// Default and Disk), and RetainDays at 0.
        /// </summary>
        public AstBackupDatabaseTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        [AstXNameBinding("BackupAction")]
        public BackupDatabaseTaskBackupAction BackupAction { get; set; }

        [AstXNameBinding("BackupCompressionOption")]
        public BackupDatabaseTaskBackupCompressionOption BackupCompressionOption { get; set; }

        [AstXNameBinding("BackupDeviceType")]
        public BackupDatabaseTaskDevice BackupDeviceType { get; set; }

        public const bool BackupTailLogDefaultValue = false;
        [AstXNameBinding("BackupTailLog")]
        public bool BackupTailLog { get; set; } = BackupTailLogDefaultValue;

        /// <summary>
        /// static readonly because DateTime cannot be const. ExpireDate therefore starts at
        /// DateTime.MinValue, which is read at run time rather than inlined.
        /// </summary>
        public static readonly DateTime ExpireDateDefaultValue = DateTime.MinValue;
        [AstXNameBinding("ExpireDate")]
        public DateTime ExpireDate { get; set; } = ExpireDateDefaultValue;

        public const bool IgnoreDatabasesInNotOnlineStateDefaultValue = false;
        [AstXNameBinding("IgnoreDatabasesInNotOnlineState")]
        public bool IgnoreDatabasesInNotOnlineState { get; set; } = IgnoreDatabasesInNotOnlineStateDefaultValue;

        public const bool VerifyIntegrityDefaultValue = false;
        [AstXNameBinding("VerifyIntegrity")]
        public bool VerifyIntegrity { get; set; } = VerifyIntegrityDefaultValue;

        /// <summary>
        /// ServerVersion starts at 9 here and in every maintenance node below. Each class declares
        /// its own constant, so editing one leaves the others at 9.
        /// </summary>
        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        public const bool CopyOnlyBackupDefaultValue = false;
        [AstXNameBinding("CopyOnlyBackup")]
        public bool CopyOnlyBackup { get; set; } = CopyOnlyBackupDefaultValue;

        public const bool IgnoreReplicaTypeDefaultValue = false;
        [AstXNameBinding("IgnoreReplicaType")]
        public bool IgnoreReplicaType { get; set; } = IgnoreReplicaTypeDefaultValue;

        /// <summary>
        /// No constant and no initializer, so RetainDays starts at 0.
        /// </summary>
        [AstXNameBinding("RetainDays")]
        public int RetainDays { get; set; }

        /// <summary>
        /// Typed on the abstract destination base, so either the automatic or the manual
        /// destination node can be assigned. It starts at null.
        /// </summary>
        [AstXNameBinding("BackupDestination")]
        public AstDatabaseBackupDestinationNode BackupDestination { get; set; }

        /// <summary>
        /// No initializer, so DatabaseSelectionMode starts as All, the zero member, and the
        /// Databases list is then independent of it.
        /// </summary>
        [AstXNameBinding("DatabaseSelectionMode")]
        public MaintenancePlanDatabaseSelectionMode DatabaseSelectionMode { get; set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }

        /// <summary>
        /// The property name is plural while the binding name is FilegroupFile. The setter is
        /// private, so entries are added to the existing collection.
        /// </summary>
        [AstXNameBinding("FilegroupFile")]
        public VulcanCollection<string> FilegroupsFiles { get; private set; }
    }

    [AstXNameBinding("BulkInsert")]
    public partial class AstBulkInsertTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Most settings come with constants. DataFileType starts at Char and the two terminators
        /// start at null, because they have none.
        /// </summary>
        public AstBulkInsertTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        /// <summary>
        /// BatchSize and LastRow both default to 0, while FirstRow defaults to 1.
        /// </summary>
        public const int BatchSizeDefaultValue = 0;
        [AstXNameBinding("BatchSize")]
        public int BatchSize { get; set; } = BatchSizeDefaultValue;

        public const bool CheckConstraintsDefaultValue = false;
        [AstXNameBinding("CheckConstraints")]
        public bool CheckConstraints { get; set; } = CheckConstraintsDefaultValue;

        /// <summary>
        /// Here CodePage is the string "RAW", whereas on the ExecuteSQL node CodePage is a long.
        /// The two properties share a name but not a type.
        /// </summary>
        public const string CodePageDefaultValue = "RAW";
        [AstXNameBinding("CodePage")]
        public string CodePage { get; set; } = CodePageDefaultValue;

        [AstXNameBinding("DataFileType")]
        public SsisBulkInsertDataFileType DataFileType { get; set; }

        public const bool FireTriggersDefaultValue = false;
        [AstXNameBinding("FireTriggers")]
        public bool FireTriggers { get; set; } = FireTriggersDefaultValue;

        /// <summary>
        /// FirstRow starts at 1, not the int default of 0. This is one of the few int settings
        /// whose constant differs from default(int).
        /// </summary>
        public const int FirstRowDefaultValue = 1;
        [AstXNameBinding("FirstRow")]
        public int FirstRow { get; set; } = FirstRowDefaultValue;

        public const bool KeepIdentityDefaultValue = false;
        [AstXNameBinding("KeepIdentity")]
        public bool KeepIdentity { get; set; } = KeepIdentityDefaultValue;

        public const bool KeepNullsDefaultValue = false;
        [AstXNameBinding("KeepNulls")]
        public bool KeepNulls { get; set; } = KeepNullsDefaultValue;

        public const int LastRowDefaultValue = 0;
        [AstXNameBinding("LastRow")]
        public int LastRow { get; set; } = LastRowDefaultValue;

        /// <summary>
        /// MaximumErrors starts at 10 through its constant.
        /// </summary>
        public const int MaximumErrorsDefaultValue = 10;
        [AstXNameBinding("MaximumErrors")]
        public int MaximumErrors { get; set; } = MaximumErrorsDefaultValue;

        /// <summary>
        /// SortedData is a string that defaults to null through its constant.
        /// </summary>
        public const string SortedDataDefaultValue = null;
        [AstXNameBinding("SortedData")]
        public string SortedData { get; set; } = SortedDataDefaultValue;

        public const bool TableLockDefaultValue = false;
        [AstXNameBinding("TableLock")]
        public bool TableLock { get; set; } = TableLockDefaultValue;

        /// <summary>
        /// FieldTerminator and RowTerminator have neither constant nor initializer, so both start
        /// at null.
        /// </summary>
        [AstXNameBinding("FieldTerminator")]
        public string FieldTerminator { get; set; }

        [AstXNameBinding("RowTerminator")]
        public string RowTerminator { get; set; }

        /// <summary>
        /// Source and FormatFile are both file resource nodes, while Destination is an unmanaged
        /// table resource node. All three start at null.
        /// </summary>
        [AstXNameBinding("Source")]
        public AstFileResourceNode Source { get; set; }

        [AstXNameBinding("Destination")]
        public AstUnmanagedTableResourceNode Destination { get; set; }

        [AstXNameBinding("FormatFile")]
        public AstFileResourceNode FormatFile { get; set; }
    }

    [AstXNameBinding("CdcControl")]
    public partial class AstCdcControlTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Links a data connection with a separate state connection, variable and table.
        /// ControlOperation starts at MarkInitialLoadStart, the zero member of CdcControlOperation.
        /// </summary>
        public AstCdcControlTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        /// <summary>
        /// default(CdcControlOperation) is MarkInitialLoadStart because it is declared first.
        /// Reordering that enum would change the operation a new node starts with.
        /// </summary>
        public const CdcControlOperation ControlOperationDefaultValue = default(CdcControlOperation);
        [AstXNameBinding("ControlOperation")]
        public CdcControlOperation ControlOperation { get; set; } = ControlOperationDefaultValue;

        public const string CdcStartLsnDefaultValue = null;
        [AstXNameBinding("CdcStartLsn")]
        public string CdcStartLsn { get; set; } = CdcStartLsnDefaultValue;

        /// <summary>
        /// StateConnection, StateVariable and StateTable have no defaults and start at null,
        /// independently of AutomaticStatePersistence.
        /// </summary>
        [AstXNameBinding("StateConnectionName")]
        public AstAdoNetConnectionNode StateConnection { get; set; }

        [AstXNameBinding("StateVariableName")]
        public AstVariableNode StateVariable { get; set; }

        /// <summary>
        /// One of the few bool settings that starts true. A new node therefore has
        /// AutomaticStatePersistence set without any assignment.
        /// </summary>
        public const bool AutomaticStatePersistenceDefaultValue = true;
        [AstXNameBinding("AutomaticStatePersistence")]
        public bool AutomaticStatePersistence { get; set; } = AutomaticStatePersistenceDefaultValue;

        /// <summary>
        /// StateName starts as the text "CDC_State" rather than null.
        /// </summary>
        public const string StateNameDefaultValue = "CDC_State";
        [AstXNameBinding("StateName")]
        public string StateName { get; set; } = StateNameDefaultValue;

        [AstXNameBinding("StateTable")]
        public AstUnmanagedTableResourceNode StateTable { get; set; }

        /// <summary>
        /// Timeout starts at 30, ChangeDetectionRetryInterval at 10 and ChangeDetectionTimeout at
        /// 60. Each comes from its own constant, and nothing here relates one value to another.
        /// </summary>
        public const int TimeoutDefaultValue = 30;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const int ChangeDetectionRetryIntervalDefaultValue = 10;
        [AstXNameBinding("ChangeDetectionRetryInterval")]
        public int ChangeDetectionRetryInterval { get; set; } = ChangeDetectionRetryIntervalDefaultValue;

        public const int ChangeDetectionTimeoutDefaultValue = 60;
        [AstXNameBinding("ChangeDetectionTimeout")]
        public int ChangeDetectionTimeout { get; set; } = ChangeDetectionTimeoutDefaultValue;
    }

    [AstXNameBinding("CheckDatabaseIntegrity")]
    public partial class AstCheckDatabaseIntegrityTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// IncludeIndexes is the only setting here that starts true. DatabaseSelectionMode starts
        /// at All, and the Databases collection has a private setter.
        /// </summary>
        public AstCheckDatabaseIntegrityTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const bool IgnoreDatabasesInNotOnlineStateDefaultValue = false;
        [AstXNameBinding("IgnoreDatabasesInNotOnlineState")]
        public bool IgnoreDatabasesInNotOnlineState { get; set; } = IgnoreDatabasesInNotOnlineStateDefaultValue;

        public const bool IncludeIndexesDefaultValue = true;
        [AstXNameBinding("IncludeIndexes")]
        public bool IncludeIndexes { get; set; } = IncludeIndexesDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        [AstXNameBinding("DatabaseSelectionMode")]
        public MaintenancePlanDatabaseSelectionMode DatabaseSelectionMode { get; set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }
    }

    [AstXNameBinding("CustomTask")]
    public partial class AstCustomTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// The three strings have no defaults, so CreationName, TaskContact and ObjectData all
        /// start at null. ObjectData is bound to "__self".
        /// </summary>
        public AstCustomTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("CreationName")]
        public string CreationName { get; set; }

        [AstXNameBinding("TaskContact")]
        public string TaskContact { get; set; }

        [AstXNameBinding("__self")]
        public string ObjectData { get; set; }
    }

    [AstXNameBinding("DataProfiling")]
    public partial class AstDataProfilingTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Timeout has no constant here, unlike the other tasks' Timeout settings, so it starts at
        /// 0.
        /// </summary>
        public AstDataProfilingTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const bool OverwriteDestinationDefaultValue = false;
        [AstXNameBinding("OverwriteDestination")]
        public bool OverwriteDestination { get; set; } = OverwriteDestinationDefaultValue;

        [AstXNameBinding("Destination")]
        public AstTaskResourceNode Destination { get; set; }

        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; }

        /// <summary>
        /// The element type is the abstract request base, so any of the concrete request classes
        /// below can be added to the collection.
        /// </summary>
        [AstXNameBinding("ProfileRequest")]
        public VulcanCollection<AstDataProfileRequestNode> ProfileRequests { get; private set; }
    }

    public abstract partial class AstDataProfileRequestNode : AstNamedNode
    {
        /// <summary>
        /// Derives from AstNamedNode rather than AstNode. The constructor is protected, since only
        /// the concrete request classes construct it.
        /// </summary>
        protected AstDataProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        /// <summary>
        /// Typed as plain AstNode, so any node kind is accepted as the table reference. SchemaId
        /// and TableId sit beside it as strings, and all three start at null.
        /// </summary>
        [AstXNameBinding("TableName")]
        public AstNode Table { get; set; }

        [AstXNameBinding("SchemaId")]
        public string SchemaId { get; set; }

        [AstXNameBinding("TableId")]
        public string TableId { get; set; }
    }

    [AstXNameBinding("CandidateKeyProfileRequest")]
    public partial class AstCandidateKeyProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// ThresholdSetting starts at None, KeyStrengthThreshold at 0.0 and MaxNumberOfViolations
        /// at 0, since none of them has an initializer.
        /// </summary>
        public AstCandidateKeyProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ThresholdSetting")]
        public ProfileRequestThresholdSetting ThresholdSetting { get; set; }

        [AstXNameBinding("KeyStrengthThreshold")]
        public double KeyStrengthThreshold { get; set; }

        [AstXNameBinding("MaxNumberOfViolations")]
        public int MaxNumberOfViolations { get; set; }

        /// <summary>
        /// The binding name is Column although the property holds several key columns, one string
        /// per entry.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<string> KeyColumns { get; private set; }
    }

    [AstXNameBinding("ColumnLengthDistributionProfileRequest")]
    public partial class AstColumnLengthDistributionProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// Column starts at null, and both space options start at false.
        /// </summary>
        public AstColumnLengthDistributionProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }

        [AstXNameBinding("IgnoreLeadingSpaces")]
        public bool IgnoreLeadingSpaces { get; set; }

        [AstXNameBinding("IgnoreTrailingSpaces")]
        public bool IgnoreTrailingSpaces { get; set; }
    }

    [AstXNameBinding("ColumnNullRatioProfileRequest")]
    public partial class AstColumnNullRatioProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// Adds only a Column string to the inherited connection and table settings.
        /// </summary>
        public AstColumnNullRatioProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }
    }

    [AstXNameBinding("ColumnPatternProfileRequest")]
    public partial class AstColumnPatternProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// MaxNumberOfPatterns and PercentageDataCoverageDesired start at 0, and CaseSensitive at
        /// false. Delimiters and Symbols start at null.
        /// </summary>
        public AstColumnPatternProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }

        [AstXNameBinding("MaxNumberOfPatterns")]
        public int MaxNumberOfPatterns { get; set; }

        [AstXNameBinding("CaseSensitive")]
        public bool CaseSensitive { get; set; }

        [AstXNameBinding("Delimiters")]
        public string Delimiters { get; set; }

        [AstXNameBinding("Symbols")]
        public string Symbols { get; set; }

        [AstXNameBinding("PercentageDataCoverageDesired")]
        public int PercentageDataCoverageDesired { get; set; }

        /// <summary>
        /// The four TagTable settings repeat the base class's connection, table, schema id and
        /// table id shape for a second table.
        /// </summary>
        [AstXNameBinding("TagTableConnectionName")]
        public AstAdoNetConnectionNode TagTableConnection { get; set; }

        [AstXNameBinding("TagTableName")]
        public AstNode TagTable { get; set; }

        [AstXNameBinding("TagTableSchemaId")]
        public string TagTableSchemaId { get; set; }

        [AstXNameBinding("TagTableTableId")]
        public string TagTableTableId { get; set; }
    }

    [AstXNameBinding("ColumnStatisticsProfileRequest")]
    public partial class AstColumnStatisticsProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// Adds only a Column string to the inherited connection and table settings.
        /// </summary>
        public AstColumnStatisticsProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }
    }

    [AstXNameBinding("ColumnValueDistributionProfileRequest")]
    public partial class AstColumnValueDistributionProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// ValueDistributionOption starts at FrequentValues, the zero member, and
        /// FrequentValueThreshold at 0.0.
        /// </summary>
        public AstColumnValueDistributionProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public string Column { get; set; }

        [AstXNameBinding("ValueDistributionOption")]
        public ColumnValueDistributionProfileRequestValueDistributionOption ValueDistributionOption { get; set; }

        [AstXNameBinding("FrequentValueThreshold")]
        public double FrequentValueThreshold { get; set; }
    }

    [AstXNameBinding("FunctionalDependencyProfileRequest")]
    public partial class AstFunctionalDependencyProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// DependentColumn is a single string, while DeterminantColumns is a collection.
        /// ThresholdSetting starts at None.
        /// </summary>
        public AstFunctionalDependencyProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DependentColumn")]
        public string DependentColumn { get; set; }

        [AstXNameBinding("ThresholdSetting")]
        public ProfileRequestThresholdSetting ThresholdSetting { get; set; }

        [AstXNameBinding("FDStrengthThreshold")]
        public double FDStrengthThreshold { get; set; }

        [AstXNameBinding("MaxNumberOfViolations")]
        public int MaxNumberOfViolations { get; set; }

        /// <summary>
        /// Bound to Column, the same binding name as the key columns on the candidate key request.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<string> DeterminantColumns { get; private set; }
    }

    [AstXNameBinding("ValueInclusionProfileRequest")]
    public partial class AstValueInclusionProfileRequestNode : AstDataProfileRequestNode
    {
        /// <summary>
        /// InclusionThresholdSetting and SupersetColumnsKeyThresholdSetting both start at None, and
        /// both threshold doubles start at 0.0.
        /// </summary>
        public AstValueInclusionProfileRequestNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("MaxNumberOfViolations")]
        public int MaxNumberOfViolations { get; set; }

        [AstXNameBinding("InclusionThresholdSetting")]
        public ProfileRequestThresholdSetting InclusionThresholdSetting { get; set; }

        [AstXNameBinding("InclusionStrengthThreshold")]
        public double InclusionStrengthThreshold { get; set; }

        [AstXNameBinding("SupersetColumnsKeyThresholdSetting")]
        public ProfileRequestThresholdSetting SupersetColumnsKeyThresholdSetting { get; set; }

        [AstXNameBinding("SupersetColumnsKeyThreshold")]
        public double SupersetColumnsKeyThreshold { get; set; }

        /// <summary>
        /// Typed as plain AstNode like the base's Table property, with its own schema id and table
        /// id strings beside it.
        /// </summary>
        [AstXNameBinding("SupersetTableOrViewName")]
        public AstNode SupersetTableOrView { get; set; }

        [AstXNameBinding("SupersetTableOrViewSchemaId")]
        public string SupersetTableOrViewSchemaId { get; set; }

        [AstXNameBinding("SupersetTableOrViewTableId")]
        public string SupersetTableOrViewTableId { get; set; }

        /// <summary>
        /// SubsetInclusionColumns and SupersetInclusionColumns both carry the binding name Column.
        /// The property, not the binding name, tells the two lists apart.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<string> SubsetInclusionColumns { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<string> SupersetInclusionColumns { get; private set; }
    }

    [AstXNameBinding("ExecutePackage")]
    public partial class AstExecutePackageTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Target is an AstTaskResourceNode, so either the external project package or the
        /// SqlServer resource node below can be assigned. ExecuteOutOfProcess starts at false.
        /// </summary>
        public AstExecutePackageTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ExecuteOutOfProcess")]
        public bool ExecuteOutOfProcess { get; set; }

        [AstXNameBinding("PackagePassword")]
        public string PackagePassword { get; set; }

        [AstXNameBinding("Target")]
        public AstTaskResourceNode Target { get; set; }

        /// <summary>
        /// The setter is private, so bindings are added to the existing collection rather than
        /// assigned as a new one.
        /// </summary>
        [AstXNameBinding("ParameterBinding")]
        public VulcanCollection<AstVariableParameterMappingNode> ParameterBindings { get; private set; }
    }

    [AstXNameBinding("ExternalProjectPackage")]
    public partial class AstExternalProjectPackageResourceNode : AstTaskResourceNode
    {
        /// <summary>
        /// Identifies a package only by the Package string, which starts at null.
        /// </summary>
        public AstExternalProjectPackageResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Package")]
        public string Package { get; set; }
    }

    [AstXNameBinding("SqlServer")]
    public partial class AstExecutePackageSqlServerResourceNode : AstTaskResourceNode
    {
        /// <summary>
        /// Pairs an OLE DB connection node with a PackagePath string, both null at construction.
        /// </summary>
        public AstExecutePackageSqlServerResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        [AstXNameBinding("PackagePath")]
        public string PackagePath { get; set; }
    }

    [AstXNameBinding("ExecuteProcess")]
    public partial class AstExecuteProcessTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Three bool settings start true: FailTaskIfReturnCodeIsNotSuccessValue,
        /// RequireFullFileName and TerminateProcessAfterTimeout. SuccessValue and Timeout start at
        /// 0, and WindowStyle at Normal.
        /// </summary>
        public AstExecuteProcessTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ExecutableDefaultValue = null;
        [AstXNameBinding("Executable")]
        public string Executable { get; set; } = ExecutableDefaultValue;

        public const string ArgumentsDefaultValue = null;
        [AstXNameBinding("Arguments")]
        public string Arguments { get; set; } = ArgumentsDefaultValue;

        public const string WorkingDirectoryDefaultValue = null;
        [AstXNameBinding("WorkingDirectory")]
        public string WorkingDirectory { get; set; } = WorkingDirectoryDefaultValue;

        public const bool FailTaskIfReturnCodeIsNotSuccessValueDefaultValue = true;
        [AstXNameBinding("FailTaskIfReturnCodeIsNotSuccessValue")]
        public bool FailTaskIfReturnCodeIsNotSuccessValue { get; set; } = FailTaskIfReturnCodeIsNotSuccessValueDefaultValue;

        public const bool RequireFullFileNameDefaultValue = true;
        [AstXNameBinding("RequireFullFileName")]
        public bool RequireFullFileName { get; set; } = RequireFullFileNameDefaultValue;

        /// <summary>
        /// With the defaults, a return code of 0 equals SuccessValue, and
        /// FailTaskIfReturnCodeIsNotSuccessValue starts true.
        /// </summary>
        public const int SuccessValueDefaultValue = 0;
        [AstXNameBinding("SuccessValue")]
        public int SuccessValue { get; set; } = SuccessValueDefaultValue;

        public const bool TerminateProcessAfterTimeoutDefaultValue = true;
        [AstXNameBinding("TerminateProcessAfterTimeout")]
        public bool TerminateProcessAfterTimeout { get; set; } = TerminateProcessAfterTimeoutDefaultValue;

        public const int TimeoutDefaultValue = 0;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        /// <summary>
        /// default(ExecuteProcessTaskWindowStyle) is Normal, the first member of that enum.
        /// </summary>
        public const ExecuteProcessTaskWindowStyle WindowStyleDefaultValue = default(ExecuteProcessTaskWindowStyle);
        [AstXNameBinding("WindowStyle")]
        public ExecuteProcessTaskWindowStyle WindowStyle { get; set; } = WindowStyleDefaultValue;

        /// <summary>
        /// The three stream variables are typed AstVariableBaseNode and start at null.
        /// </summary>
        [AstXNameBinding("StandardErrorVariableName")]
        public AstVariableBaseNode StandardErrorVariable { get; set; }

        [AstXNameBinding("StandardInputVariableName")]
        public AstVariableBaseNode StandardInputVariable { get; set; }

        [AstXNameBinding("StandardOutputVariableName")]
        public AstVariableBaseNode StandardOutputVariable { get; set; }
    }

    [AstXNameBinding("ExecuteSqlServerAgentJob")]
    public partial class AstExecuteSqlServerAgentJobTaskNode : AstTaskBaseNode
    {
        public AstExecuteSqlServerAgentJobTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        /// <summary>
        /// AgentJob is a plain string that starts at null; the job is not held as a node reference.
        /// </summary>
        public const string AgentJobDefaultValue = null;
        [AstXNameBinding("AgentJob")]
        public string AgentJob { get; set; } = AgentJobDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;
    }

    [AstXNameBinding("ExecuteSQL")]
    public partial class AstExecuteSqlTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Connection is typed on the general AstDbConnectionNode rather than a specific connection
        /// kind. ResultSet has no initializer, so it starts at None.
        /// </summary>
        public AstExecuteSqlTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstDbConnectionNode Connection { get; set; }

        [AstXNameBinding("ResultSet")]
        public ExecuteSqlResultSet ResultSet { get; set; }

        /// <summary>
        /// A long that starts at 1252, unlike the string CodePage on the bulk insert node.
        /// </summary>
        public const long CodePageDefaultValue = 1252;
        [AstXNameBinding("CodePage")]
        public long CodePage { get; set; } = CodePageDefaultValue;

        /// <summary>
        /// BypassPrepare is one of the bool settings that start true.
        /// </summary>
        public const bool BypassPrepareDefaultValue = true;
        [AstXNameBinding("BypassPrepare")]
        public bool BypassPrepare { get; set; } = BypassPrepareDefaultValue;

        public const bool IsStoredProcedureDefaultValue = false;
        [AstXNameBinding("IsStoredProcedure")]
        public bool IsStoredProcedure { get; set; } = IsStoredProcedureDefaultValue;

        public const int TimeoutDefaultValue = 0;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        /// <summary>
        /// The property is named SqlCommand but bound to DirectInput. It holds a resource node and
        /// starts at null.
        /// </summary>
        [AstXNameBinding("DirectInput")]
        public AstTaskResourceNode SqlCommand { get; set; }

        [AstXNameBinding("Result")]
        public VulcanCollection<AstVariableParameterMappingNode> Results { get; private set; }

        /// <summary>
        /// Results and Parameters hold different element types: variable mappings for results, and
        /// the ExecuteSQL parameter mapping node declared next for parameters.
        /// </summary>
        [AstXNameBinding("Parameter")]
        public VulcanCollection<AstExecuteSqlParameterMappingTypeNode> Parameters { get; private set; }
    }

    [AstXNameBinding("Parameter")]
    public partial class AstExecuteSqlParameterMappingTypeNode : AstParameterMappingTypeNode
    {
        /// <summary>
        /// Each setting here starts from a constant. Direction starts at Input, DataType at Int32,
        /// and DataTypeCodeOverride and Length at -1.
        /// </summary>
        public AstExecuteSqlParameterMappingTypeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Direction.Input is the zero member, so this constant equals default(Direction). The
        /// explicit member name keeps Input even if the enum is reordered.
        /// </summary>
        public const Direction DirectionDefaultValue = Direction.Input;
        [AstXNameBinding("Direction")]
        public Direction Direction { get; set; } = DirectionDefaultValue;

        /// <summary>
        /// Starts at DbType.Int32, not default(DbType), which would be AnsiString. This is one of
        /// the few enum defaults here that is not the zero member.
        /// </summary>
        public const DbType DataTypeDefaultValue = DbType.Int32;
        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; } = DataTypeDefaultValue;

        /// <summary>
        /// DataTypeCodeOverride and Length both start at -1 rather than the int default of 0.
        /// </summary>
        public const int DataTypeCodeOverrideDefaultValue = -1;
        [AstXNameBinding("DataTypeCodeOverride")]
        public int DataTypeCodeOverride { get; set; } = DataTypeCodeOverrideDefaultValue;

        public const int LengthDefaultValue = -1;
        [AstXNameBinding("Length")]
        public int Length { get; set; } = LengthDefaultValue;
    }

    [AstXNameBinding("ExecuteTSqlStatement")]
    public partial class AstExecuteTSqlStatementTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// SqlStatement starts at null, Timeout at 0 and ServerVersion at 9, all through constants.
        /// </summary>
        public AstExecuteTSqlStatementTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const string SqlStatementDefaultValue = null;
        [AstXNameBinding("SqlStatement")]
        public string SqlStatement { get; set; } = SqlStatementDefaultValue;

        public const int TimeoutDefaultValue = 0;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;
    }

    [AstXNameBinding("Expression")]
    public partial class AstExpressionTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Holds a single Expression string that starts at null through its constant.
        /// </summary>
        public AstExpressionTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ExpressionDefaultValue = null;
        [AstXNameBinding("Expression")]
        public string Expression { get; set; } = ExpressionDefaultValue;
    }

    [AstXNameBinding("FileSystem")]
    public partial class AstFileSystemTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Operation starts at CopyFile, the zero member of FileSystemOperation. The four attribute
        /// bools have no constants and start at false.
        /// </summary>
        public AstFileSystemTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const FileSystemOperation OperationDefaultValue = default(FileSystemOperation);
        [AstXNameBinding("Operation")]
        public FileSystemOperation Operation { get; set; } = OperationDefaultValue;

        public const bool OverwriteDestinationDefaultValue = false;
        [AstXNameBinding("OverwriteDestination")]
        public bool OverwriteDestination { get; set; } = OverwriteDestinationDefaultValue;

        [AstXNameBinding("ArchiveAttribute")]
        public bool ArchiveAttribute { get; set; }

        [AstXNameBinding("HiddenAttribute")]
        public bool HiddenAttribute { get; set; }

        [AstXNameBinding("ReadOnlyAttribute")]
        public bool ReadOnlyAttribute { get; set; }

        [AstXNameBinding("SystemAttribute")]
        public bool SystemAttribute { get; set; }

        /// <summary>
        /// Source and Destination are both AstTaskResourceNode, so each can be any resource
        /// subclass, and both start at null.
        /// </summary>
        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }

        [AstXNameBinding("Destination")]
        public AstTaskResourceNode Destination { get; set; }
    }

    [AstXNameBinding("Ftp")]
    public partial class AstFtpTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Holds no default constants. Operation starts at Send, the three bools at false, and the
        /// connection and both paths at null.
        /// </summary>
        public AstFtpTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("FtpConnectionName")]
        public AstFtpConnectionNode FtpConnection { get; set; }

        [AstXNameBinding("Operation")]
        public FtpTaskOperation Operation { get; set; }

        [AstXNameBinding("IsTransferTypeAscii")]
        public bool IsTransferTypeAscii { get; set; }

        [AstXNameBinding("OverwriteDestination")]
        public bool OverwriteDestination { get; set; }

        [AstXNameBinding("StopOnOperationFailure")]
        public bool StopOnOperationFailure { get; set; }

        [AstXNameBinding("LocalPath")]
        public AstTaskResourceNode LocalPath { get; set; }

        [AstXNameBinding("RemotePath")]
        public AstTaskResourceNode RemotePath { get; set; }
    }

    [AstXNameBinding("HadoopFileSystem")]
    public partial class AstHadoopFileSystemTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Takes a Hadoop connection and a file connection together. TimeoutInMinutes starts at 10,
        /// and both file type settings start at Text, the zero member of HadoopFileType.
        /// </summary>
        public AstHadoopFileSystemTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("HadoopConnectionName")]
        public AstHadoopConnectionNode HadoopConnection { get; set; }

        [AstXNameBinding("FileConnectionName")]
        public AstFileConnectionNode FileConnection { get; set; }

        [AstXNameBinding("Operation")]
        public HadoopFileSystemOperationType Operation { get; set; }

        public const bool IsRecursiveDefaultValue = false;
        [AstXNameBinding("IsRecursive")]
        public bool IsRecursive { get; set; } = IsRecursiveDefaultValue;

        public const bool OverwriteDestinationDefaultValue = false;
        [AstXNameBinding("OverwriteDestination")]
        public bool OverwriteDestination { get; set; } = OverwriteDestinationDefaultValue;

        public const int TimeoutInMinutesDefaultValue = 10;
        [AstXNameBinding("TimeoutInMinutes")]
        public int TimeoutInMinutes { get; set; } = TimeoutInMinutesDefaultValue;

        public const string SourceFilePathDefaultValue = null;
        [AstXNameBinding("SourceFilePath")]
        public string SourceFilePath { get; set; } = SourceFilePathDefaultValue;

        /// <summary>
        /// default(HadoopFileType) is Text. SourceHadoopFileType and DestinationHadoopFileType are
        /// independent and both start there.
        /// </summary>
        public const HadoopFileType SourceHadoopFileTypeDefaultValue = default(HadoopFileType);
        [AstXNameBinding("SourceHadoopFileType")]
        public HadoopFileType SourceHadoopFileType { get; set; } = SourceHadoopFileTypeDefaultValue;

        public const string DestinationFilePathDefaultValue = null;
        [AstXNameBinding("DestinationFilePath")]
        public string DestinationFilePath { get; set; } = DestinationFilePathDefaultValue;

        public const HadoopFileType DestinationHadoopFileTypeDefaultValue = default(HadoopFileType);
        [AstXNameBinding("DestinationHadoopFileType")]
        public HadoopFileType DestinationHadoopFileType { get; set; } = DestinationHadoopFileTypeDefaultValue;
    }

    public abstract partial class AstHadoopJobTaskBaseNode : AstTaskBaseNode
    {
        /// <summary>
        /// The constructor is protected because the class is abstract. Hive and Pig jobs inherit
        /// the connection, the ten-minute timeout and Source from here.
        /// </summary>
        protected AstHadoopJobTaskBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstHadoopConnectionNode Connection { get; set; }

        /// <summary>
        /// TimeoutInMinutes starts at 10 through its constant, the same value the file system task
        /// uses, though each class declares its own.
        /// </summary>
        public const int TimeoutInMinutesDefaultValue = 10;
        [AstXNameBinding("TimeoutInMinutes")]
        public int TimeoutInMinutes { get; set; } = TimeoutInMinutesDefaultValue;

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }
    }

    [AstXNameBinding("HadoopHive")]
    public partial class AstHadoopHiveTaskNode : AstHadoopJobTaskBaseNode
    {
        /// <summary>
        /// Adds no members, so it differs from the Pig job only by the binding name on the class.
        /// </summary>
        public AstHadoopHiveTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("HadoopPig")]
    public partial class AstHadoopPigTaskNode : AstHadoopJobTaskBaseNode
    {
        /// <summary>
        /// Adds no members; a setting added to the job base reaches this class and the Hive class
        /// alike.
        /// </summary>
        public AstHadoopPigTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("HadoopScript")]
    public partial class AstHadoopScriptResourceNode : AstTaskResourceNode
    {
        /// <summary>
        /// A resource node holding only FilePath, which starts at null.
        /// </summary>
        public AstHadoopScriptResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string FilePathDefaultValue = null;
        [AstXNameBinding("FilePath")]
        public string FilePath { get; set; } = FilePathDefaultValue;
    }

    /// <summary>
    /// All is 0, so every DatabaseSelectionMode property in this file, none of which has an
    /// initializer, starts as All.
    /// </summary>
    public enum MaintenancePlanDatabaseSelectionMode
    {
        All,
        System,
        User,
        Specific,
    }

    /// <summary>
    /// Invalid is 0. The index and statistics nodes leave ObjectSelectionMode without an
    /// initializer, so a fresh node holds Invalid until assigned.
    /// </summary>
    public enum MaintenancePlanObjectSelectionMode
    {
        Invalid,
        Table,
        View,
        TableView,
    }

    /// <summary>
    /// Normal is 0, High 1 and Low 2, so the numeric values do not follow rank: comparing Low &gt;
    /// High is true. PriorityDefaultValue is default(...), which is Normal.
    /// </summary>
    public enum SendMailTaskPriority
    {
        Normal,
        High,
        Low,
    }

    /// <summary>
    /// FailTask is 0, so every IfObjectExists property, each defaulting through
    /// default(TransferTaskObjectExistsOption), starts at FailTask.
    /// </summary>
    public enum TransferTaskObjectExistsOption
    {
        FailTask,
        Overwrite,
        Skip,
    }

    /// <summary>
    /// Copy is 0, which makes Copy the value ActionDefaultValue takes.
    /// </summary>
    public enum TransferDatabaseTaskAction
    {
        Copy,
        Move,
    }

    /// <summary>
    /// AllLogins is 0 and is the default for LoginsToTransfer.
    /// </summary>
    public enum TransferLoginsTaskLoginsToTransfer
    {
        AllLogins,
        SelectedLogins,
        AllLoginsFromSelectedDatabases,
    }

    /// <summary>
    /// Replace is 0 and is the default for ExistingData. Append is 1.
    /// </summary>
    public enum TransferSqlServerObjectTaskExistingDataOption
    {
        Replace,
        Append,
    }

    /// <summary>
    /// All is 0, so UpdateTypeDefaultValue equals All.
    /// </summary>
    public enum UpdateStatisticsTaskUpdateType
    {
        All,
        ColumnsOnly,
        IndexesOnly,
    }

    /// <summary>
    /// RC2 is 0, so the message queue node's EncryptionAlgorithm starts at RC2 whether or not
    /// UseEncryption is set.
    /// </summary>
    public enum MessageQueueTaskEncryptionAlgorithm
    {
        RC2,
        RC4,
    }

    /// <summary>
    /// None is 0, and it is what ResultSet holds on a new ExecuteSQL node.
    /// </summary>
    public enum ExecuteSqlResultSet
    {
        None,
        SingleRow,
        Full,
        Xml,
    }

    /// <summary>
    /// Input is 0, and ReturnValue is 3.
    /// </summary>
    public enum Direction
    {
        Input,
        Output,
        InputOutput,
        ReturnValue,
    }

    /// <summary>
    /// Normal is 0 and Hidden is 3.
    /// </summary>
    public enum ExecuteProcessTaskWindowStyle
    {
        Normal,
        Maximized,
        Minimized,
        Hidden,
    }

    /// <summary>
    /// CopyFile is 0 through DeleteDirectoryContent at 9. The file system task's default comes from
    /// default(FileSystemOperation), so the first member listed is the default.
    /// </summary>
    public enum FileSystemOperation
    {
        CopyFile,
        MoveFile,
        DeleteFile,
        RenameFile,
        SetAttributes,
        CreateDirectory,
        CopyDirectory,
        MoveDirectory,
        DeleteDirectory,
        DeleteDirectoryContent,
    }

    /// <summary>
    /// MarkInitialLoadStart is 0 and ResetCdcState is 5. The control task's default is the first
    /// member.
    /// </summary>
    public enum CdcControlOperation
    {
        MarkInitialLoadStart,
        MarkInitialLoadEnd,
        MarkCdcStart,
        GetProcessingRange,
        MarkProcessedRange,
        ResetCdcState,
    }

    /// <summary>
    /// Text is 0 and Parquet is 3.
    /// </summary>
    public enum HadoopFileType
    {
        Text,
        Avro,
        Orc,
        Parquet,
    }

    /// <summary>
    /// None is 0, so every threshold setting on the profile requests starts at None.
    /// </summary>
    public enum ProfileRequestThresholdSetting
    {
        None,
        Specified,
        Exact,
    }

    /// <summary>
    /// FrequentValues is 0 and is what ValueDistributionOption holds on a new request.
    /// </summary>
    public enum ColumnValueDistributionProfileRequestValueDistributionOption
    {
        FrequentValues,
        AllValues,
    }

    /// <summary>
    /// DataTable is 0, so OutputTypeDefaultValue equals DataTable.
    /// </summary>
    public enum WmiDataReaderTaskOutputType
    {
        DataTable,
        PropertyNameAndValue,
        PropertyValue,
    }

    /// <summary>
    /// Auto is 0, so DiffAlgorithmDefaultValue equals Auto.
    /// </summary>
    public enum XmlTaskDiffAlgorithm
    {
        Auto,
        Fast,
        Precise,
    }

    /// <summary>
    /// Validate is 0, so OperationTypeDefaultValue equals Validate.
    /// </summary>
    public enum XmlTaskOperationType
    {
        Validate,
        XSLT,
        XPATH,
        Merge,
        Diff,
        Patch,
    }

    /// <summary>
    /// DTD is 0, so ValidationTypeDefaultValue equals DTD.
    /// </summary>
    public enum XmlTaskValidationType
    {
        DTD,
        XSD,
    }

    /// <summary>
    /// Evaluation is 0, so XPathOperationDefaultValue equals Evaluation.
    /// </summary>
    public enum XmlTaskXPathOperation
    {
        Evaluation,
        NodeList,
        Values,
    }

    /// <summary>
    /// The values run 0 to 8 with no [Flags] attribute, so they cannot be combined bitwise:
    /// IgnoreChildOrder | IgnoreComments is 3, which is IgnorePI. Several options are instead held
    /// as separate entries in the Xml task's DiffOptions collection.
    /// </summary>
    public enum XmlTaskDiffOptions
    {
        None,
        IgnoreChildOrder,
        IgnoreComments,
        IgnorePI,
        IgnoreWhitespace,
        IgnoreNamespaces,
        IgnorePrefixes,
        IgnoreXmlDeclaration,
        IgnoreDtd,
    }

    /// <summary>
    /// Primitive is 0, so ParameterTypeDefaultValue equals Primitive.
    /// </summary>
    public enum WebServiceTaskParameterType
    {
        Primitive,
        Enum,
        Complex,
    }

    [AstXNameBinding("HistoryCleanup")]
    public partial class AstHistoryCleanupTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// The age threshold is two settings read together: OlderThanTimeUnits 4 with
        /// OlderThanTimeUnitType Week describes four weeks. All three Remove... options start true.
        /// </summary>
        public AstHistoryCleanupTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const int OlderThanTimeUnitsDefaultValue = 4;
        [AstXNameBinding("OlderThanTimeUnits")]
        public int OlderThanTimeUnits { get; set; } = OlderThanTimeUnitsDefaultValue;

        /// <summary>
        /// Set by member name to TimeUnit.Week rather than through default(TimeUnit), which would
        /// be Hour. It stays Week even if TimeUnit is reordered.
        /// </summary>
        public const TimeUnit OlderThanTimeUnitTypeDefaultValue = TimeUnit.Week;
        [AstXNameBinding("OlderThanTimeUnitType")]
        public TimeUnit OlderThanTimeUnitType { get; set; } = OlderThanTimeUnitTypeDefaultValue;

        public const bool RemoveBackupRestoreHistoryDefaultValue = true;
        [AstXNameBinding("RemoveBackupRestoreHistory")]
        public bool RemoveBackupRestoreHistory { get; set; } = RemoveBackupRestoreHistoryDefaultValue;

        public const bool RemoveDBMaintenanceHistoryDefaultValue = true;
        [AstXNameBinding("RemoveDBMaintenanceHistory")]
        public bool RemoveDBMaintenanceHistory { get; set; } = RemoveDBMaintenanceHistoryDefaultValue;

        public const bool RemoveSqlAgentHistoryDefaultValue = true;
        [AstXNameBinding("RemoveSqlAgentHistory")]
        public bool RemoveSqlAgentHistory { get; set; } = RemoveSqlAgentHistoryDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;
    }

    [AstXNameBinding("MaintenanceCleanup")]
    public partial class AstMaintenanceCleanupTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Uses the same four-week age pair as the history cleanup node. AgeBased starts true,
        /// FileTypeSelected at Backup and DeleteFromAllBricks at false.
        /// </summary>
        public AstMaintenanceCleanupTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const int OlderThanTimeUnitsDefaultValue = 4;
        [AstXNameBinding("OlderThanTimeUnits")]
        public int OlderThanTimeUnits { get; set; } = OlderThanTimeUnitsDefaultValue;

        public const TimeUnit OlderThanTimeUnitTypeDefaultValue = TimeUnit.Week;
        [AstXNameBinding("OlderThanTimeUnitType")]
        public TimeUnit OlderThanTimeUnitType { get; set; } = OlderThanTimeUnitTypeDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        public const bool AgeBasedDefaultValue = true;
        [AstXNameBinding("AgeBased")]
        public bool AgeBased { get; set; } = AgeBasedDefaultValue;

        [AstXNameBinding("FileTypeSelected")]
        public MaintenanceCleanupTaskFileType FileTypeSelected { get; set; }

        public const bool DeleteFromAllBricksDefaultValue = false;
        [AstXNameBinding("DeleteFromAllBricks")]
        public bool DeleteFromAllBricks { get; set; } = DeleteFromAllBricksDefaultValue;

        /// <summary>
        /// Typed as AstTaskResourceNode, so the Folder resource node declared next can be assigned,
        /// since it derives from that type.
        /// </summary>
        [AstXNameBinding("FileResource")]
        public AstTaskResourceNode FileResource { get; set; }
    }

    [AstXNameBinding("Folder")]
    public partial class AstMaintenanceCleanupFolderTaskResourceNode : AstTaskResourceNode
    {
        /// <summary>
        /// Folder and FileExtension start at null and IncludeFirstLevelSubfolders at false; none of
        /// them has a default constant.
        /// </summary>
        public AstMaintenanceCleanupFolderTaskResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Folder")]
        public string Folder { get; set; }

        [AstXNameBinding("FileExtension")]
        public string FileExtension { get; set; }

        [AstXNameBinding("IncludeFirstLevelSubfolders")]
        public bool IncludeFirstLevelSubfolders { get; set; }
    }

    [AstXNameBinding("MessageQueue")]
    public partial class AstMessageQueueTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Every option starts off or empty: the bools at false, ReceiveMessageTimeout at 0,
        /// EncryptionAlgorithm at RC2 and StringCompareType at None. SendMessage and ReceiveMessage
        /// are resource nodes that start at null.
        /// </summary>
        public AstMessageQueueTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("MsmqConnectionName")]
        public AstMsmqConnectionNode MsmqConnection { get; set; }

        public const bool DataFileOverWritableDefaultValue = false;
        [AstXNameBinding("DataFileOverWritable")]
        public bool DataFileOverWritable { get; set; } = DataFileOverWritableDefaultValue;

        public const MessageQueueTaskEncryptionAlgorithm EncryptionAlgorithmDefaultValue = default(MessageQueueTaskEncryptionAlgorithm);
        [AstXNameBinding("EncryptionAlgorithm")]
        public MessageQueueTaskEncryptionAlgorithm EncryptionAlgorithm { get; set; } = EncryptionAlgorithmDefaultValue;

        public const bool ErrorIfMessageTimeoutDefaultValue = false;
        [AstXNameBinding("ErrorIfMessageTimeout")]
        public bool ErrorIfMessageTimeout { get; set; } = ErrorIfMessageTimeoutDefaultValue;

        /// <summary>
        /// A long rather than an int, defaulting to 0 through its constant.
        /// </summary>
        public const long ReceiveMessageTimeoutDefaultValue = 0;
        [AstXNameBinding("ReceiveMessageTimeout")]
        public long ReceiveMessageTimeout { get; set; } = ReceiveMessageTimeoutDefaultValue;

        public const bool RemoveFromQueueDefaultValue = false;
        [AstXNameBinding("RemoveFromQueue")]
        public bool RemoveFromQueue { get; set; } = RemoveFromQueueDefaultValue;

        [AstXNameBinding("StringCompareType")]
        public MessageQueueTaskStringCompareType StringCompareType { get; set; }

        /// <summary>
        /// StringCompareValue starts at null whatever StringCompareType holds.
        /// </summary>
        public const string StringCompareValueDefaultValue = null;
        [AstXNameBinding("StringCompareValue")]
        public string StringCompareValue { get; set; } = StringCompareValueDefaultValue;

        public const bool Use2000FormatDefaultValue = false;
        [AstXNameBinding("Use2000Format")]
        public bool Use2000Format { get; set; } = Use2000FormatDefaultValue;

        public const bool UseEncryptionDefaultValue = false;
        [AstXNameBinding("UseEncryption")]
        public bool UseEncryption { get; set; } = UseEncryptionDefaultValue;

        public const string ReceiveMessageFromPackageFilterDefaultValue = null;
        [AstXNameBinding("ReceiveMessageFromPackageFilter")]
        public string ReceiveMessageFromPackageFilter { get; set; } = ReceiveMessageFromPackageFilterDefaultValue;

        [AstXNameBinding("SendMessage")]
        public AstTaskResourceNode SendMessage { get; set; }

        [AstXNameBinding("ReceiveMessage")]
        public AstTaskResourceNode ReceiveMessage { get; set; }
    }

    [AstXNameBinding("NotifyOperator")]
    public partial class AstNotifyOperatorTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Subject and Message start at null and ServerVersion at 9. The recipients go in
        /// OperatorsToNotify, whose binding name is Operator.
        /// </summary>
        public AstNotifyOperatorTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const string SubjectDefaultValue = null;
        [AstXNameBinding("Subject")]
        public string Subject { get; set; } = SubjectDefaultValue;

        public const string MessageDefaultValue = null;
        [AstXNameBinding("Message")]
        public string Message { get; set; } = MessageDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        [AstXNameBinding("Operator")]
        public VulcanCollection<string> OperatorsToNotify { get; private set; }
    }

    [AstXNameBinding("RebuildIndex")]
    public partial class AstRebuildIndexTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Several options start true: ReindexWithOriginalAmount and SkipUnsupported.
        /// ReindexPercentage starts at 10, and ObjectSelectionMode at Invalid because it has no
        /// initializer.
        /// </summary>
        public AstRebuildIndexTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const bool KeepOnlineDefaultValue = false;
        [AstXNameBinding("KeepOnline")]
        public bool KeepOnline { get; set; } = KeepOnlineDefaultValue;

        public const bool SortInTempDBDefaultValue = false;
        [AstXNameBinding("SortInTempDB")]
        public bool SortInTempDB { get; set; } = SortInTempDBDefaultValue;

        public const bool IgnoreDatabasesInNotOnlineStateDefaultValue = false;
        [AstXNameBinding("IgnoreDatabasesInNotOnlineState")]
        public bool IgnoreDatabasesInNotOnlineState { get; set; } = IgnoreDatabasesInNotOnlineStateDefaultValue;

        /// <summary>
        /// ReindexPercentage starts at 10 through its constant, while ReindexWithOriginalAmount
        /// starts true.
        /// </summary>
        public const int ReindexPercentageDefaultValue = 10;
        [AstXNameBinding("ReindexPercentage")]
        public int ReindexPercentage { get; set; } = ReindexPercentageDefaultValue;

        public const bool ReindexWithOriginalAmountDefaultValue = true;
        [AstXNameBinding("ReindexWithOriginalAmount")]
        public bool ReindexWithOriginalAmount { get; set; } = ReindexWithOriginalAmountDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        public const bool SkipUnsupportedDefaultValue = true;
        [AstXNameBinding("SkipUnsupported")]
        public bool SkipUnsupported { get; set; } = SkipUnsupportedDefaultValue;

        [AstXNameBinding("DatabaseSelectionMode")]
        public MaintenancePlanDatabaseSelectionMode DatabaseSelectionMode { get; set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }

        /// <summary>
        /// No initializer, so ObjectSelectionMode starts at Invalid, the zero member, while
        /// DatabaseSelectionMode starts at All.
        /// </summary>
        [AstXNameBinding("ObjectSelectionMode")]
        public MaintenancePlanObjectSelectionMode ObjectSelectionMode { get; set; }

        [AstXNameBinding("Object")]
        public VulcanCollection<string> Objects { get; private set; }
    }

    [AstXNameBinding("ReorganizeIndex")]
    public partial class AstReorganizeIndexTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// CompactLargeObjects starts true. Database and object selection work as on the rebuild
        /// node: All and Invalid at the start, with private-setter collections.
        /// </summary>
        public AstReorganizeIndexTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const bool CompactLargeObjectsDefaultValue = true;
        [AstXNameBinding("CompactLargeObjects")]
        public bool CompactLargeObjects { get; set; } = CompactLargeObjectsDefaultValue;

        public const bool IgnoreDatabasesInNotOnlineStateDefaultValue = false;
        [AstXNameBinding("IgnoreDatabasesInNotOnlineState")]
        public bool IgnoreDatabasesInNotOnlineState { get; set; } = IgnoreDatabasesInNotOnlineStateDefaultValue;

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        [AstXNameBinding("DatabaseSelectionMode")]
        public MaintenancePlanDatabaseSelectionMode DatabaseSelectionMode { get; set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }

        [AstXNameBinding("ObjectSelectionMode")]
        public MaintenancePlanObjectSelectionMode ObjectSelectionMode { get; set; }

        [AstXNameBinding("Object")]
        public VulcanCollection<string> Objects { get; private set; }
    }

    [AstXNameBinding("SendMail")]
    public partial class AstSendMailTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Every address line and the subject start at null, and Priority at Normal. Source and
        /// each attachment are resource nodes.
        /// </summary>
        public AstSendMailTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SmtpConnectionName")]
        public AstSmtpConnectionNode SmtpConnection { get; set; }

        public const string FromLineDefaultValue = null;
        [AstXNameBinding("FromLine")]
        public string FromLine { get; set; } = FromLineDefaultValue;

        public const string ToLineDefaultValue = null;
        [AstXNameBinding("ToLine")]
        public string ToLine { get; set; } = ToLineDefaultValue;

        public const string CCLineDefaultValue = null;
        [AstXNameBinding("CCLine")]
        public string CCLine { get; set; } = CCLineDefaultValue;

        public const string BccLineDefaultValue = null;
        [AstXNameBinding("BccLine")]
        public string BccLine { get; set; } = BccLineDefaultValue;

        public const string SubjectDefaultValue = null;
        [AstXNameBinding("Subject")]
        public string Subject { get; set; } = SubjectDefaultValue;

        public const SendMailTaskPriority PriorityDefaultValue = default(SendMailTaskPriority);
        [AstXNameBinding("Priority")]
        public SendMailTaskPriority Priority { get; set; } = PriorityDefaultValue;

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }

        /// <summary>
        /// Attachments are AstTaskResourceNode entries, so each can be a different resource
        /// subclass. The setter is private.
        /// </summary>
        [AstXNameBinding("FileAttachment")]
        public VulcanCollection<AstTaskResourceNode> FileAttachments { get; private set; }
    }

    [AstXNameBinding("ShrinkDatabase")]
    public partial class AstShrinkDatabaseTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// DatabaseSizeLimit starts at 50 and FreeSpacePercentLimit at 10. ReturnFreedSpaceToDB has
        /// no constant and starts at false.
        /// </summary>
        public AstShrinkDatabaseTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const int DatabaseSizeLimitDefaultValue = 50;
        [AstXNameBinding("DatabaseSizeLimit")]
        public int DatabaseSizeLimit { get; set; } = DatabaseSizeLimitDefaultValue;

        public const int FreeSpacePercentLimitDefaultValue = 10;
        [AstXNameBinding("FreeSpacePercentLimit")]
        public int FreeSpacePercentLimit { get; set; } = FreeSpacePercentLimitDefaultValue;

        public const bool IgnoreDatabasesInNotOnlineStateDefaultValue = false;
        [AstXNameBinding("IgnoreDatabasesInNotOnlineState")]
        public bool IgnoreDatabasesInNotOnlineState { get; set; } = IgnoreDatabasesInNotOnlineStateDefaultValue;

        [AstXNameBinding("ReturnFreedSpaceToDB")]
        public bool ReturnFreedSpaceToDB { get; set; }

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        [AstXNameBinding("DatabaseSelectionMode")]
        public MaintenancePlanDatabaseSelectionMode DatabaseSelectionMode { get; set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }
    }

    [AstXNameBinding("TransferDatabase")]
    public partial class AstTransferDatabaseTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Both connections are SQL Server management connection nodes. Action starts at Copy, and
        /// TakeDatabaseOffline, which has no constant, starts at false.
        /// </summary>
        public AstTransferDatabaseTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceConnectionName")]
        public AstSqlServerManagementConnectionNode SourceConnection { get; set; }

        [AstXNameBinding("DestinationConnectionName")]
        public AstSqlServerManagementConnectionNode DestinationConnection { get; set; }

        public const TransferDatabaseTaskAction ActionDefaultValue = default(TransferDatabaseTaskAction);
        [AstXNameBinding("Action")]
        public TransferDatabaseTaskAction Action { get; set; } = ActionDefaultValue;

        public const bool DestinationOverwriteDefaultValue = false;
        [AstXNameBinding("DestinationOverwrite")]
        public bool DestinationOverwrite { get; set; } = DestinationOverwriteDefaultValue;

        [AstXNameBinding("TakeDatabaseOffline")]
        public bool TakeDatabaseOffline { get; set; }

        public const bool ReattachSourceDatabaseDefaultValue = false;
        [AstXNameBinding("ReattachSourceDatabase")]
        public bool ReattachSourceDatabase { get; set; } = ReattachSourceDatabaseDefaultValue;

        public const string SourceDatabaseNameDefaultValue = null;
        [AstXNameBinding("SourceDatabaseName")]
        public string SourceDatabaseName { get; set; } = SourceDatabaseNameDefaultValue;

        public const string DestinationDatabaseNameDefaultValue = null;
        [AstXNameBinding("DestinationDatabaseName")]
        public string DestinationDatabaseName { get; set; } = DestinationDatabaseNameDefaultValue;

        /// <summary>
        /// SourceDatabaseFiles and DestinationDatabaseFiles both carry the binding name
        /// DatabaseFile and hold the same node type. The property, not the binding name, tells the
        /// two lists apart.
        /// </summary>
        [AstXNameBinding("DatabaseFile")]
        public VulcanCollection<AstTransferDatabaseFileNode> SourceDatabaseFiles { get; private set; }

        [AstXNameBinding("DatabaseFile")]
        public VulcanCollection<AstTransferDatabaseFileNode> DestinationDatabaseFiles { get; private set; }
    }

    [AstXNameBinding("DatabaseFile")]
    public partial class AstTransferDatabaseFileNode : AstNode
    {
        /// <summary>
        /// Describes one file by File, Folder and NetworkShare strings, all of which start at null.
        /// </summary>
        public AstTransferDatabaseFileNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("File")]
        public string File { get; set; }

        [AstXNameBinding("Folder")]
        public string Folder { get; set; }

        [AstXNameBinding("NetworkShare")]
        public string NetworkShare { get; set; }
    }

    [AstXNameBinding("TransferErrorMessages")]
    public partial class AstTransferErrorMessagesTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// IfObjectExists starts at FailTask. ErrorMessages and ErrorMessageLanguages are two
        /// separate string collections with private setters.
        /// </summary>
        public AstTransferErrorMessagesTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceConnectionName")]
        public AstSqlServerManagementConnectionNode SourceConnection { get; set; }

        [AstXNameBinding("DestinationConnectionName")]
        public AstSqlServerManagementConnectionNode DestinationConnection { get; set; }

        public const TransferTaskObjectExistsOption IfObjectExistsDefaultValue = default(TransferTaskObjectExistsOption);
        [AstXNameBinding("IfObjectExists")]
        public TransferTaskObjectExistsOption IfObjectExists { get; set; } = IfObjectExistsDefaultValue;

        [AstXNameBinding("ErrorMessage")]
        public VulcanCollection<string> ErrorMessages { get; private set; }

        [AstXNameBinding("ErrorMessageLanguage")]
        public VulcanCollection<string> ErrorMessageLanguages { get; private set; }
    }

    [AstXNameBinding("TransferJobs")]
    public partial class AstTransferJobsTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// EnableJobsAtDestination starts at false and IfObjectExists at FailTask. Jobs are plain
        /// strings.
        /// </summary>
        public AstTransferJobsTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceConnectionName")]
        public AstSqlServerManagementConnectionNode SourceConnection { get; set; }

        [AstXNameBinding("DestinationConnectionName")]
        public AstSqlServerManagementConnectionNode DestinationConnection { get; set; }

        public const bool EnableJobsAtDestinationDefaultValue = false;
        [AstXNameBinding("EnableJobsAtDestination")]
        public bool EnableJobsAtDestination { get; set; } = EnableJobsAtDestinationDefaultValue;

        public const TransferTaskObjectExistsOption IfObjectExistsDefaultValue = default(TransferTaskObjectExistsOption);
        [AstXNameBinding("IfObjectExists")]
        public TransferTaskObjectExistsOption IfObjectExists { get; set; } = IfObjectExistsDefaultValue;

        [AstXNameBinding("Job")]
        public VulcanCollection<string> Jobs { get; private set; }
    }

    [AstXNameBinding("TransferLogins")]
    public partial class AstTransferLoginsTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// CopySids starts at false, IfObjectExists at FailTask and LoginsToTransfer at AllLogins.
        /// Logins and Databases are both held as string collections.
        /// </summary>
        public AstTransferLoginsTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceConnectionName")]
        public AstSqlServerManagementConnectionNode SourceConnection { get; set; }

        [AstXNameBinding("DestinationConnectionName")]
        public AstSqlServerManagementConnectionNode DestinationConnection { get; set; }

        public const bool CopySidsDefaultValue = false;
        [AstXNameBinding("CopySids")]
        public bool CopySids { get; set; } = CopySidsDefaultValue;

        public const TransferTaskObjectExistsOption IfObjectExistsDefaultValue = default(TransferTaskObjectExistsOption);
        [AstXNameBinding("IfObjectExists")]
        public TransferTaskObjectExistsOption IfObjectExists { get; set; } = IfObjectExistsDefaultValue;

        public const TransferLoginsTaskLoginsToTransfer LoginsToTransferDefaultValue = default(TransferLoginsTaskLoginsToTransfer);
        [AstXNameBinding("LoginsToTransfer")]
        public TransferLoginsTaskLoginsToTransfer LoginsToTransfer { get; set; } = LoginsToTransferDefaultValue;

        [AstXNameBinding("Login")]
        public VulcanCollection<string> Logins { get; private set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }
    }

    [AstXNameBinding("TransferMasterStoredProcedures")]
    public partial class AstTransferMasterStoredProceduresTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// IfObjectExists starts at FailTask, and the procedures are listed as plain strings.
        /// </summary>
        public AstTransferMasterStoredProceduresTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceConnectionName")]
        public AstSqlServerManagementConnectionNode SourceConnection { get; set; }

        [AstXNameBinding("DestinationConnectionName")]
        public AstSqlServerManagementConnectionNode DestinationConnection { get; set; }

        public const TransferTaskObjectExistsOption IfObjectExistsDefaultValue = default(TransferTaskObjectExistsOption);
        [AstXNameBinding("IfObjectExists")]
        public TransferTaskObjectExistsOption IfObjectExists { get; set; } = IfObjectExistsDefaultValue;

        [AstXNameBinding("StoredProcedure")]
        public VulcanCollection<string> StoredProcedures { get; private set; }
    }

    [AstXNameBinding("TransferSqlServerObjects")]
    public partial class AstTransferSqlServerObjectsTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Every Copy... and option bool starts false through its own constant, and ExistingData
        /// starts at Replace. Selected object names go into the sixteen string collections at the
        /// end.
        /// </summary>
        public AstTransferSqlServerObjectsTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceConnectionName")]
        public AstSqlServerManagementConnectionNode SourceConnection { get; set; }

        [AstXNameBinding("DestinationConnectionName")]
        public AstSqlServerManagementConnectionNode DestinationConnection { get; set; }

        public const string SourceDatabaseDefaultValue = null;
        [AstXNameBinding("SourceDatabase")]
        public string SourceDatabase { get; set; } = SourceDatabaseDefaultValue;

        public const string DestinationDatabaseDefaultValue = null;
        [AstXNameBinding("DestinationDatabase")]
        public string DestinationDatabase { get; set; } = DestinationDatabaseDefaultValue;

        public const TransferSqlServerObjectTaskExistingDataOption ExistingDataDefaultValue = default(TransferSqlServerObjectTaskExistingDataOption);
        [AstXNameBinding("ExistingData")]
        public TransferSqlServerObjectTaskExistingDataOption ExistingData { get; set; } = ExistingDataDefaultValue;

        public const bool CopyAllDefaultsDefaultValue = false;
        [AstXNameBinding("CopyAllDefaults")]
        public bool CopyAllDefaults { get; set; } = CopyAllDefaultsDefaultValue;

        public const bool CopyAllDriObjectsDefaultValue = false;
        [AstXNameBinding("CopyAllDriObjects")]
        public bool CopyAllDriObjects { get; set; } = CopyAllDriObjectsDefaultValue;

        public const bool CopyAllObjectsDefaultValue = false;
        [AstXNameBinding("CopyAllObjects")]
        public bool CopyAllObjects { get; set; } = CopyAllObjectsDefaultValue;

        public const bool CopyAllPartitionFunctionsDefaultValue = false;
        [AstXNameBinding("CopyAllPartitionFunctions")]
        public bool CopyAllPartitionFunctions { get; set; } = CopyAllPartitionFunctionsDefaultValue;

        public const bool CopyAllPartitionSchemesDefaultValue = false;
        [AstXNameBinding("CopyAllPartitionSchemes")]
        public bool CopyAllPartitionSchemes { get; set; } = CopyAllPartitionSchemesDefaultValue;

        public const bool CopyAllRulesDefaultValue = false;
        [AstXNameBinding("CopyAllRules")]
        public bool CopyAllRules { get; set; } = CopyAllRulesDefaultValue;

        public const bool CopyAllSchemasDefaultValue = false;
        [AstXNameBinding("CopyAllSchemas")]
        public bool CopyAllSchemas { get; set; } = CopyAllSchemasDefaultValue;

        public const bool CopyAllSqlAssembliesDefaultValue = false;
        [AstXNameBinding("CopyAllSqlAssemblies")]
        public bool CopyAllSqlAssemblies { get; set; } = CopyAllSqlAssembliesDefaultValue;

        public const bool CopyAllStoredProceduresDefaultValue = false;
        [AstXNameBinding("CopyAllStoredProcedures")]
        public bool CopyAllStoredProcedures { get; set; } = CopyAllStoredProceduresDefaultValue;

        public const bool CopyAllTablesDefaultValue = false;
        [AstXNameBinding("CopyAllTables")]
        public bool CopyAllTables { get; set; } = CopyAllTablesDefaultValue;

        public const bool CopyAllUserDefinedAggregatesDefaultValue = false;
        [AstXNameBinding("CopyAllUserDefinedAggregates")]
        public bool CopyAllUserDefinedAggregates { get; set; } = CopyAllUserDefinedAggregatesDefaultValue;

        public const bool CopyAllUserDefinedDataTypesDefaultValue = false;
        [AstXNameBinding("CopyAllUserDefinedDataTypes")]
        public bool CopyAllUserDefinedDataTypes { get; set; } = CopyAllUserDefinedDataTypesDefaultValue;

        public const bool CopyAllUserDefinedFunctionsDefaultValue = false;
        [AstXNameBinding("CopyAllUserDefinedFunctions")]
        public bool CopyAllUserDefinedFunctions { get; set; } = CopyAllUserDefinedFunctionsDefaultValue;

        public const bool CopyAllUserDefinedTypesDefaultValue = false;
        [AstXNameBinding("CopyAllUserDefinedTypes")]
        public bool CopyAllUserDefinedTypes { get; set; } = CopyAllUserDefinedTypesDefaultValue;

        public const bool CopyAllViewsDefaultValue = false;
        [AstXNameBinding("CopyAllViews")]
        public bool CopyAllViews { get; set; } = CopyAllViewsDefaultValue;

        public const bool CopyAllXmlSchemaCollectionsDefaultValue = false;
        [AstXNameBinding("CopyAllXmlSchemaCollections")]
        public bool CopyAllXmlSchemaCollections { get; set; } = CopyAllXmlSchemaCollectionsDefaultValue;

        public const bool CopyDataDefaultValue = false;
        [AstXNameBinding("CopyData")]
        public bool CopyData { get; set; } = CopyDataDefaultValue;

        public const bool CopyDatabaseRolesDefaultValue = false;
        [AstXNameBinding("CopyDatabaseRoles")]
        public bool CopyDatabaseRoles { get; set; } = CopyDatabaseRolesDefaultValue;

        public const bool CopyDatabaseUsersDefaultValue = false;
        [AstXNameBinding("CopyDatabaseUsers")]
        public bool CopyDatabaseUsers { get; set; } = CopyDatabaseUsersDefaultValue;

        public const bool CopyForeignKeysDefaultValue = false;
        [AstXNameBinding("CopyForeignKeys")]
        public bool CopyForeignKeys { get; set; } = CopyForeignKeysDefaultValue;

        public const bool CopyFullTextIndexesDefaultValue = false;
        [AstXNameBinding("CopyFullTextIndexes")]
        public bool CopyFullTextIndexes { get; set; } = CopyFullTextIndexesDefaultValue;

        public const bool CopyIndexesDefaultValue = false;
        [AstXNameBinding("CopyIndexes")]
        public bool CopyIndexes { get; set; } = CopyIndexesDefaultValue;

        public const bool CopyObjectLevelPermissionsDefaultValue = false;
        [AstXNameBinding("CopyObjectLevelPermissions")]
        public bool CopyObjectLevelPermissions { get; set; } = CopyObjectLevelPermissionsDefaultValue;

        public const bool CopyPrimaryKeysDefaultValue = false;
        [AstXNameBinding("CopyPrimaryKeys")]
        public bool CopyPrimaryKeys { get; set; } = CopyPrimaryKeysDefaultValue;

        public const bool CopySchemaDefaultValue = false;
        [AstXNameBinding("CopySchema")]
        public bool CopySchema { get; set; } = CopySchemaDefaultValue;

        public const bool CopySqlServerLoginsDefaultValue = false;
        [AstXNameBinding("CopySqlServerLogins")]
        public bool CopySqlServerLogins { get; set; } = CopySqlServerLoginsDefaultValue;

        public const bool CopyTriggersDefaultValue = false;
        [AstXNameBinding("CopyTriggers")]
        public bool CopyTriggers { get; set; } = CopyTriggersDefaultValue;

        public const bool DropObjectsFirstDefaultValue = false;
        [AstXNameBinding("DropObjectsFirst")]
        public bool DropObjectsFirst { get; set; } = DropObjectsFirstDefaultValue;

        public const bool GenerateScriptsInUnicodeDefaultValue = false;
        [AstXNameBinding("GenerateScriptsInUnicode")]
        public bool GenerateScriptsInUnicode { get; set; } = GenerateScriptsInUnicodeDefaultValue;

        public const bool IncludeDependentObjectsDefaultValue = false;
        [AstXNameBinding("IncludeDependentObjects")]
        public bool IncludeDependentObjects { get; set; } = IncludeDependentObjectsDefaultValue;

        public const bool IncludeExtendedPropertiesDefaultValue = false;
        [AstXNameBinding("IncludeExtendedProperties")]
        public bool IncludeExtendedProperties { get; set; } = IncludeExtendedPropertiesDefaultValue;

        public const bool UseCollationDefaultValue = false;
        [AstXNameBinding("UseCollation")]
        public bool UseCollation { get; set; } = UseCollationDefaultValue;

        public const bool SourceTranslateCharDefaultValue = false;
        [AstXNameBinding("SourceTranslateChar")]
        public bool SourceTranslateChar { get; set; } = SourceTranslateCharDefaultValue;

        public const bool DestinationTranslateCharDefaultValue = false;
        [AstXNameBinding("DestinationTranslateChar")]
        public bool DestinationTranslateChar { get; set; } = DestinationTranslateCharDefaultValue;

        /// <summary>
        /// This and the fifteen collections after it all carry the binding name Item. Each object
        /// kind is kept apart only by which property holds it.
        /// </summary>
        [AstXNameBinding("Item")]
        public VulcanCollection<string> Defaults { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> Logins { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> PartitionFunctions { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> PartitionSchemes { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> Rules { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> Schemas { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> SqlAssemblies { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> StoredProcedures { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> Tables { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> UserDefinedAggregates { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> UserDefinedDataTypes { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> UserDefinedFunctions { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> UserDefinedTypes { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> Users { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> Views { get; private set; }

        [AstXNameBinding("Item")]
        public VulcanCollection<string> XmlSchemaCollections { get; private set; }
    }

    [AstXNameBinding("UpdateStatistics")]
    public partial class AstUpdateStatisticsTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// UpdateSampleValue starts at 50, UpdateType at All and UpdateScanType at FullScan.
        /// ObjectSelectionMode starts at Invalid because it has no initializer.
        /// </summary>
        public AstUpdateStatisticsTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAdoNetConnectionNode Connection { get; set; }

        public const bool IgnoreDatabasesInNotOnlineStateDefaultValue = false;
        [AstXNameBinding("IgnoreDatabasesInNotOnlineState")]
        public bool IgnoreDatabasesInNotOnlineState { get; set; } = IgnoreDatabasesInNotOnlineStateDefaultValue;

        public const int UpdateSampleValueDefaultValue = 50;
        [AstXNameBinding("UpdateSampleValue")]
        public int UpdateSampleValue { get; set; } = UpdateSampleValueDefaultValue;

        public const UpdateStatisticsTaskUpdateType UpdateTypeDefaultValue = default(UpdateStatisticsTaskUpdateType);
        [AstXNameBinding("UpdateType")]
        public UpdateStatisticsTaskUpdateType UpdateType { get; set; } = UpdateTypeDefaultValue;

        [AstXNameBinding("UpdateScanType")]
        public UpdateStatisticsTaskScanType UpdateScanType { get; set; }

        public const int ServerVersionDefaultValue = 9;
        [AstXNameBinding("ServerVersion")]
        public int ServerVersion { get; set; } = ServerVersionDefaultValue;

        [AstXNameBinding("DatabaseSelectionMode")]
        public MaintenancePlanDatabaseSelectionMode DatabaseSelectionMode { get; set; }

        [AstXNameBinding("Database")]
        public VulcanCollection<string> Databases { get; private set; }

        [AstXNameBinding("ObjectSelectionMode")]
        public MaintenancePlanObjectSelectionMode ObjectSelectionMode { get; set; }

        [AstXNameBinding("Object")]
        public VulcanCollection<string> Objects { get; private set; }
    }

    [AstXNameBinding("WebService")]
    public partial class AstWebServiceTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// OverwriteWsdlFile starts at false and ServiceName at null. WebMethod has no constant and
        /// also starts at null.
        /// </summary>
        public AstWebServiceTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("HttpConnectionName")]
        public AstHttpConnectionNode HttpConnection { get; set; }

        public const bool OverwriteWsdlFileDefaultValue = false;
        [AstXNameBinding("OverwriteWsdlFile")]
        public bool OverwriteWsdlFile { get; set; } = OverwriteWsdlFileDefaultValue;

        public const string ServiceNameDefaultValue = null;
        [AstXNameBinding("ServiceName")]
        public string ServiceName { get; set; } = ServiceNameDefaultValue;

        [AstXNameBinding("WebMethod")]
        public string WebMethod { get; set; }

        [AstXNameBinding("WsdlFile")]
        public AstTaskResourceNode WsdlFile { get; set; }

        [AstXNameBinding("Destination")]
        public AstTaskResourceNode Destination { get; set; }

        /// <summary>
        /// Holds the parameter node declared next. The setter is private, so entries are added in
        /// place.
        /// </summary>
        [AstXNameBinding("Parameter")]
        public VulcanCollection<AstWebServiceParameterNode> Parameters { get; private set; }
    }

    [AstXNameBinding("Parameter")]
    public partial class AstWebServiceParameterNode : AstNode
    {
        /// <summary>
        /// Both Value and Variable are present and start at null. DataType starts at AnsiString and
        /// ParameterType at Primitive.
        /// </summary>
        public AstWebServiceParameterNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; }

        public const WebServiceTaskParameterType ParameterTypeDefaultValue = default(WebServiceTaskParameterType);
        [AstXNameBinding("ParameterType")]
        public WebServiceTaskParameterType ParameterType { get; set; } = ParameterTypeDefaultValue;

        [AstXNameBinding("Value")]
        public string Value { get; set; }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    [AstXNameBinding("WmiDataReader")]
    public partial class AstWmiDataReaderTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// OutputType starts at DataTable and OverwriteDestination at false. Source and Destination
        /// are resource nodes.
        /// </summary>
        public AstWmiDataReaderTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("WmiConnectionName")]
        public AstWmiConnectionNode WmiConnection { get; set; }

        public const WmiDataReaderTaskOutputType OutputTypeDefaultValue = default(WmiDataReaderTaskOutputType);
        [AstXNameBinding("OutputType")]
        public WmiDataReaderTaskOutputType OutputType { get; set; } = OutputTypeDefaultValue;

        public const bool OverwriteDestinationDefaultValue = false;
        [AstXNameBinding("OverwriteDestination")]
        public bool OverwriteDestination { get; set; } = OverwriteDestinationDefaultValue;

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }

        [AstXNameBinding("Destination")]
        public AstTaskResourceNode Destination { get; set; }
    }

    [AstXNameBinding("WmiEventWatcher")]
    public partial class AstWmiEventWatcherTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// NumberOfEvents starts at 1 and Timeout at 0. The four action settings have no
        /// initializers, so each starts at ReturnWithSuccess, the zero member of its enum.
        /// </summary>
        public AstWmiEventWatcherTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("WmiConnectionName")]
        public AstWmiConnectionNode WmiConnection { get; set; }

        [AstXNameBinding("ActionAtEvent")]
        public SsisWmiEventWatcherActionAtEvent ActionAtEvent { get; set; }

        [AstXNameBinding("ActionAtTimeout")]
        public SsisWmiEventWatcherActionAtTimeout ActionAtTimeout { get; set; }

        [AstXNameBinding("AfterEvent")]
        public SsisWmiEventWatcherAfterEvent AfterEvent { get; set; }

        /// <summary>
        /// Typed on the AfterEvent enum, not a timeout-specific one, so its choices include
        /// DiscardEventAndContinueWatching.
        /// </summary>
        [AstXNameBinding("AfterTimeout")]
        public SsisWmiEventWatcherAfterEvent AfterTimeout { get; set; }

        public const int NumberOfEventsDefaultValue = 1;
        [AstXNameBinding("NumberOfEvents")]
        public int NumberOfEvents { get; set; } = NumberOfEventsDefaultValue;

        public const int TimeoutDefaultValue = 0;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }
    }

    [AstXNameBinding("Xml")]
    public partial class AstXmlTaskNode : AstTaskBaseNode
    {
        /// <summary>
        /// Every option starts at the zero member or false: OperationType Validate, DiffAlgorithm
        /// Auto, ValidationType DTD, XPathOperation Evaluation. The five resource nodes start at
        /// null.
        /// </summary>
        public AstXmlTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const XmlTaskOperationType OperationTypeDefaultValue = default(XmlTaskOperationType);
        [AstXNameBinding("OperationType")]
        public XmlTaskOperationType OperationType { get; set; } = OperationTypeDefaultValue;

        public const XmlTaskDiffAlgorithm DiffAlgorithmDefaultValue = default(XmlTaskDiffAlgorithm);
        [AstXNameBinding("DiffAlgorithm")]
        public XmlTaskDiffAlgorithm DiffAlgorithm { get; set; } = DiffAlgorithmDefaultValue;

        public const bool FailOnDifferenceDefaultValue = false;
        [AstXNameBinding("FailOnDifference")]
        public bool FailOnDifference { get; set; } = FailOnDifferenceDefaultValue;

        public const bool FailOnValidationFailDefaultValue = false;
        [AstXNameBinding("FailOnValidationFail")]
        public bool FailOnValidationFail { get; set; } = FailOnValidationFailDefaultValue;

        public const bool OverwriteDestinationDefaultValue = false;
        [AstXNameBinding("OverwriteDestination")]
        public bool OverwriteDestination { get; set; } = OverwriteDestinationDefaultValue;

        public const bool PutResultInOneNodeDefaultValue = false;
        [AstXNameBinding("PutResultInOneNode")]
        public bool PutResultInOneNode { get; set; } = PutResultInOneNodeDefaultValue;

        public const bool SaveOperationResultDefaultValue = false;
        [AstXNameBinding("SaveOperationResult")]
        public bool SaveOperationResult { get; set; } = SaveOperationResultDefaultValue;

        public const XmlTaskValidationType ValidationTypeDefaultValue = default(XmlTaskValidationType);
        [AstXNameBinding("ValidationType")]
        public XmlTaskValidationType ValidationType { get; set; } = ValidationTypeDefaultValue;

        public const XmlTaskXPathOperation XPathOperationDefaultValue = default(XmlTaskXPathOperation);
        [AstXNameBinding("XPathOperation")]
        public XmlTaskXPathOperation XPathOperation { get; set; } = XPathOperationDefaultValue;

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }

        [AstXNameBinding("SecondOperand")]
        public AstTaskResourceNode SecondOperand { get; set; }

        [AstXNameBinding("Destination")]
        public AstTaskResourceNode Destination { get; set; }

        [AstXNameBinding("MergeXPathSource")]
        public AstTaskResourceNode MergeXPathSource { get; set; }

        [AstXNameBinding("DiffGramDestination")]
        public AstTaskResourceNode DiffGramDestination { get; set; }

        /// <summary>
        /// Holds several non-flag options as separate entries. The setter is private.
        /// </summary>
        [AstXNameBinding("DiffOption")]
        public VulcanCollection<XmlTaskDiffOptions> DiffOptions { get; private set; }
    }

    /// <summary>
    /// Has the same two members as the timeout enum below, but the two are distinct types, so a
    /// value of one cannot be assigned to the other without a cast.
    /// </summary>
    public enum SsisWmiEventWatcherActionAtEvent
    {
        ReturnWithSuccess,
        ReturnWithError,
    }

    public enum SsisWmiEventWatcherActionAtTimeout
    {
        ReturnWithSuccess,
        ReturnWithError,
    }

    /// <summary>
    /// Adds DiscardEventAndContinueWatching as 2. Both AfterEvent and AfterTimeout use this type.
    /// </summary>
    public enum SsisWmiEventWatcherAfterEvent
    {
        ReturnWithSuccess,
        ReturnWithError,
        DiscardEventAndContinueWatching,
    }

    /// <summary>
    /// FullyQualified is 0, which is what RetrieveFileNameFormat holds on a new file loop.
    /// </summary>
    public enum ForEachFileLoopRetrieveFileNameFormat
    {
        FullyQualified,
        NameAndExtension,
        NameOnly,
    }

    /// <summary>
    /// EnumerateRowsInFirstTable is 0 and is the starting EnumerationMode of the ADO loop.
    /// </summary>
    public enum ForEachAdoLoopEnumerationMode
    {
        EnumerateRowsInFirstTable,
        EnumerateAllRows,
        EnumerateTables,
    }

    /// <summary>
    /// Navigator is 0 and is the default for EnumerationType. ElementCollection is 3.
    /// </summary>
    public enum ForEachNodeListLoopEnumerationType
    {
        Navigator,
        Node,
        NodeText,
        ElementCollection,
    }

    /// <summary>
    /// Shares its first three member names with the enumeration type enum but is a separate type.
    /// Navigator is 0.
    /// </summary>
    public enum ForEachNodeListLoopInnerElementType
    {
        Navigator,
        Node,
        NodeText,
    }

    [AstXNameBinding("ForEachItemLoop")]
    public partial class AstForEachItemLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// Items are nested three levels deep: the loop holds rows, each row holds columns, and
        /// each column holds a type and a value.
        /// </summary>
        public AstForEachItemLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Row")]
        public VulcanCollection<AstForEachItemLoopRowNode> Rows { get; private set; }
    }

    [AstXNameBinding("Row")]
    public partial class AstForEachItemLoopRowNode : AstNode
    {
        public AstForEachItemLoopRowNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstForEachItemLoopColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstForEachItemLoopColumnNode : AstNode
    {
        /// <summary>
        /// DataType starts at TypeCode.Empty, the zero member of System.TypeCode, and Value at
        /// null. Value is bound to "__self".
        /// </summary>
        public AstForEachItemLoopColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("DataType")]
        public TypeCode DataType { get; set; }

        [AstXNameBinding("__self")]
        public string Value { get; set; }
    }

    [AstXNameBinding("ForEachFileLoop")]
    public partial class AstForEachFileLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// RetrieveFileNameFormat starts at FullyQualified and ProcessSubfolders at false. Folder
        /// and FileSpecification start at null.
        /// </summary>
        public AstForEachFileLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Folder")]
        public string Folder { get; set; }

        [AstXNameBinding("FileSpecification")]
        public string FileSpecification { get; set; }

        [AstXNameBinding("RetrieveFileNameFormat")]
        public ForEachFileLoopRetrieveFileNameFormat RetrieveFileNameFormat { get; set; }

        [AstXNameBinding("ProcessSubfolders")]
        public bool ProcessSubfolders { get; set; }
    }

    [AstXNameBinding("ForEachAdoLoop")]
    public partial class AstForEachAdoLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// The source is a variable node, and EnumerationMode starts at EnumerateRowsInFirstTable.
        /// </summary>
        public AstForEachAdoLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("SourceVariableName")]
        public AstVariableBaseNode SourceVariable { get; set; }

        [AstXNameBinding("EnumerationMode")]
        public ForEachAdoLoopEnumerationMode EnumerationMode { get; set; }
    }

    [AstXNameBinding("ForEachAdoNetSchemaLoop")]
    public partial class AstForEachAdoNetSchemaLoopNode : AstForEachLoopNode
    {
        public AstForEachAdoNetSchemaLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Typed on AstConnectionBaseNode, the broadest connection type used in this file, so any
        /// connection subclass fits.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstConnectionBaseNode Connection { get; set; }

        [AstXNameBinding("Schema")]
        public string Schema { get; set; }

        /// <summary>
        /// The element type is AstNode, so both the text and the variable restriction nodes below
        /// can be added, since each derives from AstNode.
        /// </summary>
        [AstXNameBinding("Restriction")]
        public VulcanCollection<AstNode> Restrictions { get; private set; }
    }

    [AstXNameBinding("TextRestriction")]
    public partial class AstForEachAdoNetSchemaLoopRestrictionTextNode : AstNode
    {
        /// <summary>
        /// Gives a restriction as a Name and Value string pair.
        /// </summary>
        public AstForEachAdoNetSchemaLoopRestrictionTextNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("Value")]
        public string Value { get; set; }
    }

    [AstXNameBinding("VariableRestriction")]
    public partial class AstForEachAdoNetSchemaLoopRestrictionVariableNode : AstNode
    {
        /// <summary>
        /// Gives a restriction by Name with a variable node in place of a literal value.
        /// </summary>
        public AstForEachAdoNetSchemaLoopRestrictionVariableNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    [AstXNameBinding("ForEachFromVariableLoop")]
    public partial class AstForEachFromVariableLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// Holds only the variable node that supplies the items.
        /// </summary>
        public AstForEachFromVariableLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    [AstXNameBinding("ForEachNodeListLoop")]
    public partial class AstForEachNodeListLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// EnumerationType and InnerElementType both start at Navigator. Source and the two XPath
        /// sources are resource nodes.
        /// </summary>
        public AstForEachNodeListLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const ForEachNodeListLoopEnumerationType EnumerationTypeDefaultValue = default(ForEachNodeListLoopEnumerationType);
        [AstXNameBinding("EnumerationType")]
        public ForEachNodeListLoopEnumerationType EnumerationType { get; set; } = EnumerationTypeDefaultValue;

        public const ForEachNodeListLoopInnerElementType InnerElementTypeDefaultValue = default(ForEachNodeListLoopInnerElementType);
        [AstXNameBinding("InnerElementType")]
        public ForEachNodeListLoopInnerElementType InnerElementType { get; set; } = InnerElementTypeDefaultValue;

        [AstXNameBinding("Source")]
        public AstTaskResourceNode Source { get; set; }

        [AstXNameBinding("OuterXPathSource")]
        public AstTaskResourceNode OuterXPathSource { get; set; }

        [AstXNameBinding("InnerXPathSource")]
        public AstTaskResourceNode InnerXPathSource { get; set; }
    }

    [AstXNameBinding("ForEachSmoLoop")]
    public partial class AstForEachSmoLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// Holds the connection node together with six strings, all starting at null.
        /// </summary>
        public AstForEachSmoLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstSqlServerManagementConnectionNode Connection { get; set; }

        [AstXNameBinding("Server")]
        public string Server { get; set; }

        [AstXNameBinding("Database")]
        public string Database { get; set; }

        [AstXNameBinding("Schema")]
        public string Schema { get; set; }

        [AstXNameBinding("Table")]
        public string Table { get; set; }

        [AstXNameBinding("EnumerateObject")]
        public string EnumerateObject { get; set; }

        [AstXNameBinding("EnumerateType")]
        public string EnumerateType { get; set; }
    }

    [AstXNameBinding("ForEachAdlsLoop")]
    public partial class AstForEachAdlsLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// SearchRecursively starts at false; FolderPath and FileNamePattern start at null.
        /// </summary>
        public AstForEachAdlsLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureDataLakeStoreConnectionNode Connection { get; set; }

        [AstXNameBinding("FolderPath")]
        public string FolderPath { get; set; }

        [AstXNameBinding("SearchRecursively")]
        public bool SearchRecursively { get; set; }

        [AstXNameBinding("FileNamePattern")]
        public string FileNamePattern { get; set; }
    }

    [AstXNameBinding("ForEachHdfsLoop")]
    public partial class AstForEachHdfsLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// Matches the ADLS loop's shape plus UseFullyQualifiedFileName, which starts at false.
        /// </summary>
        public AstForEachHdfsLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstHadoopConnectionNode Connection { get; set; }

        [AstXNameBinding("FolderPath")]
        public string FolderPath { get; set; }

        [AstXNameBinding("SearchRecursively")]
        public bool SearchRecursively { get; set; }

        [AstXNameBinding("FileNamePattern")]
        public string FileNamePattern { get; set; }

        [AstXNameBinding("UseFullyQualifiedFileName")]
        public bool UseFullyQualifiedFileName { get; set; }
    }

    [AstXNameBinding("ForEachAdlsGen2Loop")]
    public partial class AstForEachAdlsGen2LoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// Holds only FolderPath and SearchRecursively beside the storage connection node.
        /// </summary>
        public AstForEachAdlsGen2LoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureStorageConnectionNode Connection { get; set; }

        [AstXNameBinding("FolderPath")]
        public string FolderPath { get; set; }

        [AstXNameBinding("SearchRecursively")]
        public bool SearchRecursively { get; set; }
    }

    [AstXNameBinding("ForEachAzureBlobLoop")]
    public partial class AstForEachAzureBlobLoopNode : AstForEachLoopNode
    {
        /// <summary>
        /// TimeRangeFrom and TimeRangeTo have no initializers, so both start at DateTime.MinValue.
        /// </summary>
        public AstForEachAzureBlobLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstAzureStorageConnectionNode Connection { get; set; }

        [AstXNameBinding("Container")]
        public string Container { get; set; }

        [AstXNameBinding("BlobPath")]
        public string BlobPath { get; set; }

        [AstXNameBinding("SearchRecursively")]
        public bool SearchRecursively { get; set; }

        [AstXNameBinding("FileNamePattern")]
        public string FileNamePattern { get; set; }

        [AstXNameBinding("TimeRangeFrom")]
        public DateTime TimeRangeFrom { get; set; }

        [AstXNameBinding("TimeRangeTo")]
        public DateTime TimeRangeTo { get; set; }
    }

    public abstract partial class AstDatabaseBackupDestinationNode : AstNode
    {
        /// <summary>
        /// Declares no members. Its only role is as the shared type that lets the backup task's
        /// BackupDestination take either subclass.
        /// </summary>
        protected AstDatabaseBackupDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("AutomaticBackupDestination")]
    public partial class AstAutomaticDatabaseBackupDestinationNode : AstDatabaseBackupDestinationNode
    {
        /// <summary>
        /// CreateSubfolder starts at false, and BackupFileExtension and Folder start at null.
        /// </summary>
        public AstAutomaticDatabaseBackupDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("CreateSubfolder")]
        public bool CreateSubfolder { get; set; }

        [AstXNameBinding("BackupFileExtension")]
        public string BackupFileExtension { get; set; }

        [AstXNameBinding("Folder")]
        public string Folder { get; set; }
    }

    [AstXNameBinding("ManualBackupDestination")]
    public partial class AstManualDatabaseBackupDestinationNode : AstDatabaseBackupDestinationNode
    {
        /// <summary>
        /// ExistingBackupsAction starts at Append. Destinations holds the object nodes declared
        /// next.
        /// </summary>
        public AstManualDatabaseBackupDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ExistingBackupsAction")]
        public BackupDatabaseTaskBackupFilesExist ExistingBackupsAction { get; set; }

        [AstXNameBinding("Destination")]
        public VulcanCollection<AstManualDatabaseBackupDestinationObjectNode> Destinations { get; private set; }
    }

    [AstXNameBinding("Destination")]
    public partial class AstManualDatabaseBackupDestinationObjectNode : AstNode
    {
        /// <summary>
        /// Name starts at null and DestinationType at File, the zero member.
        /// </summary>
        public AstManualDatabaseBackupDestinationObjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("DestinationType")]
        public BackupDatabaseTaskManualDestinationDeviceType DestinationType { get; set; }
    }
}
