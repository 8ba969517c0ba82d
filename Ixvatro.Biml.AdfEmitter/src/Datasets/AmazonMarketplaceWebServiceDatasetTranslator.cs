/*
 * Emits an Amazon Marketplace Web Service dataset by handing it wholly to the relational base
 * translator with the node's linked service. The call sits between a log event started first and
 * ended in a finally block.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AmazonMarketplaceWebServiceDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfAmazonMarketplaceWebServiceDatasetNode datasetNode)
        {
            // Starts as null so the finally block is still valid C# and still runs if the start
            // call throws before the assignment.
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfAmazonMarketplaceWebServiceDatasetNode", datasetNode.ScopedName);
            return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
