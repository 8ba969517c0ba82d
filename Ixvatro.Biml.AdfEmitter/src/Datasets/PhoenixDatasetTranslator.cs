/*
 * Emits a Phoenix dataset through the schema base translator, which adds schema and table type
 * properties on top of the general base output. A log event wraps the call and ends in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for Phoenix dataset objects.
/// </summary>
internal class PhoenixDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfPhoenixDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfPhoenixDatasetNode), datasetNode.ScopedName });
            // Schema and table are taken from the node's Schema and Table values.
            Dataset dataset = SchemaDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
