using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfCloudStorageLinkedServiceBaseNode"/> into the format required by the data factory API
    /// </summary>
    internal class CloudStorageLinkedServiceBaseTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfCloudStorageLinkedServiceBaseNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfCloudStorageLinkedServiceBaseNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfCloudStorageLinkedServiceBaseNode linkedServiceNode)
        {
            // The access key id may be inline or in key vault and the secret may be inline or in
            // key vault, and each pair shares one JSON key.
            var newLinkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            // The access key id is written as a plain value, not a secure string, and only the
            // secret below is treated as sensitive.
            newLinkedService.Properties.TypeProperties.AddSimple(context, "accessKeyId", linkedServiceNode.AccessKeyId, AstAdfCloudStorageLinkedServiceBaseNode.AccessKeyIdDefaultValue, false, linkedServiceNode?.GetType(), "AccessKeyId");
            newLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "accessKeyId", linkedServiceNode.AccessKeyIdKVS);
            newLinkedService.Properties.TypeProperties.AddSecureString(context, "secretAccessKey", linkedServiceNode.SecretAccessKey);
            newLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "secretAccessKey", linkedServiceNode.SecretAccessKeyKVS);
            // ServiceUrl is optional because false is passed, and it is left to its default value
            // when the node does not set it.
            newLinkedService.Properties.TypeProperties.AddSimple(context, "serviceUrl", linkedServiceNode.ServiceUrl, AstAdfCloudStorageLinkedServiceBaseNode.ServiceUrlDefaultValue, false, linkedServiceNode?.GetType(), "ServiceUrl");
            return newLinkedService;
        }

    }
}
