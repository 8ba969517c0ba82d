/*
 * Builds a Salesforce linked service from the Salesforce base translator and appends only the API
 * version. Logging brackets the work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SalesforceLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSalesforceLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfSalesforceLinkedServiceNode), linkedServiceNode.ScopedName });

                // The Salesforce base translator supplies everything except the API version, which
                // this method adds.
                var result = SalesforceLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // The API version is passed false as the fifth argument, with the node class's
                // default value.
                result.Properties.TypeProperties.AddSimple(context, "apiVersion", linkedServiceNode.ApiVersion, AstAdfSalesforceLinkedServiceNode.ApiVersionDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ApiVersion));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
