/*
 * Emits a Dynamics CRM dataset by passing the node and its linked service to the entity-name
 * dataset translator, adding nothing of its own. A log event keyed by the node's scoped name
 * brackets the call and is ended in finally.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class DynamicsCrmDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfDynamicsCrmDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfDynamicsCrmDatasetNode", datasetNode.ScopedName);
                return EntityNameDatasetTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
