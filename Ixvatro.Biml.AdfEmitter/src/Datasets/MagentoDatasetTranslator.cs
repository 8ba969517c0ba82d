/*
 * Emits a Magento dataset by handing the node and its linked service to the relational base
 * translator and returning its result. A log event is started before the call and ended in a
 * finally block, whether the call returns or throws.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class MagentoDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfMagentoDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfMagentoDatasetNode", datasetNode.ScopedName);
                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
