/*
 * Converts an SSIS Azure Storage connection manager into a Biml storage connection node.
 * TranslateConnection creates and names the node. When the object data holds an
 * AzureStorageConnectionManager element, it hands that element's ConnectionString attribute to
 * ParseConnectionString. ParseConnectionString reads the settings as key/value pairs and sets
 * either developer storage or the account, domain, protocol, Data Lake Gen2 and managed identity
 * options. The node is registered with the import results in either case.
 */
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Utility.Database;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class AzureStorageConnectionTranslator
    {
        /// <summary>
        /// <AzureStorageConnectionManager ConnectionString="BlockBlobEndpoint=;DefaultEndpointsProtocol=https;EndpointSuffix=core.windows.net;AccountName=[account];TableEndpoint=;AccountKey=[key];QueueEndpoint=;FileEndpoint=">
        /// <Header6 VType="9">BlockBlobEndpoint=;DefaultEndpointsProtocol=https;EndpointSuffix=core.windows.net;AccountName=[account];TableEndpoint=;AccountKey=[key];QueueEndpoint=;FileEndpoint=</Header6>
        /// </AzureStorageConnectionManager>
        /// 
        /// <!-- Local storage -->
        /// <AzureStorageConnectionManager ConnectionString="BlockBlobEndpoint=;DefaultEndpointsProtocol=http;EndpointSuffix=core.windows.net;UseDevelopmentStorage=true;TableEndpoint=;QueueEndpoint=;FileEndpoint=">
        ///   <Header6 VType="9">BlockBlobEndpoint=;DefaultEndpointsProtocol=http;EndpointSuffix=core.windows.net;UseDevelopmentStorage=true;TableEndpoint=;QueueEndpoint=;FileEndpoint=</Header6>
        /// </AzureStorageConnectionManager>
        /// 
        /// </summary>
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager,
            IFrameworkItem parentItem, Context context)
        {
            // Notice we're a bit less strict than normal in the lookup here. The SSIS 2012 version
            // deviated from the established standard and did not apply a Dts namespace.
            XmlNamespaceManager namespaceManager;
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager).Element(XName.Get("AzureStorageConnectionManager"));

            AstAzureStorageConnectionNode connection = new AstAzureStorageConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, connection);
            connection.Name = connectionManager.Name;

            // A missing element leaves the registered node with only its name and description set.
            if (element != null)
            {
                string connectionString = Utility.GetAttributeValue<string>(element, "ConnectionString");
                ParseConnectionString(connection, connectionString);
            }

            return context.SsisImportResults.RegisterConnection(connection);
        }

        private static void ParseConnectionString(AstAzureStorageConnectionNode connection, string connectionString)
        {
            string localStorageSetting;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("UseDevelopmentStorage", connectionString, out localStorageSetting);

            string protocol, account, domain, serviceType;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("ServiceType", connectionString, out serviceType);
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>(
                "DefaultEndpointsProtocol", connectionString, out protocol);
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("AccountName", connectionString, out account);
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("EndpointSuffix", connectionString, out domain);

            string useManagedIdentity;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("ConnectUsingManagedIdentity", connectionString, out useManagedIdentity);

            // Any non-blank UseDevelopmentStorage value selects developer storage, and then
            // account, domain, protocol, service type and managed identity are all left unused, so
            // the node keeps its own defaults for them.
            if (!string.IsNullOrWhiteSpace(localStorageSetting))
            {
                connection.UseDeveloperStorage = true;
            }
            else
            {
                connection.Account = account;
                connection.StorageDomain = domain;
                // Gen2 is set only when ServiceType contains "AzureBlobFS" with exactly that
                // casing; a missing ServiceType gives false.
                connection.UseAdlsGen2 = !string.IsNullOrEmpty(serviceType) && serviceType.Contains("AzureBlobFS");

                // Only a protocol equal to "http", in any letter case, turns HTTPS off; a missing
                // protocol or any other value such as "https" keeps it on.
                if (string.Equals(protocol, "http", System.StringComparison.CurrentCultureIgnoreCase))
                {
                    connection.UseHttps = false;
                }
                else
                {
                    connection.UseHttps = true;
                }

                // The flag is on when the lower-cased value contains "true", so "True" and "TRUE"
                // both count, while a missing key gives false.
                connection.UseManagedIdentity = !string.IsNullOrEmpty(useManagedIdentity) && useManagedIdentity.ToLower().Contains("true");
            }
        }
    }
}
