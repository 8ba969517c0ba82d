/*
 * Builds the ADF Dataset model for this collection-based dataset node. The generic dataset base
 * translator creates the dataset from the node and its linked service. One type property naming
 * the collection is then added before the dataset is returned. Creation and the extra property run
 * inside one log event.
 */
using Ixvatro.Hadron.CoreLowerer.SchemaManagement;
using Ixvatro.Hadron.Extensions.SsisPipelineExtensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.ADF;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Json;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Core.Globalization;
using Ixvatro.Languages.Json;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureCosmosDbMongoDbDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAzureCosmosDbMongoDbDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAzureCosmosDbMongoDbDatasetNode), datasetNode.ScopedName);

                // The generic base is used rather than a relational or format base, so the
                // collection property below is the only type-specific content.
                var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // The value comes from the node's Collection and is paired with a default
                // constant. It is passed with isStringLiteral true under the key collectionName.
                TranslatorExtensions.AddSimple(dataset.Properties.TypeProperties, context, "collectionName", datasetNode.Collection, AstAdfAzureCosmosDbDatasetNode.CollectionDefaultValue, isStringLiteral: true);

                return dataset;
            }
            finally
            {
                // Closes the log event even if the base translator or the AddSimple call throws.
                logEvent.LogEnd();
            }
        }
    }
}
