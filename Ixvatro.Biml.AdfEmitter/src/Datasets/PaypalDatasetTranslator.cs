/*
 * Emits a PayPal dataset by passing the node and its linked service to the relational base
 * translator and returning the result unchanged. The method spells out fully qualified type names,
 * and a log event brackets the call and ends in finally.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class PaypalDatasetTranslator
    {
        internal static Ixvatro.Biml.AdfEmitter.Model.Dataset GetDataset(Ixvatro.Biml.AdfEmitter.IR.Context context, Ixvatro.Languages.Biml.DataFactory.AstAdfPaypalDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfPaypalDatasetNode", datasetNode.ScopedName);
                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
