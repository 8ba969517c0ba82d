/*
 * Translates an AstAdfDynamicsSinkNode by delegating to DynamicsSinkBaseTranslator, which it
 * shares with the Common Data Service sink, so both emit the same property set for equal settings.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class DynamicsSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfDynamicsSinkNode sinkNode)
        {
            return DynamicsSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
