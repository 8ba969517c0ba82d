/*
 * Builds an ADF Dataset for a Teradata dataset node. The relational base translator writes the
 * table under the key table rather than the default tableName, and the database name is then
 * added. A log span covers the step.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class TeradataDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfTeradataDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfTeradataDatasetNode), datasetNode.ScopedName });

                var dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService, "table");

                // Database goes under the key database, with DatabaseDefaultValue passed alongside
                // it to AddSimple.
                dataset.Properties.TypeProperties.AddSimple(context, "database", datasetNode.Database, AstAdfTeradataDatasetNode.DatabaseDefaultValue, false, datasetNode?.GetType(), nameof(AstAdfTeradataDatasetNode.Database));

                return dataset;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
