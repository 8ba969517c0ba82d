/*
 * Builds the legacy MySQL linked service from the connection-string base translation. It then adds
 * the password as both a secure string and a Key Vault secret reference.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class MySqlLegacyLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfMySqlLegacyLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfMySqlLegacyLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				// Both calls use the name password, fed from Password and PasswordKVS.
				baseLinkedService.Properties.TypeProperties.AddSecureString(context, @"password", linkedServiceNode.Password);
				baseLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
				return baseLinkedService;
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
