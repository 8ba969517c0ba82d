/*
 * Builds the search-index sink from the generic dataset sink and appends a writeBehavior property
 * taken from the node, returning the same property object the base translator produced.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureSearchIndexSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureSearchIndexSinkNode sinkNode)
        {
            var sinkBase = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            // writeBehavior lands after every property the base translator added.
            sinkBase.Properties.AddSimple(context, "writeBehavior", sinkNode.WriteBehavior, AstAdfAzureSearchIndexSinkNode.WriteBehaviorDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.WriteBehavior));
            return sinkBase;
        }
    }
}
