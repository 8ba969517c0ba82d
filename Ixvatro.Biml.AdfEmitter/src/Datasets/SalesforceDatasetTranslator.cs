/*
 * Emits a Salesforce dataset by passing the node and its linked service to the Salesforce base
 * translator, adding nothing of its own. A log event wraps the call and is ended in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for Salesforce dataset objects.
/// </summary>
internal class SalesforceDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfSalesforceDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfSalesforceDatasetNode), datasetNode.ScopedName });
            // The base result is returned as is.
            Dataset dataset = SalesforceDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);            

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
