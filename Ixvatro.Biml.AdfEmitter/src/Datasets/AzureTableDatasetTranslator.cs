/*
 * Turns an Azure Table dataset node into an ADF Dataset through the relational base translator, so
 * the node's Table value lands under the tableName key. The call is bracketed by a log span.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureTableDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAzureTableDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAzureTableDatasetNode), datasetNode.ScopedName });

                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // Ends the span whether translation returns or throws.
                logEvent.LogEnd();
            }
        }
    }
}
