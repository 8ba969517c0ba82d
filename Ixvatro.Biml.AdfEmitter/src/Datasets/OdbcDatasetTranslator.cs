/*
 * Turns an ODBC dataset node into an ADF Dataset through the relational base translator, which
 * adds the node's table under tableName. No ODBC-specific property is added.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class OdbcDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfOdbcDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfOdbcDatasetNode), datasetNode.ScopedName });

                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // Ends the log span on return and on exception.
                logEvent.LogEnd();
            }
        }
    }
}
