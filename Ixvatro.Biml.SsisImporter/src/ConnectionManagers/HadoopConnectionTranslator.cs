/*
 * Builds a Biml Hadoop connection from the ConnectionString attribute of a HadoopConnectionManager
 * element in the SSIS object data. After the name and description are set, ParseConnectionString
 * reads fourteen keys, seven per service. It turns them into up to two cluster information nodes,
 * one for WebHCat and one for WebHDFS. A service's node is created only when its Enable key reads
 * true, so a connection can end up with either, both or neither. RegisterConnection's result is
 * returned.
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
using Ixvatro.Languages.Biml.Task;


namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static class HadoopConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            // This element is looked up without a namespace. When it is missing, no connection
            // string is parsed and neither service node is created.
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager)
                .Element(XName.Get("HadoopConnectionManager"));

            AstHadoopConnectionNode hadoopConnection = new AstHadoopConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            Utility.ApplyDescription(context, connectionManager, hadoopConnection);
            hadoopConnection.Name = connectionManager.Name;

            if (element != null)
            {
                string connectionString = element.GetAttributeValue<string>("ConnectionString");
                ParseConnectionString(hadoopConnection, connectionString);
            }

            return context.SsisImportResults.RegisterConnection(hadoopConnection);
        }

        /// <summary>
        /// All fourteen values are read up front, each by key into its own out variable, before
        /// either node is built. The values for a service are used only if that service's Enable
        /// key reads true.
        /// </summary>
        static void ParseConnectionString(AstHadoopConnectionNode connection, string connectionString)
        {
            string hdfsHost;

            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsHost", connectionString, out hdfsHost);

            int hdfsPort;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<int>("WebHdfsPort", connectionString, out hdfsPort);

            string hdfsUserName;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsUserName", connectionString, out hdfsUserName);

            string webHCatHost;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHCatHost", connectionString, out webHCatHost);

            int webHCatPort;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<int>("WebHCatPort", connectionString, out webHCatPort);

            string webHCatUser;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHCatUser", connectionString, out webHCatUser);

            bool enableWebHdfs;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<bool>("EnableWebHdfs", connectionString, out enableWebHdfs);

            bool enableWebHCat;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<bool>("EnableWebHCat", connectionString, out enableWebHCat);

            string webHdfsAuthType;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsAuthType", connectionString, out webHdfsAuthType);

            string webHdfsDomain;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHdfsDomain", connectionString, out webHdfsDomain);

            string webHCatAuthType;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHCatAuthType", connectionString, out webHCatAuthType);

            string webHCatDomain;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("WebHCatDomain", connectionString, out webHCatDomain);

            bool webHdfsIsHttps;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<bool>("WebHdfsIsHttps", connectionString, out webHdfsIsHttps);

            bool webHCatIsHttps;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<bool>("WebHCatIsHttps", connectionString, out webHCatIsHttps);
            
            if (enableWebHCat)
            {
                // The node is parented to the connection and is also stored in the connection's
                // WebHCat property.
                AstHadoopClusterInformationNode webHCat = new AstHadoopClusterInformationNode(connection);
                webHCat.User = webHCatUser;
                webHCat.EnableHTTPS = webHCatIsHttps;
                // The compare is exact and case-sensitive, so only the string Kerberos selects
                // Kerberos. Values such as kerberos, an empty string or a missing key all give
                // Basic.
                webHCat.Authentication = (webHCatAuthType == "Kerberos") ? HadoopAuthentication.Kerberos : HadoopAuthentication.Basic;
                webHCat.Domain = webHCatDomain;
                webHCat.Port = webHCatPort;
                webHCat.Host = webHCatHost;

                connection.WebHCat = webHCat;
            }
            
            if (enableWebHdfs)
            {
                // This block mirrors the WebHCat block but draws on the WebHdfs keys. Note that
                // the user comes from WebHdfsUserName rather than a WebHdfsUser key.
                AstHadoopClusterInformationNode webHdfs = new AstHadoopClusterInformationNode(connection);
                webHdfs.User = hdfsUserName;
                webHdfs.EnableHTTPS = webHdfsIsHttps;
                webHdfs.Authentication = (webHdfsAuthType == "Kerberos") ? HadoopAuthentication.Kerberos : HadoopAuthentication.Basic;
                webHdfs.Domain = webHdfsDomain;
                webHdfs.Port = hdfsPort;
                webHdfs.Host = hdfsHost;

                connection.WebHdfs = webHdfs;
            }
        }
    }
}
