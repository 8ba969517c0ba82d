/*
 * Builds a retail-service linked service from RetailServicesLinkedServiceBaseTranslator and then
 * adds the access token. It is a shared step for access-token retail nodes and opens no log scope
 * of its own.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AccessTokenRetailLinkedServiceBaseTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAccessTokenRetailLinkedServiceBaseNode linkedServiceNode)
        {
            var linkedServiceObject = RetailServicesLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
 
            #region GeneralProperties
            // The plain token and its Key Vault secret reference go in under the same
            // "accessToken" name, so a node can supply the secret either way.
            linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "accessToken", linkedServiceNode.AccessToken);
            linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "accessToken", linkedServiceNode.AccessTokenKVS);
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
