/*
 * Produces a Couchbase dataset with no type-specific additions: the relational base translator
 * does all the work from the node and its linked service. A log event named after the node's
 * scoped name brackets the call and is ended in finally.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class CouchbaseDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfCouchbaseDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfCouchbaseDatasetNode", datasetNode.ScopedName);
                return RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
