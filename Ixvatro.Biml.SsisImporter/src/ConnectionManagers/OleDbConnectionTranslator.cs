/*
 * Converts an SSIS OLE DB connection manager into a Biml OLE DB connection. The description, name
 * and DelayValidation come from the connection manager itself. The connection string and the
 * retain-connection flag are read from its ConnectionManager object data element in the DTS
 * namespace, with the Ast defaults used when they are absent. The node is registered with the
 * import results and then returned.
 */
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    internal static class OleDbConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var dataElement = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out var namespaceManager);
            var connectionData = dataElement.Element(XName.Get("ConnectionManager", "www.microsoft.com/SqlServer/Dts"));

            var result = new AstOleDbConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, result);
            result.Name = connectionManager.Name;

            result.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            result.ConnectionString = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, connectionData, namespaceManager, "ConnectionString", AstDbConnectionNode.ConnectionStringDefaultValue);
            result.RetainSameConnection = Utility.ConvertObjectDataToBiml<bool>(context.SsisImportOptions.SsisVersion, connectionData, namespaceManager, "Retain", AstDbConnectionNode.RetainSameConnectionDefaultValue);

            // The value returned by RegisterConnection is discarded, and the locally built node is
            // what the method returns.
            context.SsisImportResults.RegisterConnection(result, false);

            return result;
        }
    }
}
