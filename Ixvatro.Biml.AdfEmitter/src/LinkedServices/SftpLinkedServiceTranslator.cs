/*
 * Builds an SFTP linked service. The authenticated base translator supplies the credentials under
 * "userName" and "password". The method then appends host, port, host key settings, authentication
 * type and private key details. skipHostKeyValidation is written only when it converts to true.
 * The private key content and passphrase are each passed as a secure string and as a key vault
 * reference under one name.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SftpLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSftpLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfSftpLinkedServiceNode), linkedServiceNode.ScopedName });

                // The two property names passed here decide how the base translator labels the
                // credential entries.
                var result = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "userName", "password");

                // Host is passed true as the fifth argument and port false; authenticationType
                // below also passes true.
                result.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfSftpLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Host));
                result.Properties.TypeProperties.AddSimple(context, "port", linkedServiceNode.Port, AstAdfSftpLinkedServiceNode.PortDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Port));

                // When the node's value converts to false, the skipHostKeyValidation entry is left
                // out entirely rather than written as false.
                if(linkedServiceNode.SkipHostKeyValidation.ToBoolean())
                    result.Properties.TypeProperties.AddSimple(context, "skipHostKeyValidation", linkedServiceNode.SkipHostKeyValidation, AstAdfSftpLinkedServiceNode.SkipHostKeyValidationDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SkipHostKeyValidation));

                // The fingerprint is written whatever the skip flag is, so a node can emit both a
                // fingerprint and a skip setting.
                result.Properties.TypeProperties.AddSimple(context, "hostKeyFingerprint", linkedServiceNode.HostKeyFingerprint, AstAdfSftpLinkedServiceNode.HostKeyFingerprintDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.HostKeyFingerprint));
                result.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfSftpLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AuthenticationType));
                result.Properties.TypeProperties.AddSimple(context, "privateKeyPath", linkedServiceNode.PrivateKeyPath, AstAdfSftpLinkedServiceNode.PrivateKeyPathDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.PrivateKeyPath));
                // Each secret gets both forms under one name ("privateKeyContent", then
                // "passPhrase"), with no guard, so both node values are handed on.
                result.Properties.TypeProperties.AddSecureString(context, "privateKeyContent", linkedServiceNode.PrivateKeyContent);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, "privateKeyContent", linkedServiceNode.PrivateKeyContentKVS);
                result.Properties.TypeProperties.AddSecureString(context, "passPhrase", linkedServiceNode.PassPhrase);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, "passPhrase", linkedServiceNode.PassPhraseKVS);

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
