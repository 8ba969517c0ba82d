/*
 * Builds an AstMsmqConnectionNode from a connection manager. It sets the name, description and
 * DelayValidation. The queue path is taken from the ConnectionString attribute of the
 * MsmqConnectionManager element in the ObjectData XML. The node is registered with the import
 * results and the registration result is returned.
 */
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Xml.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class MsmqConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);
            // This lookup uses no namespace, unlike the DTS-namespaced ConnectionManager lookups
            // elsewhere. An MsmqConnectionManager element in a namespace would not be found.
            var msmqConnectionManagerElement = objectDataElement.Element("MsmqConnectionManager");

            var astMsmqConnectionNode = new AstMsmqConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astMsmqConnectionNode);

            astMsmqConnectionNode.Name = connectionManager.Name;
            astMsmqConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            // If either the element or its ConnectionString attribute is missing, Path keeps the
            // node's default, and the node is still registered.
            if (msmqConnectionManagerElement != null)
            {
                var connectionString = msmqConnectionManagerElement.Attribute("ConnectionString");
                if (connectionString != null)
                {
                    astMsmqConnectionNode.Path = connectionString.Value;
                }
            }

            return context.SsisImportResults.RegisterConnection(astMsmqConnectionNode);
        }
    }
}
