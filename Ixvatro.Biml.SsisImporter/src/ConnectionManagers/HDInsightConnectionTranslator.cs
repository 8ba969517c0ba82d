/*
 * Builds a Biml HDInsight connection from an SSIS connection manager by reading the
 * ConnectionString attribute of an AzureHDInsightConnectionManager element in the object data.
 * Name and description come from the connection manager. ParseConnectionString copies the cluster
 * DNS name and the user name out of that string. The node is handed to RegisterConnection and that
 * call's result is returned.
 */
using System.Xml;
using System.Xml.Linq;
using SSIS = Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Utility;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.SsisEmitter.Object;
using Ixvatro.Biml.SsisEmitter.Object.Interfaces;
using Ixvatro.Utility.Database;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static class HDInsightConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            // This element is looked up without an XML namespace, unlike the DTS-namespaced
            // ConnectionManager element read elsewhere. When it is absent, the connection carries
            // only its name and description.
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager)
                .Element(XName.Get("AzureHDInsightConnectionManager"));

            AstHDInsightConnectionNode hdInsightConnection = new AstHDInsightConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            Utility.ApplyDescription(context, connectionManager, hdInsightConnection);
            hdInsightConnection.Name = connectionManager.Name;

            if (element != null)
            {
                string connectionString = element.GetAttributeValue<string>("ConnectionString");
                ParseConnectionString(hdInsightConnection, connectionString);
            }

            return context.SsisImportResults.RegisterConnection(hdInsightConnection);
        }

        static void ParseConnectionString(AstHDInsightConnectionNode connection, string connectionString)
        {
            string cluster;

            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("ClusterDnsName", connectionString, out cluster);

            string username;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("Username", connectionString, out username);

            connection.Cluster = cluster;
            connection.Username = username;
        }
    }
}
