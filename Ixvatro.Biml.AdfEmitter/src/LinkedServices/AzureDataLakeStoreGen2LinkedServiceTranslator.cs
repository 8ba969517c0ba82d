/*
 * Translates an Azure Data Lake Storage Gen2 node into an ADF linked service. It starts from the
 * Data Lake base object, adds the URL and cloud type, and adds credentials depending on the
 * authentication method string. A method that matches neither SharedKey nor ServicePrincipal gets
 * no credential properties.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AzureDataLakeStoreGen2LinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAzureDataLakeStoreGen2LinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AzureDataLakeStoreGen2LinkedServiceTranslator", linkedServiceNode.ScopedName);

            var linkedServiceObject = AzureDataLakeStoreLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            #region GeneralProperties
            // The URL is added before any credentials, so it comes ahead of them in the property
            // list.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfAzureDataLakeStoreGen2LinkedServiceNode.UrlDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.Url));

            // The two checks are separate ifs, but one string can equal only one enum name, so at
            // most one credential block is added.
            if (linkedServiceNode.AuthenticationMethod == AdfAzureDataLakeStoreGen2AuthenticationMethod.SharedKey.ToString())
            {
                linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "accountKey", linkedServiceNode.AccountKey);
                linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "accountKey", linkedServiceNode.AccountKeyKVS);
            }

            if (linkedServiceNode.AuthenticationMethod == AdfAzureDataLakeStoreGen2AuthenticationMethod.ServicePrincipal.ToString())
            {
                // The principal ID goes through AddSecureString rather than AddSimple.
                linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId);
                // The credential type is fixed to "ServicePrincipalKey" with no default or source
                // property, because this branch always supplies a key.
                linkedServiceObject.Properties.TypeProperties.AddSimple(context, "servicePrincipalCredentialType", "ServicePrincipalKey");
                linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
                linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKeyKVS);
            }

            // The cloud type is added last, after whichever credential block ran.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureDataLakeStoreGen2LinkedServiceNode.AzureCloudTypeDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.AzureCloudType));
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
