/*
 * Shared base for linked services that authenticate with a service principal. It builds the
 * generic base linked service, then adds the tenant, the principal ID and the principal key, with
 * the key written both as a secure string and as a Key Vault reference. One overload fixes the
 * tenant key to "tenant"; the other lets callers such as the Office 365 translator rename it.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class ServicePrincipalLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfServicePrincipalLinkedServiceBaseNode linkedServiceNode)
        {
            // Delegates using the default key, so this overload gives the same output as calling
            // the other one with "tenant".
            return GetLinkedService(context, linkedServiceNode, "tenant");
        }

        internal static LinkedService GetLinkedService(Context context, AstAdfServicePrincipalLinkedServiceBaseNode linkedServiceNode, string tenantPropertyName)
        {
            LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            // Only the JSON key varies; the value always comes from Tenant and its default from
            // TenantDefaultValue.
            linkedService.Properties.TypeProperties.AddSimple(context, tenantPropertyName, linkedServiceNode.Tenant, AstAdfServicePrincipalLinkedServiceBaseNode.TenantDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Tenant));
            linkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfServicePrincipalLinkedServiceBaseNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ServicePrincipalId));
            linkedService.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
            linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKeyKVS);

            return linkedService;
        }
    }
}
