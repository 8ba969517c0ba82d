/*
 * Builds the Azure PostgreSQL linked service. The connection-string base translator produces the
 * object, and then an optional Key Vault reference for the password is added, all inside a log
 * event closed in the finally block.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class AzurePostgreSqlLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzurePostgreSqlLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfAzurePostgreSqlLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode);
                // The secret is added after the base call, so it sits alongside the
                // connection-string properties already in TypeProperties.
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS, false);
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
