/*
 * Emits the Greenplum linked service from the connection-string base translator and adds an
 * optional Key Vault password reference, logging the work as one event.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class GreenplumLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfGreenplumLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfGreenplumLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode);
                // As in the Drill translator, the Key Vault password is written under pwd.
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "pwd", linkedServiceNode.PasswordKVS, false);
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
