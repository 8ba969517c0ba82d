/*
 * Translates a Salesforce Marketing Cloud node into an ADF linked service. Every property comes
 * from the client-authentication retail base, and the only extra work here is the node's log
 * scope.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class SalesforceMarketingCloudLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfSalesforceMarketingCloudLinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfSalesforceMarketingCloudLinkedServiceNode", linkedServiceNode.ScopedName);

            // The base result is returned unchanged.
            var linkedServiceObject = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            return linkedServiceObject;
        }
    }
}
