/*
 * Builds a MongoDbV2 dataset on the general base translator rather than the relational one, then
 * adds a collection type property. All of this runs inside a log event that is ended in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for MongoDbV2 dataset objects.
/// </summary>
internal class MongoDbV2DatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfMongoDbV2DatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfMongoDbV2DatasetNode), datasetNode.ScopedName });
            // This call must come first, because collection is added to the TypeProperties of the
            // dataset it returns.
            Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            #region TypeProperty Translator

            // The flag argument here is true, whereas the Office365 predicate call passes false.
            dataset.Properties.TypeProperties.AddSimple(context, "collection", datasetNode.Collection, AstAdfMongoDbDatasetNode.CollectionDefaultValue, true, datasetNode?.GetType(), nameof(datasetNode.Collection));

            #endregion TypeProperty Translator

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
