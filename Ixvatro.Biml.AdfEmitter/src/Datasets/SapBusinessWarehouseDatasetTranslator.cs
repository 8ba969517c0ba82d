/*
 * Emits an SAP Business Warehouse dataset straight from the generic base translator with the node
 * and its linked service, adding no type properties of its own. A log event is started first and
 * ended in a finally block.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class SapBusinessWarehouseDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfSapBusinessWarehouseDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfSapBusinessWarehouseDatasetNode", datasetNode.ScopedName);
                return DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
