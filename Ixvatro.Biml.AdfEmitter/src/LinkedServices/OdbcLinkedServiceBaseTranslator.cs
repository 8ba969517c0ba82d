using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfOdbcLinkedServiceBaseNode"/> into the format required by the data factory API
    /// </summary>
    internal class OdbcLinkedServiceBaseTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfOdbcLinkedServiceBaseNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfOdbcLinkedServiceBaseNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfOdbcLinkedServiceBaseNode linkedServiceNode)
        {
            // Passes "userName" with a capital N instead of the base default "username", to match
            // the JSON key used by ODBC-style services.
            var newLinkedService = AuthenticatedConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "userName", "password");
            newLinkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfOdbcLinkedServiceBaseNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), "AuthenticationType");
            // The credential is a separate secret from the password, and each can be inline or
            // come from key vault.
            newLinkedService.Properties.TypeProperties.AddSecureString(context, "credential", linkedServiceNode.Credential);
            newLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "credential", linkedServiceNode.CredentialKVS);
            return newLinkedService;
        }

    }
}
