/*
 * Builds an AstOdbcConnectionNode from a connection manager. DelayValidation comes from the SSIS
 * properties. The connection string and Retain flag come from the DTS-namespaced ConnectionManager
 * element of the ObjectData XML. Both are converted using the version in the import options. The
 * node is registered with the import results and the registration result is returned.
 */
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Xml.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class OdbcConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);
            var connectionManagerElement = objectDataElement.Element(XName.Get("ConnectionManager", DtsConstants.XmlNamespace));

            var astOdbcConnectionNode = new AstOdbcConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astOdbcConnectionNode);

            astOdbcConnectionNode.Name = connectionManager.Name;

            astOdbcConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
            // The connection string defaults to AstDbConnectionNode's value, the same default used
            // by the Excel translator.
            astOdbcConnectionNode.ConnectionString = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, connectionManagerElement, xmlNsMgr, "ConnectionString", AstDbConnectionNode.ConnectionStringDefaultValue);
            // The "Retain" value becomes RetainSameConnection, with AstDbConnectionNode's default.
            astOdbcConnectionNode.RetainSameConnection = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, connectionManagerElement, xmlNsMgr, "Retain", AstDbConnectionNode.RetainSameConnectionDefaultValue);

            return context.SsisImportResults.RegisterConnection(astOdbcConnectionNode);
        }
    }
}
