/*
 * Emits a MongoDB dataset. The generic base translator builds it from the node and its linked
 * service, then a collection name is added to the type properties. All of this runs inside a log
 * event ended in a finally block.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class MongoDbDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfMongoDbDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfMongoDbDatasetNode", datasetNode.ScopedName);
                Model.Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // collectionName is filled from Collection, and the node type's declared default
                // is passed alongside it.
                dataset.Properties.TypeProperties.AddSimple(context, "collectionName", datasetNode.Collection, AstAdfMongoDbDatasetNode.CollectionDefaultValue, true, datasetNode?.GetType(), "Collection");

                return dataset;
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
