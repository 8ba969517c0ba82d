/*
 * Builds an ADF Dataset for an SAP ECC dataset node from the generic dataset base translator, then
 * adds the node's path as a type property, all inside a log span.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class SapEccDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfSapEccDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfSapEccDatasetNode), datasetNode.ScopedName });

                var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // Path is written under the key path, with PathDefaultValue passed to AddSimple
                // next to it.
                dataset.Properties.TypeProperties.AddSimple(context, "path", datasetNode.Path, AstAdfSapEccDatasetNode.PathDefaultValue, true, datasetNode?.GetType(), nameof(AstAdfSapEccDatasetNode.Path));

                return dataset;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
