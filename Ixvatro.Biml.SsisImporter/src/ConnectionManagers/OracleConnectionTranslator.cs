/*
 * Builds an AstOracleConnectionNode from a connection manager. The connection string and retain
 * flag are taken from the text of the OraConnectionString and OraRetain children of an
 * un-namespaced OracleXMLPackage element. Unlike the other translators here, DelayValidation is
 * not set, so the node keeps its own default. The node is registered with the import results and
 * the registration result is returned.
 */
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Xml.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class OracleConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);

            var oracleXmlPackageElement = objectDataElement.Element("OracleXMLPackage");

            var astOracleConnectionNode = new AstOracleConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astOracleConnectionNode);

            astOracleConnectionNode.Name = connectionManager.Name;

            // Each value is set only when its element exists, so a missing package or child
            // element leaves the node's defaults in place.
            if (oracleXmlPackageElement != null)
            {
                var connectionStringElement = oracleXmlPackageElement.Element("OraConnectionString");
                if(connectionStringElement != null)
                {
                    astOracleConnectionNode.ConnectionString = connectionStringElement.Value;
                }

                var retainElement = oracleXmlPackageElement.Element("OraRetain");
                if(retainElement != null)
                {
                    // bool.Parse accepts "true" or "false" in any case, with surrounding
                    // whitespace. Other text, such as "1", throws FormatException and ends this
                    // translation.
                    astOracleConnectionNode.RetainSameConnection = bool.Parse(retainElement.Value);
                }
            }

            return context.SsisImportResults.RegisterConnection(astOracleConnectionNode);
        }
    }
}
