/*
 * Emits an OData dataset. The generic base translator builds it from the node and its linked
 * service, and the node's Path is then added to the type properties as path. All of this runs
 * inside a log event ended in finally.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class ODataDatasetTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfODataDatasetNode datasetNode)
        {
            Ixvatro.Utility.Logging.LogEvent logEvent = null;
            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", "AstAdfODataDatasetNode", datasetNode.ScopedName);
                Model.Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // The property name and the node member differ only in case: the emitted path
                // comes from Path.
                dataset.Properties.TypeProperties.AddSimple(context, "path", datasetNode.Path, AstAdfODataDatasetNode.PathDefaultValue, false, datasetNode?.GetType(), "Path");

                return dataset;
            }
            finally
            {
                Ixvatro.Utility.Logging.LogEventExtensions.LogEnd(logEvent);
            }
        }
    }
}
