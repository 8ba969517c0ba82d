/*
 * Builds the Data Factory linked service payload for a REST service node inside a logged span. It
 * starts from the LinkedServiceBaseTranslator result and then appends the URL, basic-auth, service
 * principal, cloud-type and auth-header properties to its TypeProperties. Every property is passed
 * on whatever authenticationType holds, with no condition, unlike the credential check in the
 * Dynamics translator. Tenant and ServicePrincipalId take their defaults from
 * AstAdfServicePrincipalLinkedServiceBaseNode instead of from the REST node.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;
using System.Xml.Serialization;
using System.Windows.Markup;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfRestServiceLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class RestServiceLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfRestServiceLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfRestServiceLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfRestServiceLinkedServiceNode linkedServiceNode)
        {
            // The variable is declared before the try so that the finally block can reach it.
            LogEvent logEvent = null;
            try
            {
                // Logging starts before any translation, so the span covers the base translator
                // and every property addition. The event is tagged with the node type name and the
                // node's scoped name.
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfRestServiceLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // The base translator creates the LinkedService and its TypeProperties collection,
                // which every line below appends to.
                var serviceProperties=LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
serviceProperties.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfRestServiceLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), "Url");
serviceProperties.Properties.TypeProperties.AddSimple(context, "aadResourceId", linkedServiceNode.AadResourceId, AstAdfRestServiceLinkedServiceNode.AadResourceIdDefaultValue, false, linkedServiceNode?.GetType(), "AadResourceId");
serviceProperties.Properties.TypeProperties.AddSimple(context, "enableServerCertificateValidation", linkedServiceNode.EnableServerCertificateValidation, AstAdfRestServiceLinkedServiceNode.EnableServerCertificateValidationDefaultValue, false, linkedServiceNode?.GetType(), "EnableServerCertificateValidation");
// Username is written under the key "userName", with a capital N. The default key in
// AuthenticatedConnectionStringLinkedServiceBaseTranslator is "username".
serviceProperties.Properties.TypeProperties.AddSimple(context, "userName", linkedServiceNode.Username, AstAdfRestServiceLinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), "Username");
// Like url, this property passes true for the flag; the other simple properties in this method
// pass false.
serviceProperties.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfRestServiceLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), "AuthenticationType");
// The inline password and its key vault secret share the key "password". The same pairing is used
// for servicePrincipalKey below.
serviceProperties.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
serviceProperties.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
// The defaults come from the service principal base node type, while the node type passed in is
// still the REST node's runtime type.
serviceProperties.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfServicePrincipalLinkedServiceBaseNode.TenantDefaultValue, false, linkedServiceNode?.GetType(), "Tenant");
serviceProperties.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfServicePrincipalLinkedServiceBaseNode.ServicePrincipalIdDefaultValue, false, linkedServiceNode?.GetType(), "ServicePrincipalId");
serviceProperties.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
serviceProperties.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKeyKVS);
serviceProperties.Properties.TypeProperties.AddSimple(context, "aadResourceId", linkedServiceNode.AadResourceId, AstAdfRestServiceLinkedServiceNode.AadResourceIdDefaultValue, false, linkedServiceNode?.GetType(), "AadResourceId");
serviceProperties.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfRestServiceLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType(), "AzureCloudType");
// Auth headers go through their own helper, AddAuthHeaders, instead of AddSimple.
serviceProperties.Properties.TypeProperties.AddAuthHeaders(context, "authHeaders", linkedServiceNode.AuthHeaders);
                return serviceProperties;
            }
            finally
            {
                // LogEnd runs in finally, so the span is closed both when the method returns and
                // when a later step throws after logging has started.
                logEvent.LogEnd();
            }
        }

    }
}
