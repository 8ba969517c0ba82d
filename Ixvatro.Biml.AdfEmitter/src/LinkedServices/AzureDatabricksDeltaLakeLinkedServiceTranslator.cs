/*
 * Turns a Databricks Delta Lake node into an ADF linked service. The generic linked-service base
 * supplies the common parts, then clusterId, domain and the access token are appended to its type
 * properties. The token is offered twice under the same name: once as a secure string and once as
 * a Key Vault secret reference.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class AzureDatabricksDeltaLakeLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfAzureDatabricksDeltaLakeLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfAzureDatabricksDeltaLakeLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"clusterId", linkedServiceNode.ClusterId, AstAdfAzureDatabricksDeltaLakeLinkedServiceNode.ClusterIdDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureDatabricksDeltaLakeLinkedServiceNode.ClusterId));
				// domain passes true for the flag argument, where clusterId passes false.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"domain", linkedServiceNode.Domain, AstAdfAzureDatabricksDeltaLakeLinkedServiceNode.DomainDefaultValue, true, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureDatabricksDeltaLakeLinkedServiceNode.Domain));
				// The plain secure-string form and the Key Vault form share the name accessToken.
				// They are fed from AccessToken and AccessTokenKVS respectively.
				baseLinkedService.Properties.TypeProperties.AddSecureString(context, @"accessToken", linkedServiceNode.AccessToken);
				baseLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "accessToken", linkedServiceNode.AccessTokenKVS);
				return baseLinkedService;
			}
			finally
			{
				// Runs whether the build returns or throws after the log start, closing that log
				// event.
				logEvent.LogEnd();
			}
		}
	}
}
