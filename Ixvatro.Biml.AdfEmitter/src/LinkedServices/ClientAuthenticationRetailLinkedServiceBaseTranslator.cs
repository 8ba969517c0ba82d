/*
 * Shared step for retail-service nodes that authenticate with a client id and secret. The retail
 * base translator creates the linked service, and this method appends clientId and clientSecret,
 * the secret given either as a secure string or as a Key Vault reference. It opens no log event
 * itself, so it runs inside whatever event its caller started.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class ClientAuthenticationRetailLinkedServiceBaseTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfClientAuthenticationRetailLinkedServiceBaseNode linkedServiceNode) {

            LinkedService linkedService = RetailServicesLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode);

            // clientId is optional here, whereas the Concur translator writes its own clientId as
            // required.
            linkedService.Properties.TypeProperties.AddSimple(context, "clientId", linkedServiceNode.ClientId, AstAdfClientAuthenticationRetailLinkedServiceBaseNode.ClientIdDefaultValue, false, linkedServiceNode?.GetType(), "ClientId");
            linkedService.Properties.TypeProperties.AddSecureString(context, "clientSecret", linkedServiceNode.ClientSecret, false);
            linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "clientSecret", linkedServiceNode.ClientSecretKVS, false);

            return linkedService;
        }
    }
}
