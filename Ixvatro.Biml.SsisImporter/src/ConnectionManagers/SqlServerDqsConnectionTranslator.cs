/*
 * Builds a Biml SQL Server Data Quality Services connection from an SSIS connection manager. The
 * qualifier is the text after a DQS: prefix in the CreationName property. The server is the Value
 * attribute of InnerObject/ServerName in the object data. This translator reads the object data
 * root directly instead of a ConnectionManager child element. It returns the node it built rather
 * than the result of RegisterConnection.
 */
using System;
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
using Ixvatro.Biml.SsisImporter.Properties;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static class SqlServerDqsConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager);
            
            AstSqlServerDqsConnectionNode sqlServerDqsConnection = new AstSqlServerDqsConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            string creationName = connectionManager.GetSsisPropertyValue<string>("CreationName", null);

            // The prefix test ignores case, so DQS:abc and dqs:abc both give the qualifier abc. A
            // missing CreationName or any other prefix leaves Qualifier unset.
            if (creationName != null && creationName.StartsWith("DQS:", StringComparison.OrdinalIgnoreCase))
            {
                sqlServerDqsConnection.Qualifier = creationName.Substring("DQS:".Length);
            }

            Utility.ApplyDescription(context, connectionManager, sqlServerDqsConnection);
            sqlServerDqsConnection.Name = connectionManager.Name;
            sqlServerDqsConnection.DelayValidation = connectionManager.GetSsisPropertyValue("DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            XElement innerObjectElement = element.Element("InnerObject");

            // Each level is checked for null, so a missing InnerObject, ServerName or Value
            // attribute just leaves Server unset.
            if (innerObjectElement != null)
            {
                XElement server = innerObjectElement.Element("ServerName");

                if (server != null)
                {
                    XAttribute serverValue = server.Attribute("Value");

                    if (serverValue != null)
                    {
                        sqlServerDqsConnection.Server = serverValue.Value;
                    }
                }
            }

            context.SsisImportResults.RegisterConnection(sqlServerDqsConnection);

            return sqlServerDqsConnection;
        }
    }
}
