/*
 * A shared step for Salesforce-style datasets: it builds the generic dataset from the node and the
 * linked service given by the caller, then adds objectApiName from ObjectApi. Unlike the per-type
 * translators here, it opens no log event.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Expression;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class SalesforceDatasetBaseTranslator
    {
        internal static Model.Dataset GetDataset(Context context, AstAdfSalesforceDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedService)
        {
            Model.Dataset dataset = DatasetBaseTranslator.GetDataset(context, datasetNode, linkedService);

            dataset.Properties.TypeProperties.AddSimple(context, "objectApiName", datasetNode.ObjectApi, AstAdfSalesforceDatasetBaseNode.ObjectApiDefaultValue, false, datasetNode?.GetType(), "ObjectApi");

            return dataset;
        }
    }
}
