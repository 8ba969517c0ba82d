/*
 * Emits a Drill dataset through the schema base translator rather than the relational one, and
 * returns its result as is. The call sits inside a log event that is started with the node's
 * scoped name and ended in a finally block.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class DrillDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfDrillDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfDrillDatasetNode", datasetNode.ScopedName);
                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
