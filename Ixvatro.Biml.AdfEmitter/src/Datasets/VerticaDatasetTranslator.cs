/*
 * Turns a Vertica dataset node into an ADF Dataset by passing it and its linked service to the
 * schema-based base translator. The emission is logged as a span tagged by node type and scoped
 * name.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class VerticaDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfVerticaDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfVerticaDatasetNode), datasetNode.ScopedName });

                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                // finally ends the span on exceptions too.
                logEvent.LogEnd();
            }
        }
    }
}
