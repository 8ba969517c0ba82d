/*
 * Emits the Eloqua linked service. The basic-authentication retail step supplies the username and
 * password, and then a required endpoint is added. The work runs inside a log event closed in
 * finally.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class EloquaLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfEloquaLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfEloquaLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = BasicAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The endpoint is required, so it is always passed with the required flag even
                // though the node type also supplies a default.
                linkedService.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfEloquaLinkedServiceNode.EndpointDefaultValue, true, linkedServiceNode?.GetType(), "Endpoint");
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
