/*
 * Emits a SalesforceServiceCloud dataset through the same Salesforce base translator as the plain
 * Salesforce dataset, adding no properties. Logging begins before the call and is closed in
 * finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for SalesforceServiceCloud dataset objects.
/// </summary>
internal class SalesforceServiceCloudDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfSalesforceServiceCloudDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfSalesforceServiceCloudDatasetNode), datasetNode.ScopedName });
            // Both the node and its LinkedService go to the Salesforce base, and the result passes
            // straight back.
            Dataset dataset = SalesforceDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);            

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
