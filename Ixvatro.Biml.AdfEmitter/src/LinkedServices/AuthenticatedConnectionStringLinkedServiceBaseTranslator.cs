using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode"/> into the format required by the data factory API
    /// </summary>
    public class AuthenticatedConnectionStringLinkedServiceBaseTranslator
    {
        /// <summary>
        /// Translates the <see cref="AdfAstNode{AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode}"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode linkedServiceNode)
        {
            // Uses the lowercase key "username" by default. Callers that need other JSON names,
            // such as ODBC with "userName", use the overload below.
            return GetLinkedService(context, linkedServiceNode, "username", "password");
        }

        /// <summary>
        /// The property names are parameters because target types spell the credential keys
        /// differently, while the values always come from Username, Password and PasswordKVS.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode linkedServiceNode, string usernamePropertyName, string passwordPropertyName)
        {
            var newLinkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            newLinkedService.Properties.TypeProperties.AddSimple(context, usernamePropertyName, linkedServiceNode.Username, AstAdfAuthenticatedLinkedServiceBaseNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), "Username");
            // The plain secure string and the key vault reference are written under the same key,
            // one after the other, so which one ends up in the output depends on how those helpers
            // treat a null or already present value.
            newLinkedService.Properties.TypeProperties.AddSecureString(context, passwordPropertyName, linkedServiceNode.Password);
            newLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, passwordPropertyName, linkedServiceNode.PasswordKVS);
            return newLinkedService;
        }

    }
}
