/*
 * Turns a Netezza dataset node into an ADF Dataset by handing it and its linked service to the
 * schema-based base translator. The call is logged as a span tagged with the node type and scoped
 * name.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class NetezzaDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfNetezzaDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfNetezzaDatasetNode), datasetNode.ScopedName });

                return SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
