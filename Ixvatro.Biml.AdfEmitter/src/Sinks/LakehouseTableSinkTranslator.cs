/*
 * Translates an AstAdfLakehouseTableSinkNode by delegating directly to DatasetSinkBaseTranslator,
 * so the sink carries only the generic dataset sink properties and no table-specific additions.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class LakehouseTableSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfLakehouseTableSinkNode sinkNode)
        {
            return DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
