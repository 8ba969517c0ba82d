/*
 * Emits the Couchbase linked service from the connection-string base translator and adds an
 * optional Key Vault reference for the credential string, logging the work as one event.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class CouchbaseLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfCouchbaseLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfCouchbaseLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode);
                // The secret is written as credString, the name this connector uses in place of
                // password.
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "credString", linkedServiceNode.CredStringKVS, false);
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
