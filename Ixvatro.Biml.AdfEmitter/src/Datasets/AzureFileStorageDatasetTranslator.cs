/*
 * Builds the ADF Dataset model for this file-share dataset node. The node and its linked service
 * go to the format dataset base translator, and that result is returned unchanged. The call runs
 * inside a log event keyed by the node's scoped name.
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
    internal class AzureFileStorageDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAzureFileStorageDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAzureFileStorageDatasetNode), datasetNode.ScopedName);

                // The format base builds all properties. Nothing is added here, unlike the Gen2
                // translator, which extends the location property afterwards.
                var dataset = FormatDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                return dataset;
            }
            finally
            {
                // Closes the log event even if the base call throws.
                logEvent.LogEnd();
            }
        }
    }
}
