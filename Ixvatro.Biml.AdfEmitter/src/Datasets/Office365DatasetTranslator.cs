/*
 * Emits an Office365 dataset by extending the relational base translator's output with a predicate
 * type property. Logging starts before the work and ends in finally afterwards.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for Office365 dataset objects.
/// </summary>
internal class Office365DatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfOffice365DatasetNode datasetNode)
    {
        LogEvent logEvent = null;
        try
        {
            logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF Dataset", new[] { nameof(AstAdfOffice365DatasetNode), datasetNode.ScopedName });
            // Predicate is added onto the TypeProperties of the dataset returned here, so this
            // call has to run first.
            Dataset dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

            #region TypeProperty Translator

            // nameof gives "Predicate" as the source property name, and the node's runtime type
            // travels with it.
            dataset.Properties.TypeProperties.AddSimple(context, "predicate", datasetNode.Predicate, AstAdfOffice365DatasetNode.PredicateDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.Predicate));

            #endregion TypeProperty Translator

            return dataset;
        }
        finally
        {
            logEvent.LogEnd();
        }
    }
}
