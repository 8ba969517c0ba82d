/*
 * Emits an OracleServiceCloud dataset straight from the general base translator, not the
 * relational one, and adds no type properties. The call runs inside a log event closed in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for OracleServiceCloud dataset objects.
/// </summary>
internal class OracleServiceCloudDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfOracleServiceCloudDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            // The log label carries the node type name and the node's scoped name.
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfOracleServiceCloudDatasetNode), datasetNode.ScopedName });
            // The node's own LinkedService is the linked service handed to the base, and its
            // result passes through untouched.
            Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);            

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
