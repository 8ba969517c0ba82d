/*
 * Turns an Azure Data Lake Gen1 dataset node into an ADF Dataset by delegating entirely to the
 * format-based base translator with the node's linked service. Unlike the blob translator, it adds
 * nothing afterwards.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureDataLakeGen1DatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAzureDataLakeGen1DatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAzureDataLakeGen1DatasetNode), datasetNode.ScopedName });

                return FormatDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // Ends the log span on return and on exception.
                logEvent.LogEnd();
            }
        }
    }
}
