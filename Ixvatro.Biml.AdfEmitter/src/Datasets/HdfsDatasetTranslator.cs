/*
 * Emits an HDFS dataset by handing the node and its linked service to the format base translator
 * and returning its output unchanged. The call is wrapped in a log event whose start comes before
 * it and whose end sits in finally.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class HdfsDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfHdfsDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfHdfsDatasetNode", datasetNode.ScopedName);
                return FormatDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
