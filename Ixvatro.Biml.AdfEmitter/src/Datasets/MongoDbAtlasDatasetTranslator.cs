/*
 * Builds the ADF Dataset model for this collection-based dataset node. The generic dataset base
 * translator builds the dataset from the node and its linked service. One type property for the
 * collection is then appended before the dataset is returned. Creation and the extra property run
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
    internal class MongoDbAtlasDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfMongoDbAtlasDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfMongoDbAtlasDatasetNode), datasetNode.ScopedName);

                // The generic base gives only the shared dataset content, so the collection entry
                // below is added here.
                var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // The key here is collection, while the Cosmos translator uses collectionName for
                // the same node property. The value is the node's Collection with isStringLiteral
                // true.
                TranslatorExtensions.AddSimple(dataset.Properties.TypeProperties, context, "collection", datasetNode.Collection, AstAdfMongoDbAtlasDatasetNode.CollectionDefaultValue, isStringLiteral: true);

                return dataset;
            }
            finally
            {
                // Closes the log event even if AddSimple throws.
                logEvent.LogEnd();
            }
        }
    }
}
