/*
 * Builds the Azure Cosmos DB linked service by taking the object from the connection-string base
 * translator and appending Cosmos-specific entries to its type properties. The account key is
 * passed twice under one property name, once as a secure string and once as a key vault reference.
 * Service principal settings are written only when a credential, either plain or as a key vault
 * reference, is present. Cloud type and connection mode come after that block. A log event is
 * started on entry and ended in the finally block, which runs on both the return path and the
 * exception path.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureCosmosDbLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureCosmosDbLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                // The log event is tagged with the node type name and the node's scoped name, so
                // each emitted linked service gets its own start/end pair.
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfAzureCosmosDbLinkedServiceNode), linkedServiceNode.ScopedName });

                // The base translator creates the LinkedService that is returned; every later line
                // only appends to its TypeProperties, so this call must run first.
                var result = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // Both calls target "accountKey", and neither is guarded here, so both the plain
                // key and the key vault reference are handed on for every node.
                result.Properties.TypeProperties.AddSecureString(context, "accountKey", linkedServiceNode.AccountKey);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, "accountKey", linkedServiceNode.AccountKeyKVS);
                result.Properties.TypeProperties.AddSimple(context, "accountEndpoint", linkedServiceNode.AccountEndpoint, AstAdfAzureCosmosDbLinkedServiceNode.AccountEndpointDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AccountEndpoint));
                result.Properties.TypeProperties.AddSimple(context, "database", linkedServiceNode.Database, AstAdfAzureCosmosDbLinkedServiceNode.DatabaseDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Database));
                
                //use service principal authentication if linkedservice has one of the service principals specified
                if (!string.IsNullOrEmpty(linkedServiceNode.ServicePrincipalCredential) || linkedServiceNode.ServicePrincipalCredentialKVS != null)
                {
                    // The gate tests only the credential (non-empty string or non-null key vault
                    // reference), never ServicePrincipalId or Tenant. For example, a node with an
                    // id and a tenant but no credential emits none of these five properties.
                    result.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfAzureCosmosDbLinkedServiceNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ServicePrincipalId));
                    result.Properties.TypeProperties.AddSimple(context, "servicePrincipalCredentialType", linkedServiceNode.ServicePrincipalCredentialType, AstAdfAzureCosmosDbLinkedServiceNode.ServicePrincipalCredentialTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ServicePrincipalCredentialType));
                    result.Properties.TypeProperties.AddSecureString(context, "servicePrincipalCredential", linkedServiceNode.ServicePrincipalCredential);
                    result.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalCredential", linkedServiceNode.ServicePrincipalCredentialKVS);
                    result.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfAzureCosmosDbLinkedServiceNode.TenantDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Tenant));
                }

                // These two entries are appended whichever authentication branch ran, and they
                // follow any service principal entries.
                result.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureCosmosDbLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AzureCloudType));
                result.Properties.TypeProperties.AddSimple(context, "connectionMode", linkedServiceNode.ConnectionMode, AstAdfAzureCosmosDbLinkedServiceNode.ConnectionModeDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ConnectionMode));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
