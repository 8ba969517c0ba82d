/*
 * Translates an AstAdfAzureSqlMiSinkNode by delegating entirely to
 * SqlServerDatabaseSinkBaseTranslator, so it gets the pre-copy-script properties plus the
 * stored-procedure writer settings and nothing more.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureSqlMiSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureSqlMiSinkNode sinkNode)
        {
            return SqlServerDatabaseSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
