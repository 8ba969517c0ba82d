/*
 * Translates an AstAdfFabricSqlDatabaseSinkNode by delegating directly to
 * DatasetSinkBaseTranslator and adds no properties, so its sink is the generic dataset sink
 * unchanged.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class FabricSqlDatabaseSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfFabricSqlDatabaseSinkNode sinkNode)
        {
            return DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
