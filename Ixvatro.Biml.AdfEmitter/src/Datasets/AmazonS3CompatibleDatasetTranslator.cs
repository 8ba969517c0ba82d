/*
 * Builds the ADF Dataset model for this dataset node. The node and its linked service go to the
 * shared cloud-storage dataset translator, and its result is returned unchanged. The call runs
 * inside a log event that is opened first and closed on exit.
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
    internal class AmazonS3CompatibleDatasetTranslator
    {
        internal static Dataset GetDataset(Context context, AstAdfAmazonS3CompatibleDatasetNode datasetNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", nameof(AstAdfAmazonS3CompatibleDatasetNode), datasetNode.ScopedName);

                // The cloud-storage base translator fills in all the content; this type adds no
                // properties of its own.
                var dataset = CloudStorageDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                return dataset;
            }
            finally
            {
                // Runs whether the base call returns or throws, so the log event opened above is
                // closed on both paths.
                logEvent.LogEnd();
            }
        }
    }
}
