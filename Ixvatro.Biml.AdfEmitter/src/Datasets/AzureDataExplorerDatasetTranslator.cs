/*
 * Builds the ADF Dataset model for this dataset node. The work is handed to the relational dataset
 * base translator, and its result is returned as is. The call is wrapped in a log event keyed by
 * the node type and its scoped name.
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
    internal class AzureDataExplorerDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAzureDataExplorerDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAzureDataExplorerDatasetNode), datasetNode.ScopedName);

                // This is the only relational call in these files that passes the extra argument
                // "table". The other relational translators here call the base without it.
                var dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService, "table");

                return dataset;
            }
            finally
            {
                // Runs on both the return path and the exception path, so the log event opened
                // above is closed in either case.
                logEvent.LogEnd();
            }
        }
    }
}
