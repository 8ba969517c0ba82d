/*
 * Converts an SSIS OData connection manager into a Biml OData connection, taking properties from a
 * nested ODataConnectionManager element. That element's Url, UserName and AuthType values set the
 * document location, user name and authentication. Its ConnectionString value is then split by
 * ParseConnectionString into domain, timeout, retry, keep-alive and message-size settings. When
 * the outer ConnectionManager element is missing, only the name and description are set.
 * RegisterConnection's result is returned.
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
    static class ODataConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager)
                .Element(XName.Get("ConnectionManager", "www.microsoft.com/SqlServer/Dts"));

            AstODataConnectionNode odataConnection = new AstODataConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            Utility.ApplyDescription(context, connectionManager, odataConnection);
            odataConnection.Name = connectionManager.Name;

            if (element != null)
            {
                // The nested element sits in the same DTS namespace as its parent, and every read
                // that follows uses it rather than the outer element.
                XElement odataConnectionManager = element.Element(XName.Get("ODataConnectionManager", "www.microsoft.com/SqlServer/Dts"));
                string connectionString = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, odataConnectionManager, namespaceManager, "ConnectionString", string.Empty);

                // Set properties of the connection
                odataConnection.DocumentLocation = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, odataConnectionManager, namespaceManager, "Url", AstODataConnectionNode.DocumentLocationDefaultValue);
                odataConnection.Username = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, odataConnectionManager, namespaceManager, "UserName", AstODataConnectionNode.UsernameDefaultValue);

                // An empty default is passed, so a missing AuthType falls through to the default
                // branch of the mapping below.
                string authType = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, odataConnectionManager, namespaceManager, "AuthType", string.Empty);
                odataConnection.Authentication = StringToODataAuthenticationMapping(authType);

                ParseConnectionString(odataConnection, connectionString);
            }

            return context.SsisImportResults.RegisterConnection(odataConnection);
        }

        /// <summary>
        /// Maps the stored authentication names onto the enum by exact match. Any other value,
        /// including an empty string, becomes Windows. Example: BasicAuthentication gives Basic,
        /// while basic gives Windows.
        /// </summary>
        static ODataAuthentication StringToODataAuthenticationMapping(string authentication)
        {
            switch (authentication)
            {
                case "BasicAuthentication": return ODataAuthentication.Basic;
                case "WindowsAuthentication": return ODataAuthentication.Windows;
                case "MicrosoftDynamicsAxOnline": return ODataAuthentication.MicrosoftDynamicsAxOnline;
                case "MicrosoftDynamicsCrmOnline": return ODataAuthentication.MicrosoftDynamicsCrmOnline;
                case "MicrosoftOnlineService": return ODataAuthentication.MicrosoftOnlineService;
                default: return ODataAuthentication.Windows;
            }
        }

        /// <summary>
        /// Several keys contain spaces, such as Time Out and Max Received Message Size, and must be
        /// spelled exactly that way to match. All six values are read before any property is
        /// assigned. The message size is read as a long, while the other numbers are ints.
        /// </summary>
        static void ParseConnectionString(AstODataConnectionNode connection, string connectionString)
        {
            string domain;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<string>("DNS", connectionString, out domain);

            int timeout;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<int>("Time Out", connectionString, out timeout);

            int retryCount;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<int>("Retry Count", connectionString, out retryCount);

            int retrySleep;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<int>("Retry Sleep", connectionString, out retrySleep);

            bool keepAlive;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<bool>("Keep Alive", connectionString, out keepAlive);

            long messageSize;
            DatabaseHelpers.DbConnectionStringBuilderSafeSearch<long>("Max Received Message Size", connectionString, out messageSize);

            connection.Domain = domain;
            connection.Timeout = timeout;
            connection.RetryCount = retryCount;
            connection.RetrySleep = retrySleep;
            connection.KeepAlive = keepAlive;
            connection.MaxReceivedMessageSize = messageSize;
        }
    }
}
