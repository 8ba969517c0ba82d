/*
 * Builds an Azure Data Lake Store Gen1 linked service from the shared data lake base translator.
 * It adds the store URI, subscription, resource group, account and service principal id as type
 * properties. The key and tenant follow only when the service principal id holds non-whitespace
 * text. The work is wrapped in a log event that the finally block ends.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AzureDataLakeStoreGen1LinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureDataLakeStoreGen1LinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfAzureDataLakeStoreGen1LinkedServiceNode), linkedServiceNode.ScopedName });

                var result = AzureDataLakeStoreLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The node's Uri is written as "dataLakeStoreUri" and is passed true as the fifth
                // argument, while the subscription, resource group and account entries below pass
                // false.
                result.Properties.TypeProperties.AddSimple(context, "dataLakeStoreUri", linkedServiceNode.Uri, AstAdfAzureDataLakeStoreGen1LinkedServiceNode.UriDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Uri));
                result.Properties.TypeProperties.AddSimple(context, "subscriptionId", linkedServiceNode.SubscriptionId, AstAdfAzureDataLakeStoreGen1LinkedServiceNode.SubscriptionIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SubscriptionId));
                result.Properties.TypeProperties.AddSimple(context, "resourceGroupName", linkedServiceNode.ResourceGroup, AstAdfAzureDataLakeStoreGen1LinkedServiceNode.ResourceGroupDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ResourceGroup));
                result.Properties.TypeProperties.AddSimple(context, "accountName", linkedServiceNode.Account, AstAdfAzureDataLakeStoreGen1LinkedServiceNode.AccountDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Account));
                // The service principal id is written unconditionally, before the test that
                // decides whether the key and tenant follow.
                result.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfAzureDataLakeStoreGen1LinkedServiceNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ServicePrincipalId));
                
                // IsNullOrWhiteSpace treats an id of only spaces as absent. In that case the id
                // line above still runs, but the key and tenant are skipped.
                if (!string.IsNullOrWhiteSpace(linkedServiceNode.ServicePrincipalId))
                {
                    result.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
                    result.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKeyKVS);
                    // Tenant is the only entry in this branch passed true as the fifth argument.
                    result.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfAzureDataLakeStoreGen1LinkedServiceNode.TenantDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Tenant));
                }

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
