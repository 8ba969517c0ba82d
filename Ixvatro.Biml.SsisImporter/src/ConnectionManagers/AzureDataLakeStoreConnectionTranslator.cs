using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Utility.Database;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class AzureDataLakeStoreConnectionTranslator
    {
        /// <summary>
        /// 
        /// <HadoopConnectionManager RetainSameConnection="0" AxToken="" ConnectionString="WebHdfsHost=[account].azuredatalakestore.net;" WebHdfsUserName="[client id]" WebHdfsPassword="xxxxxx" WebHdfsAuthType="AzureADServiceIdentity">
        ///   <Header2 VType="9">This data source uses Azure Active Directory (AAD) authentication. ClientId must be provided instead of Password. Alternatively, implicit authentication can be used by leaving all password and token fields as blank.</Header2>
        ///   <Header3 VType="9" />
        ///   <Header4 VType="9" />
        ///   <Header5 VType="9" />
        /// </HadoopConnectionManager>
        /// 
        /// <HadoopConnectionManager RetainSameConnection="0" AxToken="" ConnectionString="WebHdfsHost=[account].azuredatalakestore.net;" WebHdfsUserName="" WebHdfsPassword="" WebHdfsAuthType="AzureADUserIdentity">
        ///   <Header2 VType="9">This data source uses Azure Active Directory (AAD) authentication. ClientId must be provided instead of Password. Alternatively, implicit authentication can be used by leaving all password and token fields as blank.</Header2>
        ///   <Header3 VType="9" />
        ///   <Header4 VType="9" />
        ///   <Header5 VType="9" />
        /// </HadoopConnectionManager>
        /// </summary>
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager,
            IFrameworkItem parentItem, Context context)
        {
            // Notice we're a bit less strict than normal in the lookup here. The SSIS 2012 version
            // deviated from the established standard and did not apply a Dts namespace.
            XmlNamespaceManager namespaceManager;
            // Looked up without a namespace, so the element is only found when it has no
            // namespace.
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager).Element(XName.Get("HadoopConnectionManager"));

            AstAzureDataLakeStoreConnectionNode connection = new AstAzureDataLakeStoreConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, connection);
            connection.Name = connectionManager.Name;

            // When the element is absent, the connection keeps only its name and description.
            if (element != null)
            {
                string connectionString = Utility.GetAttributeValue<string>(element, "ConnectionString");
                ParseConnectionString(connection, connectionString);
            }

            return context.SsisImportResults.RegisterConnection(connection);
        }

        /// <summary>
        /// Copies the host and maps the auth type. Unknown or missing types leave authentication
        /// unset.
        /// </summary>
        private static void ParseConnectionString(AstAzureDataLakeStoreConnectionNode connection, string connectionString)
        {
            string host;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsHost", connectionString, out host);
            string username;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsUserName", connectionString, out username);
            string type;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsAuthType", connectionString, out type);
            string domain;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsDomain", connectionString, out domain);

            connection.Host = host;

            // Under service identity, WebHdfsUserName holds the client id and WebHdfsDomain holds
            // the tenant.
            if (!string.IsNullOrWhiteSpace(type) && string.Equals(type, "AzureADServiceIdentity", System.StringComparison.InvariantCultureIgnoreCase))
            {
                connection.Authentication = Ixvatro.Languages.Biml.Task.AzureDataLakeStoreAuthentication.ServicePrincipal;
                connection.ClientId = username;
                connection.Tenant = domain;
            }
            else if (!string.IsNullOrWhiteSpace(type) && string.Equals(type, "AzureADUserIdentity", System.StringComparison.InvariantCultureIgnoreCase))
            {
                connection.Authentication = Ixvatro.Languages.Biml.Task.AzureDataLakeStoreAuthentication.UserIdentity;
                connection.Username = username;
            }
        }
    }
}
