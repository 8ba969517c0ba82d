/*
 * Emits an Azure Search index dataset. The generic base translator builds the dataset from the
 * node and its linked service, then the index name is added to its type properties before the
 * dataset is returned. All of this runs inside a log event that is ended in a finally block.
 */
using System;
using System.Linq;

using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureSearchIndexDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfAzureSearchIndexDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfAzureSearchIndexDatasetNode", datasetNode.ScopedName);
                Model.Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // indexName takes its value from Index, and the node type's declared default is
                // passed alongside it.
                dataset.Properties.TypeProperties.AddSimple(context, "indexName", datasetNode.Index, AstAdfAzureSearchIndexDatasetNode.IndexDefaultValue, true, datasetNode?.GetType(), "Index");

                return dataset;
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
