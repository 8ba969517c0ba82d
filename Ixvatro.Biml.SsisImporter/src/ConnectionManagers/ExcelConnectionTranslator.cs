/*
 * Builds an AstExcelOleDbConnectionNode from a connection manager and its ObjectData XML.
 * DelayValidation comes from the SSIS properties. The connection string and Retain flag come from
 * the DTS-namespaced ConnectionManager child element. Each of those two is converted using the
 * SSIS version from the import options and a default from AstDbConnectionNode. The node is then
 * registered with the import results and the registration result is returned.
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
    static internal class ExcelConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);
            // The lookup is qualified with DtsConstants.XmlNamespace, so an element named
            // ConnectionManager with no namespace or another namespace would not match.
            var connectionManagerElement = objectDataElement.Element(XName.Get("ConnectionManager", DtsConstants.XmlNamespace));

            var astExcelOleDbConnectionNode = new AstExcelOleDbConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astExcelOleDbConnectionNode);

            astExcelOleDbConnectionNode.Name = connectionManager.Name;
            astExcelOleDbConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
            astExcelOleDbConnectionNode.ConnectionString = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, connectionManagerElement, xmlNsMgr, "ConnectionString", AstDbConnectionNode.ConnectionStringDefaultValue);
            // The "Retain" value becomes RetainSameConnection. It uses the same
            // AstDbConnectionNode defaults as the ODBC translator.
            astExcelOleDbConnectionNode.RetainSameConnection = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, connectionManagerElement, xmlNsMgr, "Retain", AstDbConnectionNode.RetainSameConnectionDefaultValue);
            
            return context.SsisImportResults.RegisterConnection(astExcelOleDbConnectionNode);
        }
    }
}
