/*
 * Builds on the client-authentication retail base linked service, creating it first and then
 * adding Google authentication and certificate settings. The authentication type is always
 * written. The refresh token pair is added only when the type names user authentication. Email,
 * key file path, trusted certificate path and the system trust store flag are then appended
 * whatever the type is. No logging span is opened in this method.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class GoogleLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfGoogleLinkedServiceBaseNode linkedServiceNode)
        {
            LinkedService linkedService = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            linkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfGoogleLinkedServiceBaseNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AuthenticationType));
            // The check is an exact, case-sensitive comparison with the enum member's name. A
            // value such as "userauthentication" therefore fails it, and no refresh token is
            // emitted, although authenticationType itself was already written.
            if (linkedServiceNode.AuthenticationType == AdfOAuth2AuthenticationType.UserAuthentication.ToString())
            {
                linkedService.Properties.TypeProperties.AddSecureString(context, "refreshToken", linkedServiceNode.RefreshToken);
                // As with other secrets here, the refresh token is added as a secure string first
                // and then as a Key Vault reference under the same key.
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "refreshToken", linkedServiceNode.RefreshTokenKVS);
            }

            linkedService.Properties.TypeProperties.AddSimple(context, "email", linkedServiceNode.Email, AstAdfGoogleLinkedServiceBaseNode.EmailDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Email));
            linkedService.Properties.TypeProperties.AddSimple(context, "keyFilePath", linkedServiceNode.KeyFilePath, AstAdfGoogleLinkedServiceBaseNode.KeyFilePathDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.KeyFilePath));
            linkedService.Properties.TypeProperties.AddSimple(context, "trustedCertPath", linkedServiceNode.TrustedCertPath, AstAdfGoogleLinkedServiceBaseNode.TrustedCertPathDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.TrustedCertPath));
            linkedService.Properties.TypeProperties.AddSimple(context, "useSystemTrustStore", linkedServiceNode.UseSystemTrustStore, AstAdfGoogleLinkedServiceBaseNode.UseSystemTrustStoreDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.UseSystemTrustStore));

            return linkedService;
        }
    }
}
