/*
 * Produces the dataset through the shared base translator, then appends an entityName type
 * property built from the node's Entity value. It opens no log event of its own.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for EntityName dataset objects.
/// </summary>
internal class EntityNameDatasetTranslator
{
    internal static Dataset GetDataset(Context context, AstAdfEntityNameDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode)
    {
        Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, linkedServiceNode);

        #region TypeProperty Translator

        // The nameof argument passes the source property name "Entity". The node's default
        // constant and runtime type go alongside the value.
        dataset.Properties.TypeProperties.AddSimple(context, "entityName", datasetNode.Entity, AstAdfEntityNameDatasetBaseNode.EntityDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.Entity));

        #endregion TypeProperty Translator

        return dataset;
    }
}
