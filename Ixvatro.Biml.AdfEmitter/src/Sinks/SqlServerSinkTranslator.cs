/*
 * Translates an AstAdfSqlServerSinkNode by delegating to SqlServerDatabaseSinkBaseTranslator, the
 * same path AzureSqlMiSinkTranslator uses, so both emit the same properties for equal settings.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class SqlServerSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfSqlServerSinkNode sinkNode)
        {
            return SqlServerDatabaseSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}
