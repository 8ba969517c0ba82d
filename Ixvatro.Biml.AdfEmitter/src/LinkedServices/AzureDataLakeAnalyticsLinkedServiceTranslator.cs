/*
 * Maps a Data Lake Analytics linked service node onto the ADF model. It takes the generic linked
 * service from the base translator and appends the account, an optional endpoint URI, the
 * subscription and resource group, and service-principal credentials. The account, service
 * principal id, key and tenant are passed as required. The URI, subscription and resource group
 * are passed as optional.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    internal class AzureDataLakeAnalyticsLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureDataLakeAnalyticsLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfAzureDataLakeAnalyticsLinkedServiceNode)}", linkedServiceNode.ScopedName);
                // The base translator supplies the object whose TypeProperties every following
                // call writes into.
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                linkedService.Properties.TypeProperties.AddSimple(context, "accountName", linkedServiceNode.Account, AstAdfAzureDataLakeAnalyticsLinkedServiceNode.AccountDefaultValue, true, linkedServiceNode?.GetType(), "Account");
                // The node's Uri property is written under the output name dataLakeAnalyticsUri,
                // so the Biml name and the JSON name differ here.
                linkedService.Properties.TypeProperties.AddSimple(context, "dataLakeAnalyticsUri", linkedServiceNode.Uri, AstAdfAzureDataLakeAnalyticsLinkedServiceNode.UriDefaultValue, false, linkedServiceNode?.GetType(), "Uri");
                linkedService.Properties.TypeProperties.AddSimple(context, "subscriptionId", linkedServiceNode.SubscriptionId, AstAdfAzureDataLakeAnalyticsLinkedServiceNode.SubscriptionIdDefaultValue, false, linkedServiceNode?.GetType(), "SubscriptionId");
                linkedService.Properties.TypeProperties.AddSimple(context, "resourceGroupName", linkedServiceNode.ResourceGroup, AstAdfAzureDataLakeAnalyticsLinkedServiceNode.ResourceGroupDefaultValue, false, linkedServiceNode?.GetType(), "ResourceGroup");
                linkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfAzureDataLakeAnalyticsLinkedServiceNode.ServicePrincipalIdDefaultValue, true, linkedServiceNode?.GetType(), "ServicePrincipalId");
                // Of the three principal credentials, only the key goes through AddSecureString.
                // The id and tenant are emitted as plain values.
                linkedService.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey, true);
                linkedService.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfAzureDataLakeAnalyticsLinkedServiceNode.TenantDefaultValue, true, linkedServiceNode?.GetType(), "Tenant");
                
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}
