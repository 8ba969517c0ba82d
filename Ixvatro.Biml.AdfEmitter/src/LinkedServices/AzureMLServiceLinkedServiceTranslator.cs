/*
 * Builds the ADF linked service for an Azure ML workspace. It starts from the generic
 * linked-service base and adds the subscription, resource group and workspace names, then service
 * principal credentials and the tenant. The workspace-locating settings pass true for the
 * AddSimple flag argument; the principal id and tenant pass false.
 */
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
	internal class AzureMLServiceLinkedServiceTranslator
	{
		internal static LinkedService GetLinkedService(Context context, AstAdfAzureMLServiceLinkedServiceNode linkedServiceNode)
		{
			LogEvent logEvent = null;
			try
			{
				logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", typeof(AstAdfAzureMLServiceLinkedServiceNode).Name, linkedServiceNode.ScopedName);
				var baseLinkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
				// subscriptionId, resourceGroupName and mlWorkspaceName all pass true for the flag
				// argument.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"subscriptionId", linkedServiceNode.SubscriptionId, AstAdfAzureMLServiceLinkedServiceNode.SubscriptionIdDefaultValue, true, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureMLServiceLinkedServiceNode.SubscriptionId));
				// The emitted name resourceGroupName is read from the node property ResourceGroup.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"resourceGroupName", linkedServiceNode.ResourceGroup, AstAdfAzureMLServiceLinkedServiceNode.ResourceGroupDefaultValue, true, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureMLServiceLinkedServiceNode.ResourceGroup));
				// mlWorkspaceName is read from the node property MlWorkspace.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"mlWorkspaceName", linkedServiceNode.MlWorkspace, AstAdfAzureMLServiceLinkedServiceNode.MlWorkspaceDefaultValue, true, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureMLServiceLinkedServiceNode.MlWorkspace));
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfAzureMLServiceLinkedServiceNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureMLServiceLinkedServiceNode.ServicePrincipalId));
				// The key is emitted under servicePrincipalKey both as a secure string and as a
				// Key Vault secret reference, from ServicePrincipalKey and ServicePrincipalKeyKVS.
				baseLinkedService.Properties.TypeProperties.AddSecureString(context, @"servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
				baseLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKeyKVS);
				// tenant is added after the credentials with the flag argument false.
				baseLinkedService.Properties.TypeProperties.AddSimple(context, @"tenant", linkedServiceNode.Tenant, AstAdfAzureMLServiceLinkedServiceNode.TenantDefaultValue, false, linkedServiceNode?.GetType()
						, nameof(AstAdfAzureMLServiceLinkedServiceNode.Tenant));
				return baseLinkedService;
			}
			finally
			{
				logEvent.LogEnd();
			}
		}
	}
}
