/*
 * Emits a HubSpot dataset by passing the node and its linked service to the relational base
 * translator and returning the result unchanged. The call runs inside a log event started with the
 * node's scoped name and ended in finally.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class HubspotDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfHubspotDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfHubspotDatasetNode", datasetNode.ScopedName);
                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
