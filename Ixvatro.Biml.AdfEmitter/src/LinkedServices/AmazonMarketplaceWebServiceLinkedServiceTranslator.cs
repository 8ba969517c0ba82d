/*
 * Translates an Amazon Marketplace Web Service node into an ADF linked service. It starts from the
 * common retail-service object and appends endpoint, marketplace, seller and credential
 * properties. The node is only read, and the object built by the base translator is what gets
 * returned.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AmazonMarketplaceWebServiceLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAmazonMarketplaceWebServiceLinkedServiceNode linkedServiceNode)
        {
            // The using declaration keeps the log scope open until the method returns, so the base
            // translation and every property addition below are logged under this node's scoped
            // name.
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfAmazonMarketplaceWebServiceLinkedServiceNode", linkedServiceNode.ScopedName);

            var linkedServiceObject = RetailServicesLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            #region GeneralProperties
            // Each AddSimple call passes the value, the node type's declared default and the
            // owning type and property name, so AddSimple can compare against the default and
            // report against the right node property.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfAmazonMarketplaceWebServiceLinkedServiceNode.EndpointDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.Endpoint));
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "marketplaceID", linkedServiceNode.MarketplaceId, AstAdfAmazonMarketplaceWebServiceLinkedServiceNode.MarketplaceIdDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.MarketplaceId));
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "sellerID", linkedServiceNode.SellerId, AstAdfAmazonMarketplaceWebServiceLinkedServiceNode.SellerIdDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.SellerId));
            // The JSON names "mewsAuthToken", "marketplaceID" and "sellerID" are written exactly
            // as shown and must keep that spelling for the emitted output to stay the same.
            linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "mewsAuthToken", linkedServiceNode.MwsAuthToken);
            linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "mewsAuthToken", linkedServiceNode.MwsAuthTokenKVS);
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "accessKeyId", linkedServiceNode.AccessKeyId, AstAdfAmazonMarketplaceWebServiceLinkedServiceNode.AccessKeyIdDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.AccessKeyId));
            linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "secretKey", linkedServiceNode.SecretKey);
            // The Key Vault reference for "secretKey" comes from AmazonSecretKVS rather than a
            // SecretKey-named property, so a rename on the node has to be matched here.
            linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "secretKey", linkedServiceNode.AmazonSecretKVS);
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
