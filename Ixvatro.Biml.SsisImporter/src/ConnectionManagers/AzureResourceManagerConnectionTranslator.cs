/*
 * Turns an SSIS Azure Resource Manager connection manager into a Biml connection node.
 * TranslateConnection creates and names the node. If an AzureResourceManagerConnectionManager
 * element with no namespace is present, it passes that element's ConnectionString attribute to
 * ParseConnectionString, which reads ApplicationId, TenantId and Environment from it as key/value
 * pairs. The node is registered with the import results whether or not the element exists, so a
 * manager without it yields a node with only name and description set.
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
    internal static class AzureResourceManagerConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager,
            IFrameworkItem parentItem, Context context)
        {
            // Notice we're a bit less strict than normal in the lookup here. The SSIS 2012 version
            // deviated from the established standard and did not apply a Dts namespace.
            XmlNamespaceManager namespaceManager;
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager).Element(XName.Get("AzureResourceManagerConnectionManager"));

            AstAzureResourceManagerConnectionNode connection = new AstAzureResourceManagerConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, connection);
            connection.Name = connectionManager.Name;

            if (element != null)
            {
                string connectionString = Utility.GetAttributeValue<string>(element, "ConnectionString");
                ParseConnectionString(connection, connectionString);
            }

            return context.SsisImportResults.RegisterConnection(connection);
        }

        private static void ParseConnectionString(AstAzureResourceManagerConnectionNode connection, string connectionString)
        {
            string applicationId;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("ApplicationId", connectionString, out applicationId);
            string tenantId;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("TenantId", connectionString, out tenantId);
            string environment;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch("Environment", connectionString, out environment);

            connection.ApplicationId = applicationId;
            connection.TenantId = tenantId;
            // The environment text is always mapped to an enum value, so a missing or unrecognised
            // name still produces a setting.
            connection.Environment = StringToAzureResourceManagerEnvironment(environment);
        }

        /// <summary>
        /// Matches the exact names case-sensitively; anything else, including null or "azurecloud"
        /// in lower case, falls to the default and returns AzureCloud.
        /// </summary>
        private static AzureResourceManagerEnvironment StringToAzureResourceManagerEnvironment(string environment)
        {
            switch(environment)
            {
                case "AzureCloud" :
                    return AzureResourceManagerEnvironment.AzureCloud;
                case "AzureUSGovernment":
                    return AzureResourceManagerEnvironment.AzureUSGovernment;
                case "AzureChinaCloud":
                    return AzureResourceManagerEnvironment.AzureChinaCloud;
                default:
                    return AzureResourceManagerEnvironment.AzureCloud;
            }
        }
    }
}
