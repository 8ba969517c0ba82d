/*
 * Builds a Biml SQL Server PDW connection from an SSIS connection manager. The connection string,
 * staging database and loader port are read as attributes of a SQLPDWConnectionManager element,
 * each falling back to the node's default when absent. The qualifier is the CreationName text
 * after an SQLPDW: prefix. After registration, the method returns the node built here, not the
 * value RegisterConnection returns.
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
    static class SqlServerPdwConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager)
                .Element("SQLPDWConnectionManager");

            AstSqlServerPdwConnectionNode pdwConnection = new AstSqlServerPdwConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // This is read before the other properties but applied only at the end, and it is null
            // when the property is missing.
            string creationName = connectionManager.GetSsisPropertyValue<string>("CreationName", null);

            Utility.ApplyDescription(context, connectionManager, pdwConnection);
            pdwConnection.Name = connectionManager.Name;
            pdwConnection.DelayValidation = connectionManager.GetSsisPropertyValue("DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            pdwConnection.ConnectionString = element.GetAttributeValue<string>("ConnectionString", AstDbConnectionNode.ConnectionStringDefaultValue);
            pdwConnection.StagingDatabase = element.GetAttributeValue<string>("StagingDatabase", AstSqlServerPdwConnectionNode.StagingDatabaseDefaultValue);
            pdwConnection.LoaderPort = element.GetAttributeValue<int>("LoaderPort", AstSqlServerPdwConnectionNode.LoaderPortDefaultValue);

            // The prefix match ignores case, so SQLPDW:abc and sqlpdw:abc both give the qualifier
            // abc. Any other CreationName leaves Qualifier unset.
            if (creationName != null && creationName.StartsWith("SQLPDW:", StringComparison.OrdinalIgnoreCase))
            {
                pdwConnection.Qualifier = creationName.Substring("SQLPDW:".Length);
            }

            context.SsisImportResults.RegisterConnection(pdwConnection);

            return pdwConnection;
        }
    }
}
