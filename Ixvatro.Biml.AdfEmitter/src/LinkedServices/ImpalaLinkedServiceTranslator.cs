/*
 * Emits the Impala linked service by running the Apache base translator and then adding the
 * optional useSystemTrustStore flag. The work is logged as one event closed in finally.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class ImpalaLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfImpalaLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfImpalaLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = ApacheLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // This trust-store flag sits alongside the SSL options the Apache base already
                // wrote, such as trustedCertPath.
                linkedService.Properties.TypeProperties.AddSimple(context, "useSystemTrustStore", linkedServiceNode.UseSystemTrustStore, AstAdfImpalaLinkedServiceNode.UseSystemTrustStoreDefaultValue, false, linkedServiceNode?.GetType(), "UseSystemTrustStore");
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
