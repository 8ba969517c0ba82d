/*
 * Builds the sink for an AstAdfSapCloudForCustomerSinkNode from the generic dataset sink and
 * appends a writeBehavior property read from the node, using the node's own default constant.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class SapCloudForCustomerSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfSapCloudForCustomerSinkNode sinkNode)
        {
            var sinkBase = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            // Unlike the Dynamics base, writeBehavior here comes from the node rather than from a
            // fixed literal.
            sinkBase.Properties.AddSimple(context, "writeBehavior", sinkNode.WriteBehavior, AstAdfSapCloudForCustomerSinkNode.WriteBehaviorDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.WriteBehavior));
            return sinkBase;
        }
    }
}
