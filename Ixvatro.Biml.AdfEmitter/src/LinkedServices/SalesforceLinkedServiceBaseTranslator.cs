using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfSalesforceLinkedServiceBaseNode"/> into the format required by the data factory API
    /// </summary>
    internal class SalesforceLinkedServiceBaseTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfSalesforceLinkedServiceBaseNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfSalesforceLinkedServiceBaseNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfSalesforceLinkedServiceBaseNode linkedServiceNode)
        {
            // Username and password come from the authenticated base under its own keys, and the
            // Salesforce fields are added after them.
            var newLinkedService = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            // EnvironmentUrl is optional and is left to its default value when the node does not
            // set it.
            newLinkedService.Properties.TypeProperties.AddSimple(context, "environmentUrl", linkedServiceNode.EnvironmentUrl, AstAdfSalesforceLinkedServiceBaseNode.EnvironmentUrlDefaultValue, false, linkedServiceNode?.GetType(), "EnvironmentUrl");
            // The security token can be given inline or as a key vault reference, and both are
            // written under "securityToken".
            newLinkedService.Properties.TypeProperties.AddSecureString(context, "securityToken", linkedServiceNode.SecurityToken);
            newLinkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "securityToken", linkedServiceNode.SecurityTokenKVS);
            return newLinkedService;
        }

    }
}
