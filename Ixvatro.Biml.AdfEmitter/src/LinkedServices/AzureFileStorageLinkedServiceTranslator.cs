/*
 * Produces the ADF linked service for an Azure file share. It reuses the Azure storage base
 * translation, then appends share, host, user, cloud type, password and snapshot type properties.
 * Each plain setting goes through AddSimple with the node's default value and the node property
 * name. Logging brackets the work through a start call and a finally block.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class AzureFileStorageLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfAzureFileStorageLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfAzureFileStorageLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = AzureStorageLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"fileShare", linkedServiceNode.FileShare, AstAdfAzureFileStorageLinkedServiceNode.FileShareDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureFileStorageLinkedServiceNode.FileShare));
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"host", linkedServiceNode.Host, AstAdfAzureFileStorageLinkedServiceNode.HostDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureFileStorageLinkedServiceNode.Host));
				// The JSON name is userId, while the value comes from the node's Username
				// property. Renaming one side does not rename the other.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"userId", linkedServiceNode.Username, AstAdfAzureFileStorageLinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureFileStorageLinkedServiceNode.Username));
				baseLinkedService.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureFileStorageLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureFileStorageLinkedServiceNode.AzureCloudType));
				// The password is emitted under one name from two node properties: Password as a
				// secure string and PasswordKVS as a Key Vault secret reference.
				baseLinkedService.Properties.TypeProperties.AddSecureString(context, @"password", linkedServiceNode.Password);
				baseLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
				// snapshot follows the same default-aware AddSimple pattern as the other plain
				// settings.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"snapshot", linkedServiceNode.Snapshot, AstAdfAzureFileStorageLinkedServiceNode.SnapshotDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureFileStorageLinkedServiceNode.Snapshot));
				return baseLinkedService;
			}
			finally
			{
				// Executes on success and on exceptions raised after the log start, closing the
				// log event.
				logEvent.LogEnd();
			}
		}
	}
}
