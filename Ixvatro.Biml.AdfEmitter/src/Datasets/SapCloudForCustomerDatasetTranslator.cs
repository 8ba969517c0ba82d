/*
 * Builds a SapCloudForCustomer dataset on the general base translator, then adds a path type
 * property from the node's Path value. A log event is ended in finally whether this returns or
 * throws.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for SapCloudForCustomer dataset objects.
/// </summary>
internal class SapCloudForCustomerDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfSapCloudForCustomerDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfSapCloudForCustomerDatasetNode), datasetNode.ScopedName });
            // Path is written into the TypeProperties of this returned dataset, so the base call
            // must precede it.
            Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            #region TypeProperty Translator

            // The flag argument is true, unlike the false passed for the REST relativeUrl and
            // similar values.
            dataset.Properties.TypeProperties.AddSimple(context, "path", datasetNode.Path, AstAdfSapCloudForCustomerDatasetNode.PathDefaultValue, true, datasetNode?.GetType(), nameof(datasetNode.Path));

            #endregion TypeProperty Translator

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
