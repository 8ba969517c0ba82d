/*
 * Builds the ADF Dataset model for this dataset node. The node and its linked service go to the
 * relational dataset base translator, and its result is returned unchanged. The call is bracketed
 * by a log event named after the node type and its scoped name.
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
    internal class AzureDatabricksDeltaLakeDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAzureDatabricksDeltaLakeDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAzureDatabricksDeltaLakeDatasetNode), datasetNode.ScopedName);

                // The relational base produces all the content. Unlike the Data Explorer
                // translator, no extra argument is passed.
                var dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                return dataset;
            }
            finally
            {
                // Closes the log event on both normal return and exception.
                logEvent.LogEnd();
            }
        }
    }
}
