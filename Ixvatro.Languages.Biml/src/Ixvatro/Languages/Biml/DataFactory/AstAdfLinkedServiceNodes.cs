// The linked services of a data factory.
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>A linked service that takes a connection string, given in place or as a Key Vault secret.</summary>
    public interface IAstAdfConnectionStringLinkedServiceBaseNode
    {
        string Name { get; }

        string ConnectionString { get; }

        AstAdfKeyVaultSecretNode ConnectionStringKVS { get; }
    }

    public abstract partial class AstAdfAccessTokenRetailLinkedServiceBaseNode : AstAdfRetailServicesLinkedServiceBaseNode
    {
        /// <summary>
        /// Magento, Shopify and Zoho derive from this class. The parentItem argument goes unchanged
        /// through AstAdfRetailServicesLinkedServiceBaseNode and AstAdfLinkedServiceBaseNode to
        /// AstNamedNode. So each of the three nodes carries AccessToken, AccessTokenKVS and the
        /// three retail flags, which start at "true".
        /// </summary>
        public AstAdfAccessTokenRetailLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Pairs with AccessTokenKVS below: the token is written either in place or as a Key Vault
        /// secret reference. No AccessTokenDefaultValue member exists, so there is no static
        /// default to compare this property against.
        /// </summary>
        [AstXNameBinding] public string AccessToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessTokenKVS { get; set; }
    }

    public partial class AstAdfAmazonMarketplaceWebServiceLinkedServiceNode : AstAdfRetailServicesLinkedServiceBaseNode
    {
        /// <summary>
        /// Derives straight from the retail base, so a new node holds "true" in
        /// UseEncryptedEndpoints, UseHostVerification and UsePeerVerification. Those property
        /// initializers run before any constructor body in the chain, so the values are set even
        /// before binding starts.
        /// </summary>
        public AstAdfAmazonMarketplaceWebServiceLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccessKeyId { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AmazonSecretKVS { get; set; }
        [AstXNameBinding] public string Endpoint { get; set; }
        [AstXNameBinding] public string MarketplaceId { get; set; }
        /// <summary>
        /// MwsAuthToken and MwsAuthTokenKVS form an in-place and Key Vault pair. Neither has a
        /// static default, so an unset token stays null.
        /// </summary>
        [AstXNameBinding] public string MwsAuthToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode MwsAuthTokenKVS { get; set; }
        [AstXNameBinding] public string SecretKey { get; set; }
        [AstXNameBinding] public string SellerId { get; set; }
        /// <summary>
        /// These four defaults return null, the value an unset string property already has. So a
        /// fresh node starts at its default without an initializer, and changing one of these to
        /// non-null would need a matching initializer.
        /// </summary>
        public static string AccessKeyIdDefaultValue => null;
        public static string EndpointDefaultValue => null;
        public static string MarketplaceIdDefaultValue => null;
        public static string SellerIdDefaultValue => null;
    }

    public partial class AstAdfAmazonRedshiftLinkedServiceNode : AstAdfServerDatabaseLinkedServiceBaseNode
    {
        /// <summary>
        /// Inherits Server from AstAdfServerLinkedServiceBaseNode and Database from
        /// AstAdfServerDatabaseLinkedServiceBaseNode. It also gets Username, Password and
        /// PasswordKVS from the authenticated base further up. Only Port is declared here.
        /// </summary>
        public AstAdfAmazonRedshiftLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Held as text, like every scalar property in this document, so nothing on this class
        /// checks that it is a number. An empty string and null remain distinct values.
        /// </summary>
        [AstXNameBinding] public string Port { get; set; }
        public static string PortDefaultValue => null;
    }

    public partial class AstAdfAmazonS3CompatibleLinkedServiceNode : AstAdfCloudStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// Shares AccessKeyId, SecretAccessKey, their Key Vault forms and ServiceUrl with the S3,
        /// Google Cloud Storage and Oracle Cloud Storage nodes. All four get them through
        /// AstAdfCloudStorageLinkedServiceBaseNode.
        /// </summary>
        public AstAdfAmazonS3CompatibleLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Flags are strings, so "false" here is text, not a bool. The initializer copies
        /// ForcePathStyleDefaultValue, so a node that is built but never bound still reports the
        /// default. Editing the static member changes both the starting value and anything else
        /// that reads it.
        /// </summary>
        [AstXNameBinding] public string ForcePathStyle { get; set; } = ForcePathStyleDefaultValue;
        public static string ForcePathStyleDefaultValue => "false";
    }

    public partial class AstAdfAmazonS3LinkedServiceNode : AstAdfCloudStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds SessionToken and its Key Vault form to the access key pair inherited from the cloud
        /// storage base.
        /// </summary>
        public AstAdfAmazonS3LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Has a static default of null but no initializer, which gives the same starting value as
        /// an initializer would.
        /// </summary>
        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string SessionToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode SessionTokenKVS { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
    }

    public abstract partial class AstAdfApacheLinkedServiceBaseNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Abstract root for the HBase, Hive, Impala, Phoenix, Presto and Spark nodes. It sits
        /// under AstAdfAuthenticatedLinkedServiceBaseNode, so each of them also carries Username,
        /// Password and PasswordKVS.
        /// </summary>
        public AstAdfApacheLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The spelling AllowHostNameCNMistmatch is also used by the default member and by this
        /// initializer. The binding gives no explicit name, so a rename touches all three places as
        /// well as whatever name the binding takes from the property.
        /// </summary>
        [AstXNameBinding] public string AllowHostNameCNMistmatch { get; set; } = AllowHostNameCNMistmatchDefaultValue;
        [AstXNameBinding] public string AllowSelfSignedServerCert { get; set; } = AllowSelfSignedServerCertDefaultValue;
        [AstXNameBinding] public string AuthenticationType { get; set; }
        /// <summary>
        /// EnableSsl and the two Allow flags start at "false" from their static defaults. Every
        /// other property in this class starts null.
        /// </summary>
        [AstXNameBinding] public string EnableSsl { get; set; } = EnableSslDefaultValue;
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        [AstXNameBinding] public string TrustedCertPath { get; set; }
        public static string AllowHostNameCNMistmatchDefaultValue => "false";
        public static string AllowSelfSignedServerCertDefaultValue => "false";
        /// <summary>
        /// All seven properties have a static default, but only the three non-null ones need
        /// initializers, because null already equals an unset string.
        /// </summary>
        public static string AuthenticationTypeDefaultValue => null;
        public static string EnableSslDefaultValue => "false";
        public static string HostDefaultValue => null;
        public static string PortDefaultValue => null;
        public static string TrustedCertPathDefaultValue => null;
    }

    public abstract partial class AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode : AstAdfAuthenticatedLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Implements the connection string interface for the ODBC, Informix, Microsoft Access and
        /// Teradata nodes below it. These nodes therefore combine ConnectionString and its Key
        /// Vault form with Username, Password and PasswordKVS from
        /// AstAdfAuthenticatedLinkedServiceBaseNode.
        /// </summary>
        public AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Satisfies the interface's read-only ConnectionString member implicitly. The public
        /// setter goes beyond what the interface exposes, so code that holds only the interface
        /// cannot change the value.
        /// </summary>
        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
    }

    public abstract partial class AstAdfAuthenticatedLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Serves the largest group of nodes. It applies directly to Cassandra, FTP, SFTP, HTTP,
        /// HDFS, OData, file server, MariaDB, SAP ECC and SAP Cloud for Customer. It also applies
        /// through the Apache, Dynamics, Salesforce, server and authenticated connection-string
        /// bases.
        /// </summary>
        public AstAdfAuthenticatedLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Password and PasswordKVS hold one secret in two forms, and both are bound independently,
        /// so both can be set on the same node. Only Username has a static default member.
        /// </summary>
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfAzureBatchLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Besides its own account settings, this node can refer to another linked service node
        /// through LinkedService.
        /// </summary>
        public AstAdfAzureBatchLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// AccessKey has neither a Key Vault counterpart nor a static default on this node, unlike
        /// the Account, BatchUri and Pool strings below.
        /// </summary>
        [AstXNameBinding] public string AccessKey { get; set; }
        [AstXNameBinding] public string Account { get; set; }
        [AstXNameBinding] public string BatchUri { get; set; }
        /// <summary>
        /// The binding name "LinkedServiceName" differs from the property name. The property is
        /// typed as the abstract base, so any concrete linked service node fits, including another
        /// Batch node.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Pool { get; set; }
        public static string AccountDefaultValue => null;
        public static string BatchUriDefaultValue => null;
        public static string PoolDefaultValue => null;
    }

    public partial class AstAdfAzureBlobStorageLinkedServiceNode : AstAdfAzureStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// Blob storage inherits ConnectionString, the SAS properties and AccountKeyKVS from
        /// AstAdfAzureStorageLinkedServiceBaseNode. It adds account kind, endpoint and service
        /// principal settings.
        /// </summary>
        public AstAdfAzureBlobStorageLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccountKind { get; set; }
        [AstXNameBinding] public string AuthenticationMethod { get; set; }
        /// <summary>
        /// Starts at "AzurePublic". Each node with AzureCloudType repeats this literal in its own
        /// static default, so changing it for one node type leaves the others as they are.
        /// </summary>
        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        [AstXNameBinding] public string Endpoint { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        /// <summary>
        /// ServicePrincipalKey has no Key Vault form and no static default here, while
        /// ServicePrincipalId and Tenant do have defaults.
        /// </summary>
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        public static string AccountKindDefaultValue => null;
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
        public static string EndpointDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string TenantDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Implements the connection string interface directly. Beside that pair it carries an
        /// account endpoint and key, and a service principal credential with its own Key Vault
        /// form. All of these are bound independently of one another.
        /// </summary>
        public AstAdfAzureCosmosDbLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccountEndpoint { get; set; }
        [AstXNameBinding] public string AccountKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccountKeyKVS { get; set; }
        /// <summary>
        /// AzureCloudType starts at "AzurePublic" through its own static default. Every other
        /// string here starts null.
        /// </summary>
        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        [AstXNameBinding] public string ConnectionMode { get; set; }
        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string ServicePrincipalCredential { get; set; }
        /// <summary>
        /// ServicePrincipalCredential has an in-place and a Key Vault form.
        /// ServicePrincipalCredentialType is a separate string whose default is null.
        /// </summary>
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalCredentialKVS { get; set; }
        [AstXNameBinding] public string ServicePrincipalCredentialType { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        public static string AccountEndpointDefaultValue => null;
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
        public static string ConnectionModeDefaultValue => null;
        public static string DatabaseDefaultValue => null;
        public static string ServicePrincipalCredentialTypeDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string TenantDefaultValue => null;
    }

    public partial class AstAdfAzureCosmosDbMongoDbLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds only the connection string pair and Database on top of the linked service base.
        /// Database has a null static default, the same value it holds when unset.
        /// </summary>
        public AstAdfAzureCosmosDbMongoDbLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Database { get; set; }
        public static string DatabaseDefaultValue => null;
    }

    public partial class AstAdfAzureDataExplorerLinkedServiceNode : AstAdfServicePrincipalLinkedServiceBaseNode
    {
        /// <summary>
        /// Inherits ServicePrincipalId, ServicePrincipalKey, the key's Key Vault form and Tenant
        /// from AstAdfServicePrincipalLinkedServiceBaseNode. The Dynamics AX, Office 365 and
        /// SharePoint Online List nodes share that base.
        /// </summary>
        public AstAdfAzureDataExplorerLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string Endpoint { get; set; }
        public static string DatabaseDefaultValue => null;
        public static string EndpointDefaultValue => null;
    }

    public partial class AstAdfAzureDataLakeAnalyticsLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Declares its own service principal properties instead of deriving from the service
        /// principal base. There is no Key Vault form for ServicePrincipalKey, so the key can only
        /// be given in place.
        /// </summary>
        public AstAdfAzureDataLakeAnalyticsLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Account { get; set; }
        [AstXNameBinding] public string ResourceGroup { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public string SubscriptionId { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        [AstXNameBinding] public string Uri { get; set; }
        public static string AccountDefaultValue => null;
        public static string ResourceGroupDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string SubscriptionIdDefaultValue => null;
        public static string TenantDefaultValue => null;
        public static string UriDefaultValue => null;
    }

    public partial class AstAdfAzureDataLakeStoreGen1LinkedServiceNode : AstAdfAzureDataLakeStoreLinkedServiceBaseNode
    {
        /// <summary>
        /// Gen1 and Gen2 share AstAdfAzureDataLakeStoreLinkedServiceBaseNode, which adds no
        /// members, so each declares its own account and service principal settings. Here
        /// ServicePrincipalKey has both forms.
        /// </summary>
        public AstAdfAzureDataLakeStoreGen1LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Account { get; set; }
        [AstXNameBinding] public string ResourceGroup { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalKeyKVS { get; set; }
        [AstXNameBinding] public string SubscriptionId { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        [AstXNameBinding] public string Uri { get; set; }
        public static string AccountDefaultValue => null;
        public static string ResourceGroupDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string SubscriptionIdDefaultValue => null;
        public static string TenantDefaultValue => null;
        public static string UriDefaultValue => null;
    }

    public partial class AstAdfAzureDataLakeStoreGen2LinkedServiceNode : AstAdfAzureDataLakeStoreLinkedServiceBaseNode
    {
        /// <summary>
        /// Gen2 pairs AccountKey and ServicePrincipalKey each with a Key Vault form. It starts
        /// AzureCloudType at "AzurePublic", while Gen1 has no AzureCloudType.
        /// </summary>
        public AstAdfAzureDataLakeStoreGen2LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// AccountKey, AuthenticationMethod and ServicePrincipalId have no static defaults on this
        /// node; only AzureCloudType and Url do.
        /// </summary>
        [AstXNameBinding] public string AccountKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccountKeyKVS { get; set; }
        [AstXNameBinding] public string AuthenticationMethod { get; set; }
        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalKeyKVS { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
        public static string UrlDefaultValue => null;
    }

    public abstract partial class AstAdfAzureDataLakeStoreLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds no properties. Its role is to give the Gen1 and Gen2 nodes a common base type, so
        /// both can be handled through one reference.
        /// </summary>
        public AstAdfAzureDataLakeStoreLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureDatabricksDeltaLakeLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds only the access token pair, ClusterId and Domain on top of the linked service
        /// base. Unlike the Databricks node below, it has no cluster-sizing or Spark settings.
        /// </summary>
        public AstAdfAzureDatabricksDeltaLakeLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccessToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessTokenKVS { get; set; }
        [AstXNameBinding] public string ClusterId { get; set; }
        [AstXNameBinding] public string Domain { get; set; }
        public static string ClusterIdDefaultValue => null;
        public static string DomainDefaultValue => null;
    }

    public partial class AstAdfAzureDatabricksLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Declares its access token pair directly rather than through the access-token retail
        /// base. So it gets none of the retail encryption and verification flags.
        /// </summary>
        public AstAdfAzureDatabricksLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccessToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessTokenKVS { get; set; }
        [AstXNameBinding] public string Authentication { get; set; }
        [AstXNameBinding] public string ClusterVersion { get; set; }
        /// <summary>
        /// The collections have private setters, so callers add and remove items in the list each
        /// property already holds rather than replacing it. The binding name "Tag" differs from the
        /// property name CustomTags.
        /// </summary>
        [AstXNameBinding("Tag")] public VulcanCollection<AstAdfNameValueNode> CustomTags { get; private set; }
        [AstXNameBinding] public string ExistingClusterId { get; set; }
        /// <summary>
        /// Holds plain strings under the name "Script", whereas the other three collections here
        /// hold AstAdfNameValueNode items.
        /// </summary>
        [AstXNameBinding("Script")] public VulcanCollection<string> InitScripts { get; private set; }
        [AstXNameBinding] public string InstancePoolId { get; set; }
        [AstXNameBinding] public string NodeType { get; set; }
        /// <summary>
        /// SparkConfigurations and SparkEnvVars hold the same item type but bind to different
        /// names, "Configuration" and "Variable". Those names are what set them apart.
        /// </summary>
        [AstXNameBinding("Configuration")] public VulcanCollection<AstAdfNameValueNode> SparkConfigurations { get; private set; }
        [AstXNameBinding("Variable")] public VulcanCollection<AstAdfNameValueNode> SparkEnvVars { get; private set; }
        /// <summary>
        /// WorkerCount and WorkerScaleOption are text, so nothing on this class checks their range
        /// or form.
        /// </summary>
        [AstXNameBinding] public string WorkerCount { get; set; }
        [AstXNameBinding] public string WorkerScaleOption { get; set; }
        [AstXNameBinding] public string WorkspaceResourceId { get; set; }
        [AstXNameBinding] public string WorkspaceUri { get; set; }
        public static string ClusterVersionDefaultValue => null;
        public static string ExistingClusterIdDefaultValue => null;
        public static string InstancePoolIdDefaultValue => null;
        public static string NodeTypeDefaultValue => null;
        public static string WorkerCountDefaultValue => null;
        public static string WorkerScaleOptionDefaultValue => null;
        public static string WorkspaceResourceIdDefaultValue => null;
        public static string WorkspaceUriDefaultValue => null;
    }

    public partial class AstAdfAzureFileStorageLinkedServiceNode : AstAdfAzureStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// File storage declares its own Username, Password and PasswordKVS, because the Azure
        /// storage base it derives from has none. Its connection string and SAS properties come
        /// from that base.
        /// </summary>
        public AstAdfAzureFileStorageLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        [AstXNameBinding] public string FileShare { get; set; }
        [AstXNameBinding] public string Host { get; set; }
        /// <summary>
        /// Password has an in-place and a Key Vault form. Only Username, among the credentials, has
        /// a static default.
        /// </summary>
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Snapshot { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
        public static string FileShareDefaultValue => null;
        public static string HostDefaultValue => null;
        public static string SnapshotDefaultValue => null;
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfAzureFunctionLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds the function key in two forms plus Url. Url is the only property here with a
        /// static default.
        /// </summary>
        public AstAdfAzureFunctionLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string FunctionKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode FunctionKeyKVS { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfAzureKeyVaultLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Beyond the base members it holds only Url. It has no AstAdfKeyVaultSecretNode property
        /// of its own.
        /// </summary>
        public AstAdfAzureKeyVaultLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfAzureMLServiceLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Unlike the Machine Learning node below, ServicePrincipalKey here has a Key Vault form,
        /// ServicePrincipalKeyKVS.
        /// </summary>
        public AstAdfAzureMLServiceLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string MlWorkspace { get; set; }
        [AstXNameBinding] public string ResourceGroup { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalKeyKVS { get; set; }
        [AstXNameBinding] public string SubscriptionId { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        public static string MlWorkspaceDefaultValue => null;
        public static string ResourceGroupDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string SubscriptionIdDefaultValue => null;
        public static string TenantDefaultValue => null;
    }

    public partial class AstAdfAzureMachineLearningLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// ApiKey has neither a Key Vault form nor a static default. ServicePrincipalKey has a null
        /// static default, which is unusual among the secrets in this document.
        /// </summary>
        public AstAdfAzureMachineLearningLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ApiKey { get; set; }
        [AstXNameBinding] public string Endpoint { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        [AstXNameBinding] public string UpdateResourceEndpoint { get; set; }
        public static string EndpointDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string ServicePrincipalKeyDefaultValue => null;
        public static string TenantDefaultValue => null;
        public static string UpdateResourceEndpointDefaultValue => null;
    }

    public partial class AstAdfAzureMariaDbLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Azure MariaDB, MySQL and PostgreSQL hold the connection string pair plus a PasswordKVS
        /// with no in-place Password property. So the only password property they carry is a Key
        /// Vault secret reference.
        /// </summary>
        public AstAdfAzureMariaDbLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfAzureMySqlLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        public AstAdfAzureMySqlLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfAzurePostgreSqlLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        public AstAdfAzurePostgreSqlLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfAzureSearchIndexLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// The search key comes in an in-place and a Key Vault form, Key and KeyKVS. Url is the
        /// only property with a static default.
        /// </summary>
        public AstAdfAzureSearchIndexLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Key { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode KeyKVS { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfAzureSqlDataWarehouseLinkedServiceNode : AstAdfSqlServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Gets the connection string pair, PasswordKVS and the service principal set from
        /// AstAdfSqlServerLinkedServiceBaseNode, and adds only AzureCloudType.
        /// </summary>
        public AstAdfAzureSqlDataWarehouseLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
    }

    public partial class AstAdfAzureSqlDatabaseLinkedServiceNode : AstAdfSqlServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Same shape as the data warehouse and managed instance nodes. Each of the three holds its
        /// own copy of the "AzurePublic" default.
        /// </summary>
        public AstAdfAzureSqlDatabaseLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
    }

    public partial class AstAdfAzureSqlMiLinkedServiceNode : AstAdfSqlServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Only the concrete type tells this node apart from the other two Azure SQL nodes, since
        /// their members are the same.
        /// </summary>
        public AstAdfAzureSqlMiLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
    }

    public abstract partial class AstAdfAzureStorageLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Declares the same ConnectionString and ConnectionStringKVS pair as the interface but
        /// does not implement it. So casting a blob, file or table storage node to
        /// IAstAdfConnectionStringLinkedServiceBaseNode fails.
        /// </summary>
        public AstAdfAzureStorageLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Only the Key Vault form of the account key lives here, and none of the three storage
        /// nodes declares a plain AccountKey.
        /// </summary>
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccountKeyKVS { get; set; }
        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        /// <summary>
        /// SasTokenKVS has no in-place SasToken beside it, while SasUri comes in both forms.
        /// </summary>
        [AstXNameBinding] public AstAdfKeyVaultSecretNode SasTokenKVS { get; set; }
        [AstXNameBinding] public string SasUri { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode SasUriKVS { get; set; }
    }

    public partial class AstAdfAzureTableStorageLinkedServiceNode : AstAdfAzureStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// Table storage adds nothing to the storage base, so its members are exactly the inherited
        /// connection string, SAS and account key properties.
        /// </summary>
        public AstAdfAzureTableStorageLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfBasicAuthenticationRetailLinkedServiceBaseNode : AstAdfRetailServicesLinkedServiceBaseNode
    {
        /// <summary>
        /// Concur, Eloqua and Jira derive from this class. It repeats the Username, Password and
        /// PasswordKVS trio of AstAdfAuthenticatedLinkedServiceBaseNode on a separate branch, so
        /// these nodes also get the three retail flags that start at "true".
        /// </summary>
        public AstAdfBasicAuthenticationRetailLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfCassandraLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Inherits its credentials from the authenticated base and adds connection details. All
        /// three added strings have null static defaults.
        /// </summary>
        public AstAdfCassandraLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string HostDefaultValue => null;
        public static string PortDefaultValue => null;
    }

    public abstract partial class AstAdfClientAuthenticationRetailLinkedServiceBaseNode : AstAdfRetailServicesLinkedServiceBaseNode
    {
        /// <summary>
        /// Hubspot, Marketo, Paypal, Responsys, Salesforce Marketing Cloud, ServiceNow and Square
        /// derive from this class. So does the Google base and, through it, BigQuery. Each gets
        /// ClientId, ClientSecret, ClientSecretKVS and the three retail flags.
        /// </summary>
        public AstAdfClientAuthenticationRetailLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClientId { get; set; }
        [AstXNameBinding] public string ClientSecret { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ClientSecretKVS { get; set; }
        public static string ClientIdDefaultValue => null;
    }

    public abstract partial class AstAdfCloudStorageLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Serves S3, S3-compatible, Google Cloud Storage and Oracle Cloud Storage. AccessKeyId and
        /// SecretAccessKey each come in an in-place and a Key Vault form.
        /// </summary>
        public AstAdfCloudStorageLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccessKeyId { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessKeyIdKVS { get; set; }
        [AstXNameBinding] public string SecretAccessKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode SecretAccessKeyKVS { get; set; }
        [AstXNameBinding] public string ServiceUrl { get; set; }
        public static string AccessKeyIdDefaultValue => null;
        public static string ServiceUrlDefaultValue => null;
    }

    public partial class AstAdfCommonDataServiceForAppsLinkedServiceNode : AstAdfDynamicsLinkedServiceBaseNode
    {
        /// <summary>
        /// Common Data Service for Apps, Dynamics CRM and Dynamics derive from
        /// AstAdfDynamicsLinkedServiceBaseNode and add nothing. Only their concrete type tells them
        /// apart.
        /// </summary>
        public AstAdfCommonDataServiceForAppsLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfConcurLinkedServiceNode : AstAdfBasicAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Declares ClientId itself, because the basic authentication retail base has no client
        /// properties.
        /// </summary>
        public AstAdfConcurLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClientId { get; set; }
        public static string ClientIdDefaultValue => null;
    }

    public partial class AstAdfCouchbaseLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// CredStringKVS is a Key Vault property with no in-place counterpart here. It stands
        /// beside the usual connection string pair.
        /// </summary>
        public AstAdfCouchbaseLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode CredStringKVS { get; set; }
    }

    public partial class AstAdfDb2LinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Implements the connection string interface and also declares Server, Database, Username
        /// and password properties directly. It does not inherit them from the server or
        /// authenticated bases.
        /// </summary>
        public AstAdfDb2LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CertificateCommon { get; set; }
        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string PackageCollection { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Server { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string CertificateCommonDefaultValue => null;
        public static string DatabaseDefaultValue => null;
        public static string PackageCollectionDefaultValue => null;
        public static string ServerDefaultValue => null;
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfDrillLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Drill has the same members as Greenplum, Netezza and Vertica: a connection string pair
        /// and a PasswordKVS with no in-place Password.
        /// </summary>
        public AstAdfDrillLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfDynamicsAxLinkedServiceNode : AstAdfServicePrincipalLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds AadResourceId and Url to the service principal base. Both have null static
        /// defaults.
        /// </summary>
        public AstAdfDynamicsAxLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AadResourceId { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string AadResourceIdDefaultValue => null;
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfDynamicsCrmLinkedServiceNode : AstAdfDynamicsLinkedServiceBaseNode
    {
        public AstAdfDynamicsCrmLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfDynamicsLinkedServiceBaseNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Shared by the three Dynamics nodes. It adds deployment, host, organization and service
        /// principal settings to the authenticated base's credentials, and every added string has a
        /// null static default.
        /// </summary>
        public AstAdfDynamicsLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string DeploymentType { get; set; }
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string Organization { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        /// <summary>
        /// ServicePrincipalCredential has an in-place and a Key Vault form, while
        /// ServicePrincipalCredentialType is a plain string.
        /// </summary>
        [AstXNameBinding] public string ServicePrincipalCredential { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalCredentialKVS { get; set; }
        [AstXNameBinding] public string ServicePrincipalCredentialType { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServiceUri { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string DeploymentTypeDefaultValue => null;
        public static string HostDefaultValue => null;
        public static string OrganizationDefaultValue => null;
        public static string PortDefaultValue => null;
        public static string ServicePrincipalCredentialTypeDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string ServiceUriDefaultValue => null;
    }

    public partial class AstAdfDynamicsLinkedServiceNode : AstAdfDynamicsLinkedServiceBaseNode
    {
        public AstAdfDynamicsLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfEloquaLinkedServiceNode : AstAdfBasicAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds only Endpoint to the basic authentication retail base, with a null static default.
        /// </summary>
        public AstAdfEloquaLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Endpoint { get; set; }
        public static string EndpointDefaultValue => null;
    }

    public partial class AstAdfFileServerLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Host to the authenticated base. A file server node therefore carries Username,
        /// Password, PasswordKVS and Host.
        /// </summary>
        public AstAdfFileServerLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Host { get; set; }
        public static string HostDefaultValue => null;
    }

    public partial class AstAdfFtpLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// A new FTP node has EnableServerCertificateValidation set to "true" and EnableSsl set to
        /// "false", both copied from the static defaults. AuthenticationType, Host and Port start
        /// null.
        /// </summary>
        public AstAdfFtpLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string EnableServerCertificateValidation { get; set; } = EnableServerCertificateValidationDefaultValue;
        [AstXNameBinding] public string EnableSsl { get; set; } = EnableSslDefaultValue;
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string EnableServerCertificateValidationDefaultValue => "true";
        public static string EnableSslDefaultValue => "false";
        public static string HostDefaultValue => null;
        public static string PortDefaultValue => null;
    }

    public partial class AstAdfGoogleAdWordsLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Derives straight from the linked service base even though it has a ClientId. It gets no
        /// ClientSecret and none of the retail flags, and its only Key Vault form is for
        /// DeveloperToken.
        /// </summary>
        public AstAdfGoogleAdWordsLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClientId { get; set; }
        [AstXNameBinding] public string CustomerId { get; set; }
        [AstXNameBinding] public string DeveloperToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode DeveloperTokenKVS { get; set; }
        public static string ClientIdDefaultValue => null;
        public static string CustomerIdDefaultValue => null;
    }

    public partial class AstAdfGoogleBigQueryLinkedServiceNode : AstAdfGoogleLinkedServiceBaseNode
    {
        /// <summary>
        /// The chain runs AstAdfGoogleLinkedServiceBaseNode, then the client authentication retail
        /// base, the retail base and the linked service base. So a fresh node holds "true" in the
        /// three retail flags and "false" in UseSystemTrustStore and RequestGoogleDriveScope.
        /// </summary>
        public AstAdfGoogleBigQueryLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AdditionalProjects { get; set; }
        [AstXNameBinding] public string Project { get; set; }
        [AstXNameBinding] public string RequestGoogleDriveScope { get; set; } = RequestGoogleDriveScopeDefaultValue;
        public static string AdditionalProjectsDefaultValue => null;
        public static string ProjectDefaultValue => null;
        public static string RequestGoogleDriveScopeDefaultValue => "false";
    }

    public partial class AstAdfGoogleCloudStorageLinkedServiceNode : AstAdfCloudStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds nothing to the cloud storage base, so its members match the Oracle Cloud Storage
        /// node exactly.
        /// </summary>
        public AstAdfGoogleCloudStorageLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfGoogleLinkedServiceBaseNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Only BigQuery derives from this class in this document. It adds Google-specific
        /// authentication settings, and RefreshToken is the only one with a Key Vault form.
        /// </summary>
        public AstAdfGoogleLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Email { get; set; }
        [AstXNameBinding] public string KeyFilePath { get; set; }
        [AstXNameBinding] public string RefreshToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode RefreshTokenKVS { get; set; }
        [AstXNameBinding] public string TrustedCertPath { get; set; }
        /// <summary>
        /// Starts at "false". Hive, Impala, Phoenix, Presto and Spark each declare a separate
        /// UseSystemTrustStore with their own "false" default.
        /// </summary>
        [AstXNameBinding] public string UseSystemTrustStore { get; set; } = UseSystemTrustStoreDefaultValue;
        public static string AuthenticationTypeDefaultValue => null;
        public static string EmailDefaultValue => null;
        public static string KeyFilePathDefaultValue => null;
        public static string TrustedCertPathDefaultValue => null;
        public static string UseSystemTrustStoreDefaultValue => "false";
    }

    public partial class AstAdfGreenplumLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Greenplum holds the connection string pair and a Key Vault password with no in-place
        /// Password.
        /// </summary>
        public AstAdfGreenplumLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfHBaseLinkedServiceNode : AstAdfApacheLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds HttpPath to the Apache base, so its members are those of the Apache group plus one.
        /// </summary>
        public AstAdfHBaseLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string HttpPath { get; set; }
        public static string HttpPathDefaultValue => null;
    }

    public partial class AstAdfHDInsightAdvancedPropertyNode : AstNamedNode
    {
        /// <summary>
        /// A named item with a Value. It is the item type of all eight HDInsight configuration
        /// lists on the on-demand node.
        /// </summary>
        public AstAdfHDInsightAdvancedPropertyNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfHdInsightLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Refers to another linked service through LinkedService under the name
        /// "LinkedServiceName". It declares its own Username and Password with no Key Vault form,
        /// and IsEspEnabled starts at "false".
        /// </summary>
        public AstAdfHdInsightLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClusterUri { get; set; }
        [AstXNameBinding] public string FileSystem { get; set; }
        [AstXNameBinding] public string IsEspEnabled { get; set; } = IsEspEnabledDefaultValue;
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string ClusterUriDefaultValue => null;
        public static string FileSystemDefaultValue => null;
        public static string IsEspEnabledDefaultValue => "false";
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfHdInsightOnDemandLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds the on-demand cluster settings. It has two single references to other linked
        /// services and one list of references, plus many configuration lists.
        /// </summary>
        public AstAdfHdInsightOnDemandLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A list of AstAdfLinkedServiceReferenceNode items. By contrast, LinkedService and
        /// HCatalogLinkedService below are single properties typed as the linked service base.
        /// </summary>
        [AstXNameBinding("LinkedServiceReference")] public VulcanCollection<AstAdfLinkedServiceReferenceNode> AdditionalLinkedServices { get; private set; }
        [AstXNameBinding] public string ClusterNamePrefix { get; set; }
        /// <summary>
        /// ClusterPassword, ClusterSshPassword and ServicePrincipalKey have no Key Vault forms on
        /// this node, so each can only be given in place.
        /// </summary>
        [AstXNameBinding] public string ClusterPassword { get; set; }
        [AstXNameBinding] public string ClusterResourceGroup { get; set; }
        [AstXNameBinding] public string ClusterSize { get; set; }
        [AstXNameBinding] public string ClusterSshPassword { get; set; }
        [AstXNameBinding] public string ClusterSshUserName { get; set; }
        [AstXNameBinding] public string ClusterType { get; set; }
        [AstXNameBinding] public string ClusterUserName { get; set; }
        /// <summary>
        /// CoreConfigurations and the HBase, Hdfs, Hive, MapReduce, Oozie, Storm and Yarn lists all
        /// bind the same name, "HDInsightAdvancedProperty". That name does not tell them apart;
        /// only their property names differ.
        /// </summary>
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> CoreConfigurations { get; private set; }
        [AstXNameBinding] public string DataNodeSize { get; set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> HBaseConfigurations { get; private set; }
        /// <summary>
        /// Bound as "HCatalogLinkedServiceName" and typed as the linked service base, so it takes a
        /// node in the same way LinkedService does.
        /// </summary>
        [AstXNameBinding("HCatalogLinkedServiceName")] public AstAdfLinkedServiceBaseNode HCatalogLinkedService { get; set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> HdfsConfigurations { get; private set; }
        [AstXNameBinding] public string HeadNodeSize { get; set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> HiveConfigurations { get; private set; }
        [AstXNameBinding] public string HostSubscriptionId { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> MapReduceConfigurations { get; private set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> OozieConfigurations { get; private set; }
        [AstXNameBinding] public string OsType { get; set; }
        [AstXNameBinding("ScriptAction")] public VulcanCollection<AstAdfHdInsightScriptActionNode> ScriptActions { get; private set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public string SparkVersion { get; set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> StormConfigurations { get; private set; }
        [AstXNameBinding] public string Subnet { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        /// <summary>
        /// TimeToLive, Version and the node sizes are text, so nothing on this class checks their
        /// form.
        /// </summary>
        [AstXNameBinding] public string TimeToLive { get; set; }
        [AstXNameBinding] public string Version { get; set; }
        [AstXNameBinding] public string VirtualNetworkId { get; set; }
        [AstXNameBinding("HDInsightAdvancedProperty")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> YarnConfigurations { get; private set; }
        [AstXNameBinding] public string ZookeeperNodeSize { get; set; }
        public static string ClusterNamePrefixDefaultValue => null;
        public static string ClusterResourceGroupDefaultValue => null;
        public static string ClusterSizeDefaultValue => null;
        public static string ClusterSshUserNameDefaultValue => null;
        public static string ClusterTypeDefaultValue => null;
        public static string ClusterUserNameDefaultValue => null;
        public static string DataNodeSizeDefaultValue => null;
        public static string HeadNodeSizeDefaultValue => null;
        public static string HostSubscriptionIdDefaultValue => null;
        public static string OsTypeDefaultValue => null;
        public static string ServicePrincipalIdDefaultValue => null;
        public static string SparkVersionDefaultValue => null;
        public static string SubnetDefaultValue => null;
        public static string TenantDefaultValue => null;
        public static string TimeToLiveDefaultValue => null;
        public static string VersionDefaultValue => null;
        public static string VirtualNetworkIdDefaultValue => null;
        public static string ZookeeperNodeSizeDefaultValue => null;
    }

    public partial class AstAdfHdInsightScriptActionNode : AstNamedNode
    {
        /// <summary>
        /// A named item holding Parameters, Roles and Uri, all with null static defaults.
        /// ScriptActions on the on-demand node holds these.
        /// </summary>
        public AstAdfHdInsightScriptActionNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Parameters { get; set; }
        [AstXNameBinding] public string Roles { get; set; }
        [AstXNameBinding] public string Uri { get; set; }
        public static string ParametersDefaultValue => null;
        public static string RolesDefaultValue => null;
        public static string UriDefaultValue => null;
    }

    public partial class AstAdfHdfsLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds AuthenticationType and Url to the authenticated base's credentials.
        /// </summary>
        public AstAdfHdfsLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfHiveLinkedServiceNode : AstAdfApacheLinkedServiceBaseNode
    {
        /// <summary>
        /// Has the most members of the Apache group: HTTP path, server type, discovery mode,
        /// transport and ZooKeeper settings, plus its own UseSystemTrustStore.
        /// </summary>
        public AstAdfHiveLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string HttpPath { get; set; }
        [AstXNameBinding] public string ServerType { get; set; }
        [AstXNameBinding] public string ServiceDiscoveryMode { get; set; }
        [AstXNameBinding] public string ThriftTransportProtocol { get; set; }
        [AstXNameBinding] public string UseNativeQuery { get; set; }
        /// <summary>
        /// Starts at "false" from Hive's own static default, independent of the same-named property
        /// on the other Apache nodes.
        /// </summary>
        [AstXNameBinding] public string UseSystemTrustStore { get; set; } = UseSystemTrustStoreDefaultValue;
        [AstXNameBinding] public string ZooKeeperNameSpace { get; set; }
        public static string HttpPathDefaultValue => null;
        public static string ServerTypeDefaultValue => null;
        public static string ServiceDiscoveryModeDefaultValue => null;
        public static string ThriftTransportProtocolDefaultValue => null;
        public static string UseNativeQueryDefaultValue => null;
        public static string UseSystemTrustStoreDefaultValue => "false";
        public static string ZooKeeperNameSpaceDefaultValue => null;
    }

    public partial class AstAdfHttpLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds certificate, header and URL settings to the authenticated base.
        /// EnableServerCertificateValidation starts at "true".
        /// </summary>
        public AstAdfHttpLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Items are AstAdfLinkedServiceAuthHeaderNode, each a name with a Value or ValueKVS. The
        /// OData and REST nodes bind the same "LinkedServiceAuthHeader" name.
        /// </summary>
        [AstXNameBinding("LinkedServiceAuthHeader")] public VulcanCollection<AstAdfLinkedServiceAuthHeaderNode> AuthHeaders { get; private set; }
        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string CertThumbprint { get; set; }
        [AstXNameBinding] public string EmbeddedCertData { get; set; }
        [AstXNameBinding] public string EnableServerCertificateValidation { get; set; } = EnableServerCertificateValidationDefaultValue;
        [AstXNameBinding] public string Url { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string CertThumbprintDefaultValue => null;
        public static string EmbeddedCertDataDefaultValue => null;
        public static string EnableServerCertificateValidationDefaultValue => "true";
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfHubspotLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds the access and refresh tokens, each in two forms, to the client authentication
        /// retail base. Neither token has a static default.
        /// </summary>
        public AstAdfHubspotLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AccessToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessTokenKVS { get; set; }
        [AstXNameBinding] public string RefreshToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode RefreshTokenKVS { get; set; }
    }

    public partial class AstAdfImpalaLinkedServiceNode : AstAdfApacheLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds only UseSystemTrustStore, starting at "false", to the Apache base.
        /// </summary>
        public AstAdfImpalaLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string UseSystemTrustStore { get; set; } = UseSystemTrustStoreDefaultValue;
        public static string UseSystemTrustStoreDefaultValue => "false";
    }

    public partial class AstAdfInformixLinkedServiceNode : AstAdfOdbcLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds nothing to the ODBC base, so it shares all members with the ODBC and Microsoft
        /// Access nodes.
        /// </summary>
        public AstAdfInformixLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfJiraLinkedServiceNode : AstAdfBasicAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Host and Port to the basic authentication retail base, both with null static
        /// defaults.
        /// </summary>
        public AstAdfJiraLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        public static string HostDefaultValue => null;
        public static string PortDefaultValue => null;
    }

    public partial class AstAdfLinkedServiceAuthHeaderNode : AstNamedNode
    {
        /// <summary>
        /// The header value comes in an in-place and a Key Vault form. Neither form has a static
        /// default.
        /// </summary>
        public AstAdfLinkedServiceAuthHeaderNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ValueKVS { get; set; }
    }

    public abstract partial class AstAdfLinkedServiceBaseNode : AstNamedNode
    {
        /// <summary>
        /// Root of every linked service node here. It carries the members common to all of them and
        /// derives the ARM template expressions from Name.
        /// </summary>
        public AstAdfLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Bound as "Property". It holds AstAdfNameValueNode items, the same item type the
        /// Databricks node uses for tags and Spark settings.
        /// </summary>
        [AstXNameBinding("Property")] public VulcanCollection<AstAdfNameValueNode> AdditionalConnectionProperties { get; private set; }
        [AstXNameBinding("AdfAnnotation")] public VulcanCollection<string> AdfAnnotations { get; private set; }
        [AstXNameBinding] public AstAdfConnectViaNode ConnectVia { get; set; }
        [AstXNameBinding] public string EncryptedCredential { get; set; }
        /// <summary>
        /// RawJsonProperties and RawJsonTypeProperties are plain strings, so nothing in this class
        /// parses or checks their JSON.
        /// </summary>
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        [AstXNameBinding] public string RawJsonTypeProperties { get; set; }
        /// <summary>
        /// Computed on each read from the current Name, with trailing whitespace removed and
        /// leading whitespace kept. For example, a Name of "Sales " gives
        /// "[concat(parameters('factoryName'), '/Sales')]". A null Name makes TrimEnd throw a
        /// NullReferenceException.
        /// </summary>
        public string ArmTemplateName => "[concat(parameters('factoryName'), '/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// Built the same way as ArmTemplateName, but under the linkedServices path. A Name of
        /// "Sales " gives "[concat(variables('factoryId'), '/linkedServices/Sales')]", so both
        /// values follow any rename of the node.
        /// </summary>
        public string ArmTemplateId => "[concat(variables('factoryId'), '/linkedServices/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// EncryptedCredential is the only base property with a static default member, and that
        /// default is null.
        /// </summary>
        public static string EncryptedCredentialDefaultValue => null;
    }

    public partial class AstAdfMagentoLinkedServiceNode : AstAdfAccessTokenRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds only Host to the access-token retail base. Shopify has the same shape.
        /// </summary>
        public AstAdfMagentoLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Host { get; set; }
        public static string HostDefaultValue => null;
    }

    public partial class AstAdfMariaDbLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Database, Port and Server have no static default members here, unlike most nodes. All
        /// three still start null.
        /// </summary>
        public AstAdfMariaDbLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        [AstXNameBinding] public string Server { get; set; }
    }

    public partial class AstAdfMarketoLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Endpoint to the client authentication retail base, with a null static default.
        /// </summary>
        public AstAdfMarketoLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Endpoint { get; set; }
        public static string EndpointDefaultValue => null;
    }

    public partial class AstAdfMicrosoftAccessLinkedServiceNode : AstAdfOdbcLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds nothing to the ODBC base.
        /// </summary>
        public AstAdfMicrosoftAccessLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfMongoDbAtlasLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Database has no static default here, while the MongoDB V2 node's Database has a null
        /// one. Both start null, so fresh nodes behave the same.
        /// </summary>
        public AstAdfMongoDbAtlasLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Database { get; set; }
    }

    public partial class AstAdfMongoDbLinkedServiceNode : AstAdfServerDatabaseLinkedServiceBaseNode
    {
        /// <summary>
        /// Inherits Server and Database through the server database base and the credentials from
        /// the authenticated base. It adds AuthSource, AuthenticationType and Port.
        /// </summary>
        public AstAdfMongoDbLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthSource { get; set; }
        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        public static string AuthSourceDefaultValue => null;
        public static string AuthenticationTypeDefaultValue => null;
        public static string PortDefaultValue => null;
    }

    public partial class AstAdfMongoDbV2LinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds the connection string pair and Database, the same members as the Atlas and Cosmos
        /// DB MongoDB nodes.
        /// </summary>
        public AstAdfMongoDbV2LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Database { get; set; }
        public static string DatabaseDefaultValue => null;
    }

    public partial class AstAdfMySqlLegacyLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Unlike the Azure MySQL node, it has an in-place Password beside PasswordKVS.
        /// </summary>
        public AstAdfMySqlLegacyLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfMySqlLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Does not implement the connection string interface. Its server, port, database, SSL mode
        /// and credentials are separate properties with no static defaults.
        /// </summary>
        public AstAdfMySqlLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        [AstXNameBinding] public string Server { get; set; }
        [AstXNameBinding] public string SslMode { get; set; }
        [AstXNameBinding] public string Username { get; set; }
    }

    public partial class AstAdfNetezzaLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Netezza holds the connection string pair and a Key Vault password with no in-place
        /// Password.
        /// </summary>
        public AstAdfNetezzaLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfODataLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// AzureCloudType here has no initializer and no static default. So unlike the Azure nodes
        /// it starts null, not "AzurePublic".
        /// </summary>
        public AstAdfODataLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("LinkedServiceAuthHeader")] public VulcanCollection<AstAdfLinkedServiceAuthHeaderNode> AuthHeaders { get; private set; }
        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string AzureCloudType { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string UrlDefaultValue => null;
    }

    public abstract partial class AstAdfOdbcLinkedServiceBaseNode : AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds AuthenticationType and a Credential pair to the authenticated connection-string
        /// base, for the ODBC, Informix and Microsoft Access nodes.
        /// </summary>
        public AstAdfOdbcLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Credential { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode CredentialKVS { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
    }

    public partial class AstAdfOdbcLinkedServiceNode : AstAdfOdbcLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds nothing to AstAdfOdbcLinkedServiceBaseNode. It is the plain member of the ODBC
        /// group.
        /// </summary>
        public AstAdfOdbcLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOffice365LinkedServiceNode : AstAdfServicePrincipalLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Office365Tenant beside the inherited Tenant. These are two separate string
        /// properties, both starting null.
        /// </summary>
        public AstAdfOffice365LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Office365Tenant { get; set; }
        public static string Office365TenantDefaultValue => null;
    }

    public partial class AstAdfOracleCloudStorageLinkedServiceNode : AstAdfCloudStorageLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds nothing to the cloud storage base.
        /// </summary>
        public AstAdfOracleCloudStorageLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfOracleLegacyLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Oracle Legacy holds a connection string pair and a PasswordKVS with no in-place
        /// Password.
        /// </summary>
        public AstAdfOracleLegacyLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfOracleLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Does not implement the connection string interface. It holds server, authentication type
        /// and credential properties directly, and Password has both forms.
        /// </summary>
        public AstAdfOracleLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Server { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string ServerDefaultValue => null;
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfOracleServiceCloudLinkedServiceNode : AstAdfRetailServicesLinkedServiceBaseNode
    {
        /// <summary>
        /// Derives straight from the retail base and declares its own Username and Password pair.
        /// It does not use the basic authentication retail base, although it has the same three
        /// members.
        /// </summary>
        public AstAdfOracleServiceCloudLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfPaypalLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Host to the client authentication retail base.
        /// </summary>
        public AstAdfPaypalLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Host { get; set; }
        public static string HostDefaultValue => null;
    }

    public partial class AstAdfPhoenixLinkedServiceNode : AstAdfApacheLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds HttpPath and its own UseSystemTrustStore, which starts at "false", to the Apache
        /// base.
        /// </summary>
        public AstAdfPhoenixLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string HttpPath { get; set; }
        [AstXNameBinding] public string UseSystemTrustStore { get; set; } = UseSystemTrustStoreDefaultValue;
        public static string HttpPathDefaultValue => null;
        public static string UseSystemTrustStoreDefaultValue => "false";
    }

    public partial class AstAdfPostgreSqlLegacyLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds the connection string pair plus Password in both forms, like MySQL Legacy.
        /// </summary>
        public AstAdfPostgreSqlLegacyLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfPostgreSqlLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Does not implement the connection string interface. Only Database, Port and Server have
        /// static defaults; Username and SslMode have none.
        /// </summary>
        public AstAdfPostgreSqlLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        [AstXNameBinding] public string Server { get; set; }
        [AstXNameBinding] public string SslMode { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string DatabaseDefaultValue => null;
        public static string PortDefaultValue => null;
        public static string ServerDefaultValue => null;
    }

    public partial class AstAdfPrestoLinkedServiceNode : AstAdfApacheLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Catalog, ServerVersion, TimeZoneId and its own UseSystemTrustStore, which starts at
        /// "false", to the Apache base.
        /// </summary>
        public AstAdfPrestoLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Catalog { get; set; }
        [AstXNameBinding] public string ServerVersion { get; set; }
        [AstXNameBinding] public string TimeZoneId { get; set; }
        [AstXNameBinding] public string UseSystemTrustStore { get; set; } = UseSystemTrustStoreDefaultValue;
        public static string CatalogDefaultValue => null;
        public static string ServerVersionDefaultValue => null;
        public static string TimeZoneIdDefaultValue => null;
        public static string UseSystemTrustStoreDefaultValue => "false";
    }

    public partial class AstAdfQuickBooksLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Derives from the linked service base but declares UseEncryptedEndpoints itself, starting
        /// at "true". It has no host or peer verification flags.
        /// </summary>
        public AstAdfQuickBooksLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// AccessToken, AccessTokenSecret and ConsumerSecret each have a Key Vault form.
        /// ConsumerKey and CompanyId are plain strings.
        /// </summary>
        [AstXNameBinding] public string AccessToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessTokenKVS { get; set; }
        [AstXNameBinding] public string AccessTokenSecret { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode AccessTokenSecretKVS { get; set; }
        [AstXNameBinding] public string CompanyId { get; set; }
        [AstXNameBinding] public string ConsumerKey { get; set; }
        [AstXNameBinding] public string ConsumerSecret { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConsumerSecretKVS { get; set; }
        [AstXNameBinding] public string Endpoint { get; set; }
        [AstXNameBinding] public string UseEncryptedEndpoints { get; set; } = UseEncryptedEndpointsDefaultValue;
        public static string CompanyIdDefaultValue => null;
        public static string ConsumerKeyDefaultValue => null;
        public static string EndpointDefaultValue => null;
        public static string UseEncryptedEndpointsDefaultValue => "true";
    }

    public partial class AstAdfResponsysLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Endpoint to the client authentication retail base, with the same shape as Marketo.
        /// </summary>
        public AstAdfResponsysLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Endpoint { get; set; }
        public static string EndpointDefaultValue => null;
    }

    public partial class AstAdfRestServiceLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Declares its own credentials, auth headers and service principal settings.
        /// AzureCloudType starts at "AzurePublic" and EnableServerCertificateValidation at "true".
        /// </summary>
        public AstAdfRestServiceLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AadResourceId { get; set; }
        /// <summary>
        /// Shares the AstAdfLinkedServiceAuthHeaderNode item type and "LinkedServiceAuthHeader"
        /// binding name with the HTTP and OData nodes.
        /// </summary>
        [AstXNameBinding("LinkedServiceAuthHeader")] public VulcanCollection<AstAdfLinkedServiceAuthHeaderNode> AuthHeaders { get; private set; }
        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string AzureCloudType { get; set; } = AzureCloudTypeDefaultValue;
        [AstXNameBinding] public string EnableServerCertificateValidation { get; set; } = EnableServerCertificateValidationDefaultValue;
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalKeyKVS { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string AadResourceIdDefaultValue => null;
        public static string AuthenticationTypeDefaultValue => null;
        public static string AzureCloudTypeDefaultValue => "AzurePublic";
        public static string EnableServerCertificateValidationDefaultValue => "true";
        public static string UrlDefaultValue => null;
        public static string UsernameDefaultValue => null;
    }

    public abstract partial class AstAdfRetailServicesLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Every node below it starts with all three flags at "true". Those are string values
        /// copied from the static defaults, before any constructor body runs.
        /// </summary>
        public AstAdfRetailServicesLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string UseEncryptedEndpoints { get; set; } = UseEncryptedEndpointsDefaultValue;
        [AstXNameBinding] public string UseHostVerification { get; set; } = UseHostVerificationDefaultValue;
        [AstXNameBinding] public string UsePeerVerification { get; set; } = UsePeerVerificationDefaultValue;
        public static string UseEncryptedEndpointsDefaultValue => "true";
        public static string UseHostVerificationDefaultValue => "true";
        public static string UsePeerVerificationDefaultValue => "true";
    }

    public abstract partial class AstAdfSalesforceLinkedServiceBaseNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Shared by the Salesforce and Service Cloud nodes. It adds EnvironmentUrl and a
        /// SecurityToken pair to the authenticated base's credentials.
        /// </summary>
        public AstAdfSalesforceLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string EnvironmentUrl { get; set; }
        [AstXNameBinding] public string SecurityToken { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode SecurityTokenKVS { get; set; }
        public static string EnvironmentUrlDefaultValue => null;
    }

    public partial class AstAdfSalesforceLinkedServiceNode : AstAdfSalesforceLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds ApiVersion, with a null static default, to the Salesforce base.
        /// </summary>
        public AstAdfSalesforceLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ApiVersion { get; set; }
        public static string ApiVersionDefaultValue => null;
    }

    public partial class AstAdfSalesforceMarketingCloudLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds nothing to the client authentication retail base. ClientId, ClientSecret,
        /// ClientSecretKVS and the retail flags are all it has.
        /// </summary>
        public AstAdfSalesforceMarketingCloudLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSalesforceServiceCloudLinkedServiceNode : AstAdfSalesforceLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds ExtendedProperties, a plain string with a null default, to the Salesforce base.
        /// </summary>
        public AstAdfSalesforceServiceCloudLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ExtendedProperties { get; set; }
        public static string ExtendedPropertiesDefaultValue => null;
    }

    public partial class AstAdfSapBusinessWarehouseLinkedServiceNode : AstAdfServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Inherits Server and the credentials through AstAdfServerLinkedServiceBaseNode. ClientId
        /// and SystemNumber here have no static default members.
        /// </summary>
        public AstAdfSapBusinessWarehouseLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClientId { get; set; }
        [AstXNameBinding] public string SystemNumber { get; set; }
    }

    public partial class AstAdfSapCloudForCustomerLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Url to the authenticated base, with the same members as the SAP ECC node.
        /// </summary>
        public AstAdfSapCloudForCustomerLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfSapEccLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Only the concrete type tells this node apart from SAP Cloud for Customer.
        /// </summary>
        public AstAdfSapEccLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfSapHanaLinkedServiceNode : AstAdfServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds AuthenticationType to the server base, which gives Server and the credentials.
        /// </summary>
        public AstAdfSapHanaLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
    }

    public partial class AstAdfSapOpenHubLinkedServiceNode : AstAdfServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds the SAP client, language, logon group, message server and system settings. Every
        /// added string has a null static default.
        /// </summary>
        public AstAdfSapOpenHubLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClientId { get; set; }
        [AstXNameBinding] public string Language { get; set; }
        [AstXNameBinding] public string LogonGroup { get; set; }
        [AstXNameBinding] public string MessageServer { get; set; }
        [AstXNameBinding] public string MessageServerService { get; set; }
        [AstXNameBinding] public string SystemId { get; set; }
        [AstXNameBinding] public string SystemNumber { get; set; }
        public static string ClientIdDefaultValue => null;
        public static string LanguageDefaultValue => null;
        public static string LogonGroupDefaultValue => null;
        public static string MessageServerDefaultValue => null;
        public static string MessageServerServiceDefaultValue => null;
        public static string SystemIdDefaultValue => null;
        public static string SystemNumberDefaultValue => null;
    }

    public partial class AstAdfSapTableLinkedServiceNode : AstAdfServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds the SAP Open Hub settings plus the SNC settings. All of them are strings with null
        /// static defaults.
        /// </summary>
        public AstAdfSapTableLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ClientId { get; set; }
        [AstXNameBinding] public string Language { get; set; }
        [AstXNameBinding] public string LogonGroup { get; set; }
        [AstXNameBinding] public string MessageServer { get; set; }
        [AstXNameBinding] public string MessageServerService { get; set; }
        [AstXNameBinding] public string SncLibraryPath { get; set; }
        [AstXNameBinding] public string SncMode { get; set; }
        [AstXNameBinding] public string SncMyName { get; set; }
        [AstXNameBinding] public string SncPartner { get; set; }
        [AstXNameBinding] public string SncQop { get; set; }
        [AstXNameBinding] public string SystemId { get; set; }
        [AstXNameBinding] public string SystemNumber { get; set; }
        public static string ClientIdDefaultValue => null;
        public static string LanguageDefaultValue => null;
        public static string LogonGroupDefaultValue => null;
        public static string MessageServerDefaultValue => null;
        public static string MessageServerServiceDefaultValue => null;
        public static string SncLibraryPathDefaultValue => null;
        public static string SncModeDefaultValue => null;
        public static string SncMyNameDefaultValue => null;
        public static string SncPartnerDefaultValue => null;
        public static string SncQopDefaultValue => null;
        public static string SystemIdDefaultValue => null;
        public static string SystemNumberDefaultValue => null;
    }

    public abstract partial class AstAdfServerDatabaseLinkedServiceBaseNode : AstAdfServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Base of the Amazon Redshift, MongoDB and Sybase nodes. It adds Database to the server
        /// base.
        /// </summary>
        public AstAdfServerDatabaseLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Database { get; set; }
        public static string DatabaseDefaultValue => null;
    }

    public abstract partial class AstAdfServerLinkedServiceBaseNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// Base of the server database base and the SAP BW, HANA, Open Hub and Table nodes. It adds
        /// Server to the authenticated base's credentials.
        /// </summary>
        public AstAdfServerLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Server { get; set; }
        public static string ServerDefaultValue => null;
    }

    public partial class AstAdfServiceNowLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds an authentication type, endpoint and its own Username and Password pair to the
        /// client authentication retail base. So a ServiceNow node holds both client and user
        /// credentials.
        /// </summary>
        public AstAdfServiceNowLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Endpoint { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string EndpointDefaultValue => null;
        public static string UsernameDefaultValue => null;
    }

    public abstract partial class AstAdfServicePrincipalLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Base of the Data Explorer, Dynamics AX, Office 365 and SharePoint Online List nodes.
        /// ServicePrincipalKey comes in both forms and has no static default.
        /// </summary>
        public AstAdfServicePrincipalLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalKeyKVS { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        public static string ServicePrincipalIdDefaultValue => null;
        public static string TenantDefaultValue => null;
    }

    public partial class AstAdfSftpLinkedServiceNode : AstAdfAuthenticatedLinkedServiceBaseNode
    {
        /// <summary>
        /// SkipHostKeyValidation starts at "false". PassPhrase and PrivateKeyContent each have a
        /// Key Vault form, while PrivateKeyPath is a plain string.
        /// </summary>
        public AstAdfSftpLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string HostKeyFingerprint { get; set; }
        [AstXNameBinding] public string PassPhrase { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PassPhraseKVS { get; set; }
        [AstXNameBinding] public string Port { get; set; }
        [AstXNameBinding] public string PrivateKeyContent { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PrivateKeyContentKVS { get; set; }
        [AstXNameBinding] public string PrivateKeyPath { get; set; }
        [AstXNameBinding] public string SkipHostKeyValidation { get; set; } = SkipHostKeyValidationDefaultValue;
        public static string AuthenticationTypeDefaultValue => null;
        public static string HostDefaultValue => null;
        public static string HostKeyFingerprintDefaultValue => null;
        public static string PortDefaultValue => null;
        public static string PrivateKeyPathDefaultValue => null;
        public static string SkipHostKeyValidationDefaultValue => "false";
    }

    public partial class AstAdfSharePointOnlineListLinkedServiceNode : AstAdfServicePrincipalLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Url to the service principal base.
        /// </summary>
        public AstAdfSharePointOnlineListLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfShopifyLinkedServiceNode : AstAdfAccessTokenRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Host to the access-token retail base, with the same shape as Magento.
        /// </summary>
        public AstAdfShopifyLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Host { get; set; }
        public static string HostDefaultValue => null;
    }

    public partial class AstAdfSnowflakeLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Implements the connection string interface and also has Password in both forms. The V2
        /// node below does neither.
        /// </summary>
        public AstAdfSnowflakeLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfSnowflakeV2LinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds account, host, warehouse, role and credential properties separately and does not
        /// implement the connection string interface. Password, PassPhrase and PrivateKey each have
        /// a Key Vault form.
        /// </summary>
        public AstAdfSnowflakeV2LinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Account { get; set; }
        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Database { get; set; }
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string PassPhrase { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PassPhraseKVS { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string PrivateKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PrivateKeyKVS { get; set; }
        [AstXNameBinding] public string Role { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        [AstXNameBinding] public string Version { get; set; }
        [AstXNameBinding] public string Warehouse { get; set; }
        public static string AccountDefaultValue => null;
        public static string AuthenticationTypeDefaultValue => null;
        public static string DatabaseDefaultValue => null;
        public static string HostDefaultValue => null;
        public static string RoleDefaultValue => null;
        public static string UsernameDefaultValue => null;
        public static string WarehouseDefaultValue => null;
    }

    public partial class AstAdfSparkLinkedServiceNode : AstAdfApacheLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds HTTP path, server type, transport protocol and its own UseSystemTrustStore, which
        /// starts at "false", to the Apache base.
        /// </summary>
        public AstAdfSparkLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string HttpPath { get; set; }
        [AstXNameBinding] public string ServerType { get; set; }
        [AstXNameBinding] public string ThriftTransportProtocol { get; set; }
        [AstXNameBinding] public string UseSystemTrustStore { get; set; } = UseSystemTrustStoreDefaultValue;
        public static string HttpPathDefaultValue => null;
        public static string ServerTypeDefaultValue => null;
        public static string ThriftTransportProtocolDefaultValue => null;
        public static string UseSystemTrustStoreDefaultValue => "false";
    }

    public abstract partial class AstAdfSqlServerLinkedServiceBaseNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Implements the connection string interface for SQL Server and the three Azure SQL nodes.
        /// The shared service principal key comes in both forms.
        /// </summary>
        public AstAdfSqlServerLinkedServiceBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        /// <summary>
        /// Only the Key Vault form of the password lives on the base. The SQL Server node adds an
        /// in-place Password and Username, but the Azure SQL nodes do not.
        /// </summary>
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
        [AstXNameBinding] public string ServicePrincipalId { get; set; }
        [AstXNameBinding] public string ServicePrincipalKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ServicePrincipalKeyKVS { get; set; }
        [AstXNameBinding] public string Tenant { get; set; }
        public static string ServicePrincipalIdDefaultValue => null;
        public static string TenantDefaultValue => null;
    }

    public partial class AstAdfSqlServerLinkedServiceNode : AstAdfSqlServerLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds the in-place Password and Username to the SQL Server base. Of the two, only
        /// Username has a static default.
        /// </summary>
        public AstAdfSqlServerLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfSquareLinkedServiceNode : AstAdfClientAuthenticationRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Host and RedirectUri, both with null static defaults, to the client authentication
        /// retail base.
        /// </summary>
        public AstAdfSquareLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string RedirectUri { get; set; }
        public static string HostDefaultValue => null;
        public static string RedirectUriDefaultValue => null;
    }

    public partial class AstAdfSybaseLinkedServiceNode : AstAdfServerDatabaseLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds AuthenticationType to the server database base, which supplies Server, Database and
        /// the credentials.
        /// </summary>
        public AstAdfSybaseLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
    }

    public partial class AstAdfTeradataLinkedServiceNode : AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Gets the connection string pair and credentials through
        /// AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode, and adds AuthenticationType
        /// and Server.
        /// </summary>
        public AstAdfTeradataLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AuthenticationType { get; set; }
        [AstXNameBinding] public string Server { get; set; }
        public static string AuthenticationTypeDefaultValue => null;
        public static string ServerDefaultValue => null;
    }

    public partial class AstAdfVerticaLinkedServiceNode : AstAdfLinkedServiceBaseNode, IAstAdfConnectionStringLinkedServiceBaseNode
    {
        /// <summary>
        /// Vertica holds the connection string pair and a PasswordKVS with no in-place Password.
        /// </summary>
        public AstAdfVerticaLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConnectionString { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConnectionStringKVS { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PasswordKVS { get; set; }
    }

    public partial class AstAdfWebTableLinkedServiceNode : AstAdfLinkedServiceBaseNode
    {
        /// <summary>
        /// Holds only Url beside the base members, with a null static default.
        /// </summary>
        public AstAdfWebTableLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Url { get; set; }
        public static string UrlDefaultValue => null;
    }

    public partial class AstAdfXeroLinkedServiceNode : AstAdfRetailServicesLinkedServiceBaseNode
    {
        /// <summary>
        /// Derives straight from the retail base. ConsumerKey and PrivateKey each come in an
        /// in-place and a Key Vault form.
        /// </summary>
        public AstAdfXeroLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ConsumerKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode ConsumerKeyKVS { get; set; }
        [AstXNameBinding] public string Host { get; set; }
        [AstXNameBinding] public string PrivateKey { get; set; }
        [AstXNameBinding] public AstAdfKeyVaultSecretNode PrivateKeyKVS { get; set; }
        public static string HostDefaultValue => null;
    }

    public partial class AstAdfZohoLinkedServiceNode : AstAdfAccessTokenRetailLinkedServiceBaseNode
    {
        /// <summary>
        /// Adds Endpoint to the access-token retail base. Only this member sets it apart from the
        /// Magento and Shopify nodes, which add Host instead.
        /// </summary>
        public AstAdfZohoLinkedServiceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Endpoint { get; set; }
        public static string EndpointDefaultValue => null;
    }
}
