/*
 * Translates an AstAdfAzurePostgreSqlSinkNode by delegating entirely to
 * PreCopyScriptSinkBaseTranslator and adds no properties of its own, so the emitted sink is
 * exactly what that shared translator builds.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzurePostgreSqlSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzurePostgreSqlSinkNode sinkNode)
        {
            return PreCopyScriptSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
