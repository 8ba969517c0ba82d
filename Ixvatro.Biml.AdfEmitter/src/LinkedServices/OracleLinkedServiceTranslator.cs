/*
 * Builds an Oracle linked service from the generic base translator by writing the server,
 * authentication type, user name and password as separate type properties. The password is passed
 * both as a secure string and as a key vault reference under the same name. Logging brackets the
 * work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class OracleLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfOracleLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfOracleLinkedServiceNode), linkedServiceNode.ScopedName });

                // The generic base is used here, not the connection-string base, so every
                // connection detail comes from the entries added below.
                var result = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // Server and authentication type are passed true as the fifth argument; the user
                // name below passes false.
                result.Properties.TypeProperties.AddSimple(context, "server", linkedServiceNode.Server, AstAdfOracleLinkedServiceNode.ServerDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Server));
                result.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfOracleLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AuthenticationType));
                result.Properties.TypeProperties.AddSimple(context, "username", linkedServiceNode.Username, AstAdfOracleLinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Username));
                // Both password forms target "password" and neither is guarded, so both node
                // values are handed on for every node.
                result.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
