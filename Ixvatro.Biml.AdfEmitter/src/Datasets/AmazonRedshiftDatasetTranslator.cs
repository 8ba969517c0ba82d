/*
 * Turns an Amazon Redshift dataset node into an ADF Dataset by handing it and its linked service
 * to the schema-based base translator, inside a log span tagged with the node type and scoped
 * name.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class AmazonRedshiftDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfAmazonRedshiftDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfAmazonRedshiftDatasetNode), datasetNode.ScopedName });

                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // Ends the span in finally, so it is closed whether the base translator returns or
                // throws.
                logEvent.LogEnd();
            }
        }
    }
}
