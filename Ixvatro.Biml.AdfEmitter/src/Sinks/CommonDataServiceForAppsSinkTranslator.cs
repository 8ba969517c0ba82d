/*
 * Translates an AstAdfCommonDataServiceForAppsSinkNode by delegating to
 * DynamicsSinkBaseTranslator, so it gets the same fixed Upsert write behavior, null-value handling
 * and alternate key as Dynamics sinks.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class CommonDataServiceForAppsSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfCommonDataServiceForAppsSinkNode sinkNode)
        {
            return DynamicsSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
