namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.Hierarchy.Parent;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for schema dataset base objects. This class handles common logic in datasets that connect to relational objects.
/// </summary>
internal class SchemaDatasetBaseTranslator
{
    /// <summary>
    /// Adds schema and table to the common dataset base for relational-style sources; callers such
    /// as Spark, Presto and Phoenix handle logging around this call.
    /// </summary>
    internal static Dataset GetDataset(Context context, AstAdfSchemaDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode)
    {
        Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, linkedServiceNode);

        #region TypeProperty Translator

        // Schema is written before table, so the emitted typeProperties keep that order.
        dataset.Properties.TypeProperties.AddSimple(context, "schema", datasetNode.Schema, AstAdfSchemaDatasetBaseNode.SchemaDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.Schema));
        dataset.Properties.TypeProperties.AddSimple(context, "table", datasetNode.Table, AstAdfSchemaDatasetBaseNode.TableDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.Table));

        #endregion TypeProperty Translator

        return dataset;
    }
}
