/*
 * Builds the ADF linked service shared by Apache-family nodes. It first obtains a linked service
 * that already carries the username and password credentials from the authenticated base
 * translator. It then appends host, port, authentication type, a Key Vault password reference and
 * the SSL options to that object's type properties. The HBase and Impala translators call this
 * method first and then add their own fields, so everything added here appears in their output
 * too. The work is wrapped in a log event that the finally block closes whether or not emission
 * throws.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class ApacheLinkedServiceBaseTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfApacheLinkedServiceBaseNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfApacheLinkedServiceBaseNode)}", linkedServiceNode.ScopedName);
                // The base call is given the JSON names for the credential pair, so the username
                // and password come out under "username" and "password".
                LinkedService linkedService = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context: context, linkedServiceNode: linkedServiceNode, usernamePropertyName: "username", passwordPropertyName: "password");

                // Each AddSimple call passes the output name, the node's value, the node type's
                // default, a required flag, the node's runtime type and the Biml property name the
                // value came from. Only host and authentication type are passed as required here.
                linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfApacheLinkedServiceBaseNode.HostDefaultValue, true, linkedServiceNode?.GetType(), "Host");
                linkedService.Properties.TypeProperties.AddSimple(context, "port", linkedServiceNode.Port, AstAdfApacheLinkedServiceBaseNode.PortDefaultValue, false, linkedServiceNode?.GetType(), "Port");
                linkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfApacheLinkedServiceBaseNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), "AuthenticationType");
                // The Key Vault reference for the password is optional and uses the same output
                // name, password, that the base call used for the credential pair.
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS, false);
                // The SSL settings (enableSsl, trustedCertPath, the host-name mismatch flag and
                // the self-signed flag) are all passed as optional.
                linkedService.Properties.TypeProperties.AddSimple(context, "enableSsl", linkedServiceNode.EnableSsl, AstAdfApacheLinkedServiceBaseNode.EnableSslDefaultValue, false, linkedServiceNode?.GetType(), "EnableSsl");
                linkedService.Properties.TypeProperties.AddSimple(context, "trustedCertPath", linkedServiceNode.TrustedCertPath, AstAdfApacheLinkedServiceBaseNode.TrustedCertPathDefaultValue, false, linkedServiceNode?.GetType(), "TrustedCertPath");
                linkedService.Properties.TypeProperties.AddSimple(context, "allowHostNameCNMismatch", linkedServiceNode.AllowHostNameCNMistmatch, AstAdfApacheLinkedServiceBaseNode.AllowHostNameCNMistmatchDefaultValue, false, linkedServiceNode?.GetType(), "AllowHostNameCNMistmatch");
                linkedService.Properties.TypeProperties.AddSimple(context, "allowSelfSignedServerCert", linkedServiceNode.AllowSelfSignedServerCert, AstAdfApacheLinkedServiceBaseNode.AllowSelfSignedServerCertDefaultValue, false, linkedServiceNode?.GetType(), "AllowSelfSignedServerCert");

                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
