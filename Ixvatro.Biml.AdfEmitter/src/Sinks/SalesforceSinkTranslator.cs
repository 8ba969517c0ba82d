/*
 * Translates an AstAdfSalesforceSinkNode by delegating to SalesforceSinkBaseTranslator, the same
 * path the Service Cloud sink takes, so both produce the same property set for equal node
 * settings.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class SalesforceSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfSalesforceSinkNode sinkNode)
        {
            return SalesforceSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
