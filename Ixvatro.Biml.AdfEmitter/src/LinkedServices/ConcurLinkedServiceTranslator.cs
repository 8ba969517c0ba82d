/*
 * Emits the Concur linked service. It runs the basic-authentication retail step, which supplies
 * the username and password, and then adds a required clientId. The whole build is wrapped in a
 * log event closed in finally.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class ConcurLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfConcurLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfConcurLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = BasicAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The client id is added last, after the shared retail and basic-authentication
                // properties are already in TypeProperties.
                linkedService.Properties.TypeProperties.AddSimple(context, "clientId", linkedServiceNode.ClientId, AstAdfConcurLinkedServiceNode.ClientIdDefaultValue, true, linkedServiceNode?.GetType(), "ClientId");
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
