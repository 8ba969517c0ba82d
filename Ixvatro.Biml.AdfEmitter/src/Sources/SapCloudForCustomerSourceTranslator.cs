/*
 * Builds a tabular source property and then adds an HTTP request timeout setting taken from the
 * node.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class SapCloudForCustomerSourceTranslator
    {
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSapCloudForCustomerSourceNode sourceNode)
        {
            var source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // Appended after the common tabular properties, under the name "httpRequestTimeout",
            // with the node's declared default constant passed alongside the timeout value.
            source.Properties.AddSimple(context, "httpRequestTimeout", sourceNode.RequestTimeout, AstAdfSapCloudForCustomerSourceNode.RequestTimeoutDefaultValue);

            return source;
        }
    }
}
