/*
 * Turns a SQL Server dataset node into an ADF Dataset. The schema-based base translator does all
 * the work, given the node and its linked service, and a log span brackets the call.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class SqlServerDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfSqlServerDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfSqlServerDatasetNode), datasetNode.ScopedName });

                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // The span is closed even on exception.
                logEvent.LogEnd();
            }
        }
    }
}
