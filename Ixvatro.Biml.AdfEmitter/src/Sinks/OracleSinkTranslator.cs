/*
 * Translates an AstAdfOracleSinkNode by delegating entirely to PreCopyScriptSinkBaseTranslator, so
 * the sink has exactly the shared pre-copy-script properties and no others.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class OracleSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfOracleSinkNode sinkNode)
        {
            return PreCopyScriptSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
