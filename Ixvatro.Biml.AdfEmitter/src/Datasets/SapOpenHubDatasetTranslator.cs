/*
 * Builds a SapOpenHub dataset from the general base translator and adds one type property taken
 * from the node's Destination. A log event wraps the work and is ended in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for SapOpenHub dataset objects.
/// </summary>
internal class SapOpenHubDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfSapOpenHubDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfSapOpenHubDatasetNode), datasetNode.ScopedName });
            // The base dataset must exist before its TypeProperties can receive the destination
            // entry.
            Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            #region TypeProperty Translator

            // The emitted key openHubDestinationName differs from the node property, while nameof
            // still reports "Destination"; the flag argument is true.
            dataset.Properties.TypeProperties.AddSimple(context, "openHubDestinationName", datasetNode.Destination, AstAdfSapOpenHubDatasetNode.DestinationDefaultValue, true, datasetNode?.GetType(), nameof(datasetNode.Destination));

            #endregion TypeProperty Translator

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
