/*
 * Builds the legacy Oracle linked service from the connection-string base translator. The only
 * entry it adds is a key vault reference for the password.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class OracleLegacyLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfOracleLegacyLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfOracleLegacyLinkedServiceNode), linkedServiceNode.ScopedName });

                // This differs from OracleLinkedServiceTranslator, which starts from the generic
                // base and writes server, authentication type and credentials one by one. Here
                // those come from the connection-string base.
                var result = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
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
