/*
 * Emits a Google BigQuery dataset. The generic base translator builds the dataset from the node
 * and its linked service, then the table location is written into the type properties in one of
 * two shapes, chosen by whether a dataset name is set.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class GoogleBigQueryDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfGoogleBigQueryDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfGoogleBigQueryDatasetNode", datasetNode.ScopedName);
                Model.Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // A non-empty Dataset selects the split form: Dataset "sales" with Table "orders"
                // yields separate dataset and table properties, while a null or empty Dataset
                // yields a single tableName of "orders".
                if (!string.IsNullOrEmpty(datasetNode.Dataset))
                {
                    dataset.Properties.TypeProperties.AddSimple(context, "dataset", datasetNode.Dataset, AstAdfGoogleBigQueryDatasetNode.DatasetDefaultValue, false, datasetNode?.GetType(), "Dataset");
                    dataset.Properties.TypeProperties.AddSimple(context, "table", datasetNode.Table, AstAdfGoogleBigQueryDatasetNode.TableDefaultValue, false, datasetNode?.GetType(), "Table");
                }
                else
                {
                    dataset.Properties.TypeProperties.AddSimple(context, "tableName", datasetNode.Table, AstAdfGoogleBigQueryDatasetNode.TableDefaultValue, false, datasetNode?.GetType(), "Table");
                }

                return dataset;
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
