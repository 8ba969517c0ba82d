/*
 * Emits a Hive dataset through the schema base translator, passing the node with its linked
 * service and returning the result as is. A log event keyed by the node's scoped name is started
 * first and ended in finally.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class HiveDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfHiveDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfHiveDatasetNode", datasetNode.ScopedName);
                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
