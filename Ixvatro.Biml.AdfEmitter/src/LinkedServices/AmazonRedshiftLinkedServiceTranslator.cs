/*
 * Produces the ADF linked service for an Amazon Redshift node by taking the generic
 * server-and-database linked service and adding a port entry to its type properties, passing the
 * node's default port value alongside. A log event is opened before this work and ended in the
 * finally block.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AmazonRedshiftLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAmazonRedshiftLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent =
                    LoggingManager.TryDefaultLogStart
                    (
                        false,
                        "Emit ADF LinkedService",
                        "AstAdfAmazonRedshiftLinkedServiceNode",
                        linkedServiceNode.ScopedName
                    );

                // The shared server/database translation runs first, so the port entry goes into
                // the type-property collection that this translation returns.
                var linkedService =
                    ServerDatabaseLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                linkedService.Properties.TypeProperties.AddSimple
                (
                    context,
                    "port",
                    linkedServiceNode.Port,
                    AstAdfAmazonRedshiftLinkedServiceNode.PortDefaultValue,
                    false,
                    linkedServiceNode?.GetType(),
                    "Port"
                );

                return linkedService;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
