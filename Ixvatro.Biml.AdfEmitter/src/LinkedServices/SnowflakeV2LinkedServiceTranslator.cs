/*
 * Emits the Snowflake V2 linked service from the generic base rather than a connection string.
 * User, password, authentication type, account, database, warehouse, role, private key, passphrase
 * and host are written as separate type properties. Each secret is emitted twice under one key, as
 * a secure string and then as a Key Vault reference. A non-empty Version is appended to the raw
 * JSON text of the properties block instead of to the type properties. Everything runs inside a
 * logging span closed in the finally block.
 */
using System;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SnowflakeV2LinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSnowflakeV2LinkedServiceNode linkedServiceNode)
        {
            // ScopedName is read before the try, so a null node throws before the span opens.
            LogEvent logan = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { "AstAdfSnowflakeV2LinkedServiceNode", linkedServiceNode.ScopedName });
            try
            {
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                linkedService.Properties.TypeProperties.AddSimple(context, "user", linkedServiceNode.Username, AstAdfSnowflakeV2LinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Username));
                linkedService.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
                // The five settings from authenticationType to role pass true as the flag, while
                // user and host pass false.
                linkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfSnowflakeV2LinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AuthenticationType));
                // The node property Account is written under the key accountIdentifier, and
                // PassPhrase below is written under privateKeyPassphrase.
                linkedService.Properties.TypeProperties.AddSimple(context, "accountIdentifier", linkedServiceNode.Account, AstAdfSnowflakeV2LinkedServiceNode.AccountDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Account));
                linkedService.Properties.TypeProperties.AddSimple(context, "database", linkedServiceNode.Database, AstAdfSnowflakeV2LinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Database));
                linkedService.Properties.TypeProperties.AddSimple(context, "warehouse", linkedServiceNode.Warehouse, AstAdfSnowflakeV2LinkedServiceNode.WarehouseDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Warehouse));
                linkedService.Properties.TypeProperties.AddSimple(context, "role", linkedServiceNode.Role, AstAdfSnowflakeV2LinkedServiceNode.RoleDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Role));
                linkedService.Properties.TypeProperties.AddSecureString(context, "privateKey", linkedServiceNode.PrivateKey);
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "privateKey", linkedServiceNode.PrivateKeyKVS);
                linkedService.Properties.TypeProperties.AddSecureString(context, "privateKeyPassphrase", linkedServiceNode.PassPhrase);
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "privateKeyPassphrase", linkedServiceNode.PassPhraseKVS);
                linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfSnowflakeV2LinkedServiceNode.HostDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Host));
                // A null or empty Version leaves RawJsonProperties untouched.
                if (!string.IsNullOrEmpty(linkedServiceNode.Version))
                {
                    // The value is placed between quotes exactly as given, so a Version of "2"
                    // yields "version": "2".
                    var newProperty = "\"version\": \"" + linkedServiceNode.Version + "\"";
                    // A comma is added only when earlier raw properties exist, which avoids a
                    // leading comma. For example, an existing "a": 1 becomes "a": 1,"version":
                    // "2".
                    if (string.IsNullOrEmpty(linkedService.Properties.RawJsonProperties))
                    {
                        linkedService.Properties.RawJsonProperties = newProperty;
                    }
                    else
                    {
                        linkedService.Properties.RawJsonProperties += "," + newProperty;
                    }
                }

                return linkedService;
            }
            finally
            {
                logan.LogEnd();
            }
        }
    }
}
