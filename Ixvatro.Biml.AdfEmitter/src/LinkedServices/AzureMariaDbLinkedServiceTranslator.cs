/*
 * Creates the ADF linked service for Azure MariaDB from the connection-string base translation. It
 * then adds a Key Vault secret reference for the password.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	public class AzureMariaDbLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfAzureMariaDbLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfAzureMariaDbLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				// The secret reference is emitted under the name pwd, not password. It is read
				// from PasswordKVS.
				baseLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "pwd", linkedServiceNode.PasswordKVS);
				return baseLinkedService;
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
