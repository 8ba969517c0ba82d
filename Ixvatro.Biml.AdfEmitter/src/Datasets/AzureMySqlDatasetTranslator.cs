/*
 * Turns an Azure MySQL dataset node into an ADF Dataset through the relational base translator,
 * which writes the node's table under the default tableName key. The call sits inside a log span.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureMySqlDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAzureMySqlDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAzureMySqlDatasetNode), datasetNode.ScopedName });

                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // finally ends the span even when translation throws.
                logEvent.LogEnd();
            }
        }
    }
}
