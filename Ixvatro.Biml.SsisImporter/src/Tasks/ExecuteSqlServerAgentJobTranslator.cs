/*
 * Builds an Execute SQL Server Agent Job task node from the namespace-qualified SQL task data
 * element of an executable's object-data XML. The mapped Translate entry point delegates to the
 * typed method. That method applies the shared executable translation, then copies the agent job
 * and server version, falling back to the node's defaults when they are missing. Finally it
 * resolves the connection reference, and it returns null when the data element is absent.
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
	internal static class ExecuteSqlServerAgentJobTranslator
	{
		[ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
		{
			return TranslateExecuteSqlServerAgentJobTask(executable, parentItem, context);
		}

		public static AstExecuteSqlServerAgentJobTaskNode TranslateExecuteSqlServerAgentJobTask(IExecutable executable, IFrameworkItem parentItem, Context context) {
			var xml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _);

			var sqlTaskData = xml.Element("{www.microsoft.com/sqlserver/dts/tasks/sqltask}SqlTaskData");

			if (sqlTaskData != null) {
				var node = new AstExecuteSqlServerAgentJobTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

				ExecutableTranslator.Translate(executable, node, context);

				// The AgentJobID attribute fills the AgentJob property.
				node.AgentJob = Utility.ConvertAttributeValueToBiml(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}AgentJobID", AstExecuteSqlServerAgentJobTaskNode.AgentJobDefaultValue);

				node.ServerVersion = Utility.ConvertAttributeValueToBiml(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}ServerVersion", AstExecuteSqlServerAgentJobTaskNode.ServerVersionDefaultValue);

				// Only an ADO.NET connection node survives the `as` cast; any other resolved type
				// leaves Connection null.
				node.Connection = context.ConnectionManagerTranslator.TranslateReference(context
											, Utility.GetAttributeValue<string>(sqlTaskData, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}Connection"), node) as AstAdoNetConnectionNode;

				return node;
			}

			return null;
		}
	}
}
