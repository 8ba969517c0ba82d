/*
 * Emits the MariaDB linked service. The authenticated base translator supplies the credential
 * properties. Then a fixed driverVersion and the server, database and port are added as required
 * properties, all inside a log event closed in finally.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class MariaDbLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfMariaDbLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfMariaDbLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode);
                // driverVersion is the constant v2 rather than a node value, so every linked
                // service emitted here carries it. typeof(string) is the security context type
                // because no node property lies behind it.
                linkedService.Properties.TypeProperties.AddSimple(context, "driverVersion", "v2", required: true, securityContextType: typeof(string));
                // The defaults for server, database and port are read from
                // AstAdfPostgreSqlLinkedServiceNode's constants, not from the MariaDB node type.
                // All three are passed as required.
                linkedService.Properties.TypeProperties.AddSimple(context, "server", linkedServiceNode.Server, AstAdfPostgreSqlLinkedServiceNode.ServerDefaultValue, true, linkedServiceNode?.GetType(), "Server");
                linkedService.Properties.TypeProperties.AddSimple(context, "database", linkedServiceNode.Database, AstAdfPostgreSqlLinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), "Database");
                linkedService.Properties.TypeProperties.AddSimple(context, "port", linkedServiceNode.Port, AstAdfPostgreSqlLinkedServiceNode.PortDefaultValue, true, linkedServiceNode?.GetType(), "Port");
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
