/*
 * Builds a Biml history cleanup task node from an SSIS maintenance-plan executable. The settings
 * live in a SqlTaskData element in the DtsSqlTask namespace, and without that element the method
 * returns null. After the shared executable translation, each retention and removal option is
 * copied from a namespaced attribute. The numeric time-unit code is mapped through
 * MaintenancePlanUtility.GetTimeUnit, and the connection name is resolved to an ADO.NET connection
 * node.
 */
using System.Xml;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
	internal static class HistoryCleanupTranslator
	{
		[PlugIns.ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			return TranslateHistoryCleanupTask(executable, parentItem, context);
		}

		public static AstHistoryCleanupTaskNode TranslateHistoryCleanupTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			XmlNamespaceManager nsmgr;
			var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element(Ns.DtsSqlTask + "SqlTaskData");
			if (taskData != null)
			{
				var astHistoryCleanupTaskNode = new AstHistoryCleanupTaskNode(parentItem);
                astHistoryCleanupTaskNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                ExecutableTranslator.Translate(executable, astHistoryCleanupTaskNode, context);

				// Numeric and boolean options go through ConvertAttributeValueToBiml, with the
				// node's own default constant passed as the fallback value.
				astHistoryCleanupTaskNode.OlderThanTimeUnits = taskData.ConvertAttributeValueToBiml<int>(Ns.DtsSqlTask + "RemoveOlderThan", AstHistoryCleanupTaskNode.OlderThanTimeUnitsDefaultValue);
				// TimeUnitsType is read as a raw integer code with no fallback. It only becomes a
				// Biml time unit through GetTimeUnit.
				astHistoryCleanupTaskNode.OlderThanTimeUnitType = MaintenancePlanUtility.GetTimeUnit(taskData.GetAttributeValue<int>(Ns.DtsSqlTask + "TimeUnitsType"));
				astHistoryCleanupTaskNode.RemoveBackupRestoreHistory = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsSqlTask + "RemoveBackupRestoreHistory", AstHistoryCleanupTaskNode.RemoveBackupRestoreHistoryDefaultValue);
				astHistoryCleanupTaskNode.RemoveDBMaintenanceHistory = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsSqlTask + "RemoveDbMaintHistory", AstHistoryCleanupTaskNode.RemoveDBMaintenanceHistoryDefaultValue);
				astHistoryCleanupTaskNode.RemoveSqlAgentHistory = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsSqlTask + "RemoveAgentHistory", AstHistoryCleanupTaskNode.RemoveSqlAgentHistoryDefaultValue);
				astHistoryCleanupTaskNode.ServerVersion = taskData.ConvertAttributeValueToBiml<int>(Ns.DtsSqlTask + "ServerVersion", AstHistoryCleanupTaskNode.ServerVersionDefaultValue);
				// The connection attribute holds a connection name. The 'as' cast leaves
				// Connection null when the resolved reference is not an ADO.NET connection node.
				astHistoryCleanupTaskNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(Ns.DtsSqlTask + "Connection"), astHistoryCleanupTaskNode) as AstAdoNetConnectionNode;
				return astHistoryCleanupTaskNode;
			}
			return null;
		}
	}
}
