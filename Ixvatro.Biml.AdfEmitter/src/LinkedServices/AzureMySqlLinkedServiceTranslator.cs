/*
 * Builds an Azure MySQL linked service from the connection-string base translator. The only entry
 * it adds is a key vault reference for the password; no plain password is written in this method.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AzureMySqlLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureMySqlLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfAzureMySqlLinkedServiceNode), linkedServiceNode.ScopedName });

                var result = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The key vault reference is added unconditionally, so the node's PasswordKVS is
                // handed on even when it is not set.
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
