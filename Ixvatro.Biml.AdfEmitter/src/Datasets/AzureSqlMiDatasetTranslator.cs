/*
 * Builds the ADF Dataset model for this dataset node. It delegates to the schema dataset base
 * translator with the node and its linked service and returns that result unchanged. The call is
 * wrapped in a log event named after the node type and its scoped name.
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
    internal class AzureSqlMiDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAzureSqlMiDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAzureSqlMiDatasetNode), datasetNode.ScopedName);

                // All content comes from the schema base, the same path the Postgre and Snowflake
                // translators here take.
                var dataset = SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                return dataset;
            }
            finally
            {
                // Closes the log event on both the success and the exception path.
                logEvent.LogEnd();
            }
        }
    }
}
