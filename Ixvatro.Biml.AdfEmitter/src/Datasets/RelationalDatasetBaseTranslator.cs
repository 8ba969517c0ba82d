/*
 * Shared step for relational datasets. It builds the generic dataset, then writes the node's Table
 * value into the type properties under a key the caller chooses. The shorter overload fixes that
 * key to tableName.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class RelationalDatasetBaseTranslator
    {
        /// <summary>
        /// tableName is the JSON key, not the table itself. Teradata passes table here, so its
        /// Table value is emitted under table instead of tableName.
        /// </summary>
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfRelationalDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode, string tableName)
        {
            var dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, linkedServiceNode);

            dataset.Properties.TypeProperties.AddSimple(context, tableName, datasetNode.Table, AstAdfRelationalDatasetBaseNode.TableDefaultValue, false, datasetNode?.GetType(), nameof(AstAdfRelationalDatasetBaseNode.Table));

            return dataset;
        }

        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfRelationalDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode)
        {
            return GetDataset(context, datasetNode, linkedServiceNode, "tableName");
        }

    }

    
}
