/*
 * Translates an Informix dataset node purely through the relational base translator, using the
 * linked service the node itself references. A log event brackets the call and is ended in finally
 * on both the return and exception paths.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for Informix dataset objects.
/// </summary>
internal class InformixDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfInformixDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            // nameof turns the node type into a string label for the log entry.
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfInformixDatasetNode), datasetNode.ScopedName });
            Dataset dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);            

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
