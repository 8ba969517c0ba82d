/*
 * Shared step for retail-service nodes that use basic authentication. It takes the linked service
 * from the retail base translator and adds a required username plus a password, given either as a
 * secure string or as a Key Vault secret. The Concur and Eloqua translators call it before adding
 * their own fields. It opens no log event of its own, so its work is logged under the caller's
 * event.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class BasicAuthenticationRetailLinkedServiceBaseTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfBasicAuthenticationRetailLinkedServiceBaseNode linkedServiceNode) {

            LinkedService linkedService = RetailServicesLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode);

            linkedService.Properties.TypeProperties.AddSimple(context, "username", linkedServiceNode.Username, AstAdfBasicAuthenticationRetailLinkedServiceBaseNode.UsernameDefaultValue, true, linkedServiceNode?.GetType(), "Username");
            // Both password forms are passed as optional and are written under the same name,
            // password.
            linkedService.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password, false);
            linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS, false);

            return linkedService;
        }
    }
}
