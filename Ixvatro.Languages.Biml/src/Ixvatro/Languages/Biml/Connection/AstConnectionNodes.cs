/*
 * Declares the connection nodes of the Biml tree and the enums some of them use. Every kind
 * derives from AstConnectionBaseNode, either directly or through AstDbConnectionNode. Each
 * property is filled from the markup item named on its AstXNameBinding. Properties with a paired
 * DefaultValue constant start at that constant, and the rest start at their type's default.
 * Properties typed as another node hold references given by name in the markup and bound after
 * parsing, and AstConnectionReferenceNode lets other nodes point at a connection the same way.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Connection
{
    /// <summary>Numbered as SSIS's file connection usage types.</summary>
    public enum FileUsageType
    {
        /// <summary>
        /// The values are explicit, so reordering the members doesn't change what each is worth. An
        /// unset FileUsageType property is FileExists, the member with value 0.
        /// </summary>
        FileExists=0,
        CreateFile=1,
        FolderExists=2,
        CreateFolder=3,
    }

    /// <summary>
    /// The members take 0 upward in declaration order. An unset Authentication is therefore
    /// Windows, and moving a member changes the number of every member after it.
    /// </summary>
    public enum ODataAuthentication
    {
        Windows,
        Basic,
        MicrosoftDynamicsAxOnline,
        MicrosoftDynamicsCrmOnline,
        MicrosoftOnlineService,
    }

    /// <summary>
    /// Numbered from 0 in the same way, so an unset Environment on a resource manager connection is
    /// AzureCloud.
    /// </summary>
    public enum AzureResourceManagerEnvironment
    {
        AzureCloud,
        AzureChinaCloud,
        AzureUSGovernment,
        AzureGermanCloud,
    }

    public abstract partial class AstConnectionBaseNode : AstNamedNode
    {
        /// <summary>
        /// Protected because the class is abstract: only derived connection kinds call it, passing
        /// the parent the node hangs under.
        /// </summary>
        protected AstConnectionBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// A plain bool with no initializer, so it is false when the markup leaves it out.
        /// </summary>
        [AstXNameBinding("CreateInProject")]
        public bool CreateInProject { get; set; }

        /// <summary>
        /// A const is copied into the code that reads it when that code is compiled, so changing it
        /// means rebuilding those callers. The initializer below uses the same constant, which
        /// keeps the stated default and the starting value equal.
        /// </summary>
        public const bool DelayValidationDefaultValue = false;
        [AstXNameBinding("DelayValidation")]
        public bool DelayValidation { get; set; } = DelayValidationDefaultValue;
    }

    public partial class AstAdoNetConnectionNode : AstDbConnectionNode
    {
        /// <summary>
        /// Provider is the only property this kind adds to the connection string and analysis
        /// metadata it inherits.
        /// </summary>
        public AstAdoNetConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Provider")]
        public string Provider { get; set; }
    }

    public partial class AstAnalysisServicesConnectionNode : AstDbConnectionNode
    {
        /// <summary>
        /// Adds Server, null until set, on top of the inherited connection string.
        /// </summary>
        public AstAnalysisServicesConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Server")]
        public string Server { get; set; }
    }

    public partial class AstOdbcConnectionNode : AstDbConnectionNode
    {
        /// <summary>
        /// Adds no properties; only its type sets it apart from the other database connections.
        /// </summary>
        public AstOdbcConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstOracleConnectionNode : AstDbConnectionNode
    {
        public AstOracleConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("ExcelConnection")]
    public partial class AstExcelOleDbConnectionNode : AstDbConnectionNode
    {
        /// <summary>
        /// This class carries its own binding, "ExcelConnection", where most connection kinds here
        /// carry none.
        /// </summary>
        public AstExcelOleDbConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstSqlServerPdwConnectionNode : AstDbConnectionNode
    {
        public AstSqlServerPdwConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// LoaderPort starts at 8001 unless the markup gives another value, while Qualifier has no
        /// initializer and starts null.
        /// </summary>
        public const int LoaderPortDefaultValue = 8001;
        [AstXNameBinding("LoaderPort")]
        public int LoaderPort { get; set; } = LoaderPortDefaultValue;

        [AstXNameBinding("Qualifier")]
        public string Qualifier { get; set; }

        /// <summary>
        /// The constant is null, the same as a string's default, so the initializer does not change
        /// the starting value.
        /// </summary>
        public const string StagingDatabaseDefaultValue = null;
        [AstXNameBinding("StagingDatabase")]
        public string StagingDatabase { get; set; } = StagingDatabaseDefaultValue;
    }

    public partial class AstTheobaldXtractSapConnectionNode : AstDbConnectionNode
    {
        /// <summary>
        /// Like the ODBC and Oracle kinds, it adds nothing to AstDbConnectionNode.
        /// </summary>
        public AstTheobaldXtractSapConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstCustomSsisConnectionNode : AstConnectionBaseNode
    {
        /// <summary>
        /// Derives straight from the base, not from AstDbConnectionNode, so it has no connection
        /// string or analysis metadata.
        /// </summary>
        public AstCustomSsisConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("CreationName")]
        public string CreationName { get; set; }

        /// <summary>
        /// Bound to "__self" rather than to a named item like the other properties.
        /// </summary>
        [AstXNameBinding("__self")]
        public string ObjectData { get; set; }
    }

    [AstXNameBinding("FileConnection")]
    public partial class AstFileConnectionNode : AstConnectionBaseNode
    {
        /// <summary>
        /// Also bound at class level, as "FileConnection". The cache connection's
        /// PersistFileConnection is typed by this class.
        /// </summary>
        public AstFileConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string FilePathDefaultValue = null;
        [AstXNameBinding("FilePath")]
        public string FilePath { get; set; } = FilePathDefaultValue;

        /// <summary>
        /// No initializer, so it is FileExists (value 0) when the markup leaves it out.
        /// </summary>
        [AstXNameBinding("FileUsageType")]
        public FileUsageType FileUsageType { get; set; }

        /// <summary>
        /// Only this kind and the flat file kind carry HasMultipleFiles, and both start false.
        /// </summary>
        [AstXNameBinding("HasMultipleFiles")]
        public bool HasMultipleFiles { get; set; }
    }

    public partial class AstFlatFileConnectionNode : AstConnectionBaseNode
    {
        /// <summary>
        /// Unlike the file connection, it carries no usage type, but it refers to a flat file
        /// format.
        /// </summary>
        public AstFlatFileConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Typed as a node though bound to "FileFormatName". The markup gives a format's name, and
        /// the property holds the AstFlatFileFormatNode that the name binds to, which may be
        /// declared in another file.
        /// </summary>
        [AstXNameBinding("FileFormatName")]
        public AstFlatFileFormatNode FileFormat { get; set; }

        public const string FilePathDefaultValue = null;
        [AstXNameBinding("FilePath")]
        public string FilePath { get; set; } = FilePathDefaultValue;

        [AstXNameBinding("HasMultipleFiles")]
        public bool HasMultipleFiles { get; set; }
    }

    public partial class AstFtpConnectionNode : AstConnectionBaseNode
    {
        /// <summary>
        /// Every FTP setting has a paired default constant.
        /// </summary>
        public AstFtpConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ServerNameDefaultValue = null;
        [AstXNameBinding("ServerName")]
        public string ServerName { get; set; } = ServerNameDefaultValue;

        /// <summary>
        /// Starts at 21, not 0, so a connection whose markup omits ServerPort still has a port.
        /// </summary>
        public const int ServerPortDefaultValue = 21;
        [AstXNameBinding("ServerPort")]
        public int ServerPort { get; set; } = ServerPortDefaultValue;

        public const string UserNameDefaultValue = null;
        [AstXNameBinding("UserName")]
        public string UserName { get; set; } = UserNameDefaultValue;

        public const string PasswordDefaultValue = null;
        [AstXNameBinding("Password")]
        public string Password { get; set; } = PasswordDefaultValue;

        public const int TimeoutDefaultValue = 60;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const int RetriesDefaultValue = 5;
        [AstXNameBinding("Retries")]
        public int Retries { get; set; } = RetriesDefaultValue;

        /// <summary>
        /// For example, an FTP connection with no ChunkSize, Retries or UsePassiveMode in its
        /// markup has ChunkSize 1, Retries 5 and UsePassiveMode false.
        /// </summary>
        public const int ChunkSizeDefaultValue = 1;
        [AstXNameBinding("ChunkSize")]
        public int ChunkSize { get; set; } = ChunkSizeDefaultValue;

        public const bool UsePassiveModeDefaultValue = false;
        [AstXNameBinding("UsePassiveMode")]
        public bool UsePassiveMode { get; set; } = UsePassiveModeDefaultValue;
    }

    public partial class AstHttpConnectionNode : AstConnectionBaseNode
    {
        /// <summary>
        /// Every HTTP setting except the bypass list has a paired default constant.
        /// </summary>
        public AstHttpConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ServerUrlDefaultValue = null;
        [AstXNameBinding("ServerUrl")]
        public string ServerUrl { get; set; } = ServerUrlDefaultValue;

        public const string UserNameDefaultValue = null;
        [AstXNameBinding("UserName")]
        public string UserName { get; set; } = UserNameDefaultValue;

        public const string PasswordDefaultValue = null;
        [AstXNameBinding("Password")]
        public string Password { get; set; } = PasswordDefaultValue;

        public const string DomainDefaultValue = null;
        [AstXNameBinding("Domain")]
        public string Domain { get; set; } = DomainDefaultValue;

        /// <summary>
        /// Starts at 30 here and at 60 on the FTP connection. The constants are separate, so
        /// changing one leaves the other.
        /// </summary>
        public const int TimeoutDefaultValue = 30;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        public const int ChunkSizeDefaultValue = 1;
        [AstXNameBinding("ChunkSize")]
        public int ChunkSize { get; set; } = ChunkSizeDefaultValue;

        /// <summary>
        /// The four proxy settings all start null, and BypassProxyOnLocalAddress starts false.
        /// </summary>
        public const string ProxyUrlDefaultValue = null;
        [AstXNameBinding("ProxyUrl")]
        public string ProxyUrl { get; set; } = ProxyUrlDefaultValue;

        public const string ProxyUserNameDefaultValue = null;
        [AstXNameBinding("ProxyUserName")]
        public string ProxyUserName { get; set; } = ProxyUserNameDefaultValue;

        public const string ProxyPasswordDefaultValue = null;
        [AstXNameBinding("ProxyPassword")]
        public string ProxyPassword { get; set; } = ProxyPasswordDefaultValue;

        public const string ProxyDomainDefaultValue = null;
        [AstXNameBinding("ProxyDomain")]
        public string ProxyDomain { get; set; } = ProxyDomainDefaultValue;

        public const bool BypassProxyOnLocalAddressDefaultValue = false;
        [AstXNameBinding("BypassProxyOnLocalAddress")]
        public bool BypassProxyOnLocalAddress { get; set; } = BypassProxyOnLocalAddressDefaultValue;

        /// <summary>
        /// The binding is the singular "ProxyBypassAddress" while the property is a collection. The
        /// private setter lets callers change the contents but not replace the collection.
        /// </summary>
        [AstXNameBinding("ProxyBypassAddress")]
        public VulcanCollection<string> ProxyBypassAddressList { get; private set; }
    }

    public partial class AstMsmqConnectionNode : AstConnectionBaseNode
    {
        public AstMsmqConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Path is the only setting, and it is null until the markup gives it.
        /// </summary>
        [AstXNameBinding("Path")]
        public string Path { get; set; }
    }

    public partial class AstODataConnectionNode : AstConnectionBaseNode
    {
        public AstODataConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Only DocumentLocation and Username have paired constants. The rest start at their type
        /// defaults: Authentication is Windows, KeepAlive false, and MaxReceivedMessageSize,
        /// RetryCount, RetrySleep and Timeout all 0.
        /// </summary>
        public const string DocumentLocationDefaultValue = null;
        [AstXNameBinding("DocumentLocation")]
        public string DocumentLocation { get; set; } = DocumentLocationDefaultValue;

        [AstXNameBinding("Authentication")]
        public ODataAuthentication Authentication { get; set; }

        public const string UsernameDefaultValue = null;
        [AstXNameBinding("Username")]
        public string Username { get; set; } = UsernameDefaultValue;

        [AstXNameBinding("Domain")]
        public string Domain { get; set; }

        [AstXNameBinding("KeepAlive")]
        public bool KeepAlive { get; set; }

        /// <summary>
        /// A long, unlike the int settings beside it.
        /// </summary>
        [AstXNameBinding("MaxReceivedMessageSize")]
        public long MaxReceivedMessageSize { get; set; }

        [AstXNameBinding("RetryCount")]
        public int RetryCount { get; set; }

        [AstXNameBinding("RetrySleep")]
        public int RetrySleep { get; set; }

        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; }
    }

    public partial class AstSmtpConnectionNode : AstConnectionBaseNode
    {
        public AstSmtpConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// None of the SMTP settings has an initializer, so the server starts null and both flags
        /// start false.
        /// </summary>
        [AstXNameBinding("SmtpServer")]
        public string SmtpServer { get; set; }

        [AstXNameBinding("UseWindowsAuthentication")]
        public bool UseWindowsAuthentication { get; set; }

        [AstXNameBinding("EnableSsl")]
        public bool EnableSsl { get; set; }
    }

    public partial class AstSqlServerDqsConnectionNode : AstConnectionBaseNode
    {
        public AstSqlServerDqsConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Server and Qualifier both start null when the markup omits them.
        /// </summary>
        [AstXNameBinding("Server")]
        public string Server { get; set; }

        [AstXNameBinding("Qualifier")]
        public string Qualifier { get; set; }
    }

    public partial class AstSqlServerManagementConnectionNode : AstConnectionBaseNode
    {
        public AstSqlServerManagementConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// UseWindowsAuthentication starts false, and UserName and Password start null.
        /// </summary>
        [AstXNameBinding("SqlServerName")]
        public string SqlServerName { get; set; }

        [AstXNameBinding("UseWindowsAuthentication")]
        public bool UseWindowsAuthentication { get; set; }

        [AstXNameBinding("UserName")]
        public string UserName { get; set; }

        [AstXNameBinding("Password")]
        public string Password { get; set; }
    }

    public partial class AstWmiConnectionNode : AstConnectionBaseNode
    {
        public AstWmiConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Has the same server, Windows flag and credential settings as the management connection,
        /// plus Namespace.
        /// </summary>
        [AstXNameBinding("ServerName")]
        public string ServerName { get; set; }

        [AstXNameBinding("Namespace")]
        public string Namespace { get; set; }

        [AstXNameBinding("UseWindowsAuthentication")]
        public bool UseWindowsAuthentication { get; set; }

        [AstXNameBinding("UserName")]
        public string UserName { get; set; }

        [AstXNameBinding("Password")]
        public string Password { get; set; }
    }

    public partial class AstCacheConnectionNode : AstConnectionBaseNode
    {
        public AstCacheConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Typed as AstFileConnectionNode, so it can hold only a file connection or a type derived
        /// from it. Like FileFormat on the flat file kind, it is given by name in the markup.
        /// </summary>
        [AstXNameBinding("PersistFileConnectionName")]
        public AstFileConnectionNode PersistFileConnection { get; set; }

        /// <summary>
        /// A name reference too, bound to the raw file format node of that name.
        /// </summary>
        [AstXNameBinding("RawFileFormatName")]
        public AstRawFileFormatNode RawFileFormat { get; set; }
    }

    public partial class AstAzureDataLakeStoreConnectionNode : AstConnectionBaseNode
    {
        public AstAzureDataLakeStoreConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Host")]
        public string Host { get; set; }

        /// <summary>
        /// With no initializer, it starts at whichever AzureDataLakeStoreAuthentication member has
        /// value 0.
        /// </summary>
        [AstXNameBinding("Authentication")]
        public AzureDataLakeStoreAuthentication Authentication { get; set; }

        [AstXNameBinding("ClientId")]
        public string ClientId { get; set; }

        [AstXNameBinding("Tenant")]
        public string Tenant { get; set; }

        [AstXNameBinding("Username")]
        public string Username { get; set; }
    }

    public partial class AstAzureResourceManagerConnectionNode : AstConnectionBaseNode
    {
        public AstAzureResourceManagerConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ApplicationId")]
        public string ApplicationId { get; set; }

        [AstXNameBinding("TenantId")]
        public string TenantId { get; set; }

        /// <summary>
        /// Starts at AzureCloud, the member with value 0, when the markup omits it.
        /// </summary>
        [AstXNameBinding("Environment")]
        public AzureResourceManagerEnvironment Environment { get; set; }
    }

    public partial class AstAzureStorageConnectionNode : AstConnectionBaseNode
    {
        public AstAzureStorageConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// None of the six storage settings has an initializer, so each starts false or null.
        /// </summary>
        [AstXNameBinding("Account")]
        public string Account { get; set; }

        [AstXNameBinding("StorageDomain")]
        public string StorageDomain { get; set; }

        [AstXNameBinding("UseAdlsGen2")]
        public bool UseAdlsGen2 { get; set; }

        [AstXNameBinding("UseDeveloperStorage")]
        public bool UseDeveloperStorage { get; set; }

        [AstXNameBinding("UseHttps")]
        public bool UseHttps { get; set; }

        [AstXNameBinding("UseManagedIdentity")]
        public bool UseManagedIdentity { get; set; }
    }

    public partial class AstHDInsightConnectionNode : AstConnectionBaseNode
    {
        public AstHDInsightConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Cluster")]
        public string Cluster { get; set; }

        [AstXNameBinding("Username")]
        public string Username { get; set; }
    }

    public partial class AstHadoopConnectionNode : AstConnectionBaseNode
    {
        public AstHadoopConnectionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// WebHCat and WebHdfs share the node type AstHadoopClusterInformationNode, and both start
        /// null.
        /// </summary>
        [AstXNameBinding("WebHCat")]
        public AstHadoopClusterInformationNode WebHCat { get; set; }

        [AstXNameBinding("WebHdfs")]
        public AstHadoopClusterInformationNode WebHdfs { get; set; }
    }

    [AstXNameBinding("Connection")]
    public partial class AstConnectionReferenceNode : AstNode
    {
        /// <summary>
        /// The class binding "Connection" is the same name the root's Connections collection binds.
        /// This type does not derive from AstConnectionBaseNode; it points at a connection rather
        /// than being one.
        /// </summary>
        public AstConnectionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The markup gives a connection's name, and the property holds the node that name binds
        /// to. Being typed by the base, it accepts any connection kind.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstConnectionBaseNode Connection { get; set; }

        /// <summary>
        /// The private setter means expressions are added to the existing collection, not assigned
        /// as a new one.
        /// </summary>
        [AstXNameBinding("Expression")]
        public VulcanCollection<AstPropertyExpressionNode> Expressions { get; private set; }
    }
}
