/*
 * Turns an Amazon S3 dataset node into an ADF Dataset through the cloud-storage base translator,
 * passing the node's own linked service, with the call bracketed by a log span.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AmazonS3DatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAmazonS3DatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                // The span label and its detail strings (node type name and scoped name) identify
                // which dataset was being emitted.
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAmazonS3DatasetNode), datasetNode.ScopedName });

                return CloudStorageDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
