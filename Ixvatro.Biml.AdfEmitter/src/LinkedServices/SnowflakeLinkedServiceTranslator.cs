/*
 * Emits a Snowflake linked service from the connection-string base translator inside a logging
 * span ended in the finally block. It appends the password twice under the same "password" key,
 * once as a secure string and once as a Key Vault reference.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SnowflakeLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSnowflakeLinkedServiceNode linkedServiceNode)
        {
            LogEvent logan = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { "AstAdfSnowflakeLinkedServiceNode", linkedServiceNode.ScopedName });
            try
            {
                // No separate account, database or warehouse properties are added here, unlike the
                // V2 translator, which starts from the plain base.
                LinkedService linkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                linkedService.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);

                return linkedService;
            }
            finally
            {
                logan.LogEnd();
            }
        }
    }
}
