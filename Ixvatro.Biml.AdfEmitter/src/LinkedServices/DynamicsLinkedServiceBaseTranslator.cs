/*
 * Builds the Data Factory linked service payload for Dynamics-style nodes. It starts from the
 * object returned by AuthenticatedLinkedServiceBaseTranslator, then appends Dynamics properties to
 * its TypeProperties, mapping each Biml property to its JSON key. The four service principal
 * properties are written only when a credential is given, either inline or as a key vault secret.
 * CommonDataServiceForAppsLinkedServiceTranslator returns this result without changes.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfDynamicsLinkedServiceBaseNode"/> into the format required by the data factory API
    /// </summary>
    internal class DynamicsLinkedServiceBaseTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfDynamicsLinkedServiceBaseNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfDynamicsLinkedServiceBaseNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfDynamicsLinkedServiceBaseNode linkedServiceNode)
        {
            // This call must come first: it creates the LinkedService and the
            // Properties.TypeProperties collection that every later call appends to.
            var newLinkedService = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            // Each AddSimple call gets the node value, the node's default for that property, a
            // flag, the node type and the Biml property name. The flag is true here and for
            // authenticationType, and false for the other simple properties.
            newLinkedService.Properties.TypeProperties.AddSimple(context, "deploymentType", linkedServiceNode.DeploymentType, AstAdfDynamicsLinkedServiceBaseNode.DeploymentTypeDefaultValue, true, linkedServiceNode?.GetType(), "DeploymentType");
            // Some JSON keys differ from the Biml names: Organization is written as
            // organizationName and Host as hostName.
            newLinkedService.Properties.TypeProperties.AddSimple(context, "organizationName", linkedServiceNode.Organization, AstAdfDynamicsLinkedServiceBaseNode.OrganizationDefaultValue, false, linkedServiceNode?.GetType(), "Organization");
            newLinkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfDynamicsLinkedServiceBaseNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), "AuthenticationType");
            newLinkedService.Properties.TypeProperties.AddSimple(context, "hostName", linkedServiceNode.Host, AstAdfDynamicsLinkedServiceBaseNode.HostDefaultValue, false, linkedServiceNode?.GetType(), "Host");
            newLinkedService.Properties.TypeProperties.AddSimple(context, "port", linkedServiceNode.Port, AstAdfDynamicsLinkedServiceBaseNode.PortDefaultValue, false, linkedServiceNode?.GetType(), "Port");
            newLinkedService.Properties.TypeProperties.AddSimple(context, "serviceUri", linkedServiceNode.ServiceUri, AstAdfDynamicsLinkedServiceBaseNode.ServiceUriDefaultValue, false, linkedServiceNode?.GetType(), "ServiceUri");

            // A credential counts as present if the inline string is neither null nor empty, or if
            // a key vault reference is set. Example: ServicePrincipalCredential "" and
            // ServicePrincipalCredentialKVS null means none of the four properties below are
            // written, even when ServicePrincipalId has a value.
            if (!string.IsNullOrEmpty(linkedServiceNode.ServicePrincipalCredential) || linkedServiceNode.ServicePrincipalCredentialKVS != null)
            {
                newLinkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfDynamicsLinkedServiceBaseNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType(), "ServicePrincipalId");
                newLinkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalCredentialType", linkedServiceNode.ServicePrincipalCredentialType, AstAdfDynamicsLinkedServiceBaseNode.ServicePrincipalCredentialTypeDefaultValue, true, linkedServiceNode?.GetType(), "ServicePrincipalCredentialType");
                // The inline string and the key vault secret are written under the same JSON key,
                // "servicePrincipalCredential". Either one alone is enough to pass the check
                // above.
                newLinkedService.Properties.TypeProperties.AddSecureString(context, "servicePrincipalCredential", linkedServiceNode.ServicePrincipalCredential);
                newLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalCredential", linkedServiceNode.ServicePrincipalCredentialKVS);
            }

            // This is the same object the base translator created, with the Dynamics properties
            // added to it.
            return newLinkedService;
        }

    }
}
