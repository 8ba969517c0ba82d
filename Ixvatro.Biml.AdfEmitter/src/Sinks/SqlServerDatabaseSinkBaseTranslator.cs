/*
 * Shared sink translation for SQL Server-family nodes. It takes the pre-copy-script sink and adds
 * the stored-procedure writer settings: the procedure name, the table type, the table-type
 * parameter name and a stored-procedure parameters property.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class SqlServerDatabaseSinkBaseTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfSqlServerDatabaseSinkBaseNode sinkNode)
        {
            var sinkBase = PreCopyScriptSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            // Stored procedure and table type are added before the parameter name, and the
            // parameters property is added last.
            sinkBase.Properties.AddSimple(context, "sqlWriterStoredProcedureName", sinkNode.StoredProcedure, AstAdfSqlServerDatabaseSinkBaseNode.StoredProcedureDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.StoredProcedure));
            sinkBase.Properties.AddSimple(context, "sqlWriterTableType", sinkNode.TableType, AstAdfSqlServerDatabaseSinkBaseNode.TableTypeDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.TableType));
            // The table-type parameter name gets a null default rather than a node constant.
            sinkBase.Properties.AddSimple(context, "storedProcedureTableTypeParameterName", sinkNode.StoredProcedureTableTypeParameterName, null, false, sinkNode?.GetType(), nameof(sinkNode.StoredProcedureTableTypeParameterName));
            sinkBase.Properties.AddStoredProcedureParametersProperty(context, "storedProcedureParameters", sinkNode.StoredProcedureParameters);
            return sinkBase;

        }
    }
}
