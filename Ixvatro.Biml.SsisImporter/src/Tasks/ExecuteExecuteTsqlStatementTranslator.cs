/*
 * Builds an Execute T-SQL Statement task node from the SQL task data element in an executable's
 * object-data XML. The mapped Translate entry point hands off to the typed method. That method
 * first applies the shared executable translation. It then copies the statement, timeout and
 * server version, using the node's defaults for any attribute that is absent, and finally resolves
 * the connection reference.
 */
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks {
	internal static class ExecuteExecuteTsqlStatementTranslator
	{
		[ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateExecuteTsqlStatementTask(executable, parentItem, context);
		}

		public static AstExecuteTSqlStatementTaskNode TranslateExecuteTsqlStatementTask(IExecutable executable, IFrameworkItem parentItem, Context context) {
			var xml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _);

			// The element name is namespace-qualified, so a SqlTaskData element in a different or
			// empty namespace is not found and the method returns null.
			var sqlTaskData = xml.Element("{www.microsoft.com/sqlserver/dts/tasks/sqltask}SqlTaskData");

			if (sqlTaskData != null) {
				var node = new AstExecuteTSqlStatementTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

				// Common executable settings are applied to the new node before any task-specific
				// attributes are read from the XML.
				ExecutableTranslator.Translate(executable, node, context);

				node.SqlStatement = Utility.ConvertAttributeValueToBiml(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}SqlStatementSource", AstExecuteTSqlStatementTaskNode.SqlStatementDefaultValue);
				node.Timeout = Utility.ConvertAttributeValueToBiml(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}TimeOut", AstExecuteTSqlStatementTaskNode.TimeoutDefaultValue);
				node.ServerVersion = Utility.ConvertAttributeValueToBiml(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}ServerVersion", AstExecuteTSqlStatementTaskNode.ServerVersionDefaultValue);

				// The `as` cast means a connection that resolves to anything other than an ADO.NET
				// connection node leaves Connection null rather than throwing.
				node.Connection = context.ConnectionManagerTranslator.TranslateReference(context
											, Utility.GetAttributeValue<string>(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}Connection"), node) as AstAdoNetConnectionNode;

				return node;
			}

			// A missing SqlTaskData element yields null instead of a node, so callers must handle
			// a null result.
			return null;
		}
	}
}
