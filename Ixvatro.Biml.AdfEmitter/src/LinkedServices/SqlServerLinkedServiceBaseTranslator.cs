/*
 * Base translator for SQL Server–style linked services. It starts from the connection-string base
 * and adds the service principal ID, the principal key (a secure string, then a Key Vault
 * reference), a Key Vault reference for the password, and the tenant. No logging span is opened
 * here, unlike the concrete translators in this folder.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SqlServerLinkedServiceBaseTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSqlServerLinkedServiceBaseNode linkedServiceNode)
        {
            LinkedService linkedService = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            linkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfSqlServerLinkedServiceBaseNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ServicePrincipalId));
            linkedService.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
            linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKeyKVS);
            linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
            // The tenant is written under the fixed key "tenant", whereas the service principal
            // base lets callers choose that key.
            linkedService.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfSqlServerLinkedServiceBaseNode.TenantDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Tenant));

            return linkedService;
        }
    }
}
