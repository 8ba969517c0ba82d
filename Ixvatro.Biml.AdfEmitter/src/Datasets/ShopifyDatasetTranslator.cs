/*
 * Emits a Shopify dataset by delegating entirely to the relational base translator. A log event
 * started beforehand is ended in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for Shopify dataset objects.
/// </summary>
internal class ShopifyDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfShopifyDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfShopifyDatasetNode), datasetNode.ScopedName });
            // The relational base result is returned without further changes.
            Dataset dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
