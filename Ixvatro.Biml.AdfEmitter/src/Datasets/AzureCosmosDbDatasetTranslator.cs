/*
 * Builds an ADF Dataset for an Azure Cosmos DB dataset node from the generic dataset base
 * translator, then adds the collection name as a top-level type property, all within a log span.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureCosmosDbDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAzureCosmosDbDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAzureCosmosDbDatasetNode), datasetNode.ScopedName });

                var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // Collection is written under the key collectionName, and CollectionDefaultValue
                // is passed to AddSimple alongside the value.
                dataset.Properties.TypeProperties.AddSimple(context, "collectionName", datasetNode.Collection, AstAdfAzureCosmosDbDatasetNode.CollectionDefaultValue, true, datasetNode?.GetType(), nameof(AstAdfAzureCosmosDbDatasetNode.Collection));

                return dataset;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
