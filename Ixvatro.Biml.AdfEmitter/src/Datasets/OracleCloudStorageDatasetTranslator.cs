/*
 * Builds the ADF Dataset model for this cloud-storage dataset node. The node and its linked
 * service go to the shared cloud-storage dataset translator, and that result is returned
 * unchanged. The call is bracketed by a log event tagged with the node type and its scoped name.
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
    internal class OracleCloudStorageDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfOracleCloudStorageDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfOracleCloudStorageDatasetNode), datasetNode.ScopedName);

                // The cloud-storage base produces all the content. This type adds no properties of
                // its own.
                var dataset = CloudStorageDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                return dataset;
            }
            finally
            {
                // Runs on the return path and on the exception path, so the log event is closed
                // either way.
                logEvent.LogEnd();
            }
        }
    }
}
