/*
 * Adds credential entries to a linked service built by the general linked-service translator: a
 * username as a simple property, and a password as both a secure string and a key-vault secret.
 * One overload fixes the property names to username and password, and the other lets a caller
 * choose different names for the same two values.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AuthenticatedLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAuthenticatedLinkedServiceBaseNode linkedServiceNode)
        {
            return
                GetLinkedService
                (
                    context,
                    linkedServiceNode,
                    "username",
                    "password"
                );                    
        }

        internal static LinkedService GetLinkedService(Context context, AstAdfAuthenticatedLinkedServiceBaseNode linkedServiceNode, string usernamePropertyName, string passwordPropertyName)
        {
            var linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            linkedService.Properties.TypeProperties.AddSimple
            (
                context,
                usernamePropertyName,
                linkedServiceNode.Username,
                AstAdfAuthenticatedLinkedServiceBaseNode.UsernameDefaultValue,
                false,
                linkedServiceNode?.GetType(),
                "Username"
            );

            // The secure string and the key-vault secret share one property name,
            // passwordPropertyName, and take their values from Password and PasswordKVS
            // respectively.
            linkedService.Properties.TypeProperties.AddSecureString(context, passwordPropertyName, linkedServiceNode.Password);
            linkedService.Properties.TypeProperties.AddKeyVaultSecret
            (
                context,
                passwordPropertyName,
                linkedServiceNode.PasswordKVS
            );

            return linkedService;
        }
    }
}
