/*
 * Turns an Azure SQL Data Warehouse dataset node into an ADF Dataset by delegating to the
 * schema-based base translator with the node's linked service. The emission is logged as a span
 * keyed by node type and scoped name.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AzureSqlDataWarehouseDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAzureSqlDataWarehouseDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAzureSqlDataWarehouseDatasetNode), datasetNode.ScopedName });

                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // Closed in finally, so exceptions still end the span.
                logEvent.LogEnd();
            }
        }
    }
}
