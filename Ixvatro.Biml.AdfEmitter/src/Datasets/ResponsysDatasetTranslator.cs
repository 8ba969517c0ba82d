/*
 * Translates a Responsys dataset node through the relational base translator alone, adding no type
 * properties. The call runs between a log start and a LogEnd in finally.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for Responsys dataset objects.
/// </summary>
internal class ResponsysDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfResponsysDatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfResponsysDatasetNode), datasetNode.ScopedName });
            // The node and its own LinkedService are all the base translator receives besides the
            // context.
            Dataset dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);            

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
