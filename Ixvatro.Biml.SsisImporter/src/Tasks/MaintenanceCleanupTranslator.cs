/*
 * Builds a Biml maintenance cleanup task node from the DtsSqlTask SqlTaskData element of an SSIS
 * executable, and returns null when that element is absent. Common executable settings are
 * translated first. Then the age, server version and connection options are copied, and
 * DeleteFromAllBricks is read only for SSIS 2012 or later targets. The cleanup target becomes one
 * of three resource nodes. A specific file with a matching file connection gives a file connection
 * resource, and a specific file without a match gives an external path resource. Otherwise a
 * folder resource records the folder, the extension and the subfolder scope.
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
	internal static class MaintenanceCleanupTranslator
	{
		[PlugIns.ComponentTranslatorMapping("")]
		public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			return TranslateMaintenanceCleanupTask(executable, parentItem, context);
		}

		public static AstMaintenanceCleanupTaskNode TranslateMaintenanceCleanupTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
		{
			XmlNamespaceManager nsmgr;
			var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element(Ns.DtsSqlTask + "SqlTaskData");
			if (taskData != null)
			{
				var astMaintenanceCleanupTask = new AstMaintenanceCleanupTaskNode(parentItem);
                astMaintenanceCleanupTask.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

                ExecutableTranslator.Translate(executable, astMaintenanceCleanupTask, context);

				// Each optional value passes the node's declared default as the fallback for
				// ConvertAttributeValueToBiml.
				astMaintenanceCleanupTask.OlderThanTimeUnits = taskData.ConvertAttributeValueToBiml<int>(Ns.DtsSqlTask + "RemoveOlderThan", AstMaintenanceCleanupTaskNode.OlderThanTimeUnitsDefaultValue);
				astMaintenanceCleanupTask.OlderThanTimeUnitType = MaintenancePlanUtility.GetTimeUnit(taskData.GetAttributeValue<int>(Ns.DtsSqlTask + "TimeUnitsType"));
				astMaintenanceCleanupTask.ServerVersion = taskData.ConvertAttributeValueToBiml<int>(Ns.DtsSqlTask + "ServerVersion", AstMaintenanceCleanupTaskNode.ServerVersionDefaultValue);
				astMaintenanceCleanupTask.AgeBased = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsSqlTask + "AgeBased", AstMaintenanceCleanupTaskNode.AgeBasedDefaultValue);
				astMaintenanceCleanupTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(Ns.DtsSqlTask + "Connection"), astMaintenanceCleanupTask) as AstAdoNetConnectionNode;

				// Only the code 0 means backup files. Every other value, for example 1, is treated
				// as report files.
				astMaintenanceCleanupTask.FileTypeSelected = taskData.GetAttributeValue<int>(Ns.DtsSqlTask + "FileTypeSelected") == 0 ? MaintenanceCleanupTaskFileType.Backup : MaintenanceCleanupTaskFileType.Report;
				// The bricks flag is only read when the import targets SSIS 2012 or later. For
				// earlier versions the property is not assigned here.
				if (context.SsisImportOptions.SsisVersion >= Ixvatro.Languages.Biml.Platform.SsisVersion.v2012)
				{
					astMaintenanceCleanupTask.DeleteFromAllBricks = taskData.ConvertAttributeValueToBiml<bool>(Ns.DtsSqlTask + "DeleteFromAllBricks", AstMaintenanceCleanupTaskNode.DeleteFromAllBricksDefaultValue);
				}

				// DeleteSpecificFile chooses between cleaning one named file and cleaning a whole
				// folder.
				if (taskData.GetAttributeValue<bool>(Ns.DtsSqlTask + "DeleteSpecificFile"))
				{
					var filePath = taskData.GetAttributeValue<string>(Ns.DtsSqlTask + "FilePath");
					// LookupFileConnection is given the raw FilePath text. A null result means no
					// file connection matched it.
					var fileConnection = Utility.LookupFileConnection(context, filePath, typeof(AstFileResourceNode), "FileConnection");
					if (fileConnection != null)
					{
						astMaintenanceCleanupTask.FileResource = new AstFileResourceNode(astMaintenanceCleanupTask)
						{
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            FileConnection = fileConnection
						};
					}
					else
					{
						// When no file connection matches, the raw path is kept, so the cleanup
						// target is still recorded.
						astMaintenanceCleanupTask.FileResource = new AstExternalFileResourceNode(astMaintenanceCleanupTask)
						{
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            ExternalFilePath = filePath
						};
					}
				}
				else
				{
					// In folder mode the folder path, the extension filter and whether first-level
					// subfolders are included are copied straight from the attributes.
					astMaintenanceCleanupTask.FileResource = new AstMaintenanceCleanupFolderTaskResourceNode(astMaintenanceCleanupTask)
					{
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        Folder = taskData.GetAttributeValue<string>(Ns.DtsSqlTask + "FolderPath"),
						IncludeFirstLevelSubfolders = taskData.GetAttributeValue<bool>(Ns.DtsSqlTask + "CleanSubFolders"),
						FileExtension = taskData.GetAttributeValue<string>(Ns.DtsSqlTask + "FileExtension"),
					};
				}
				return astMaintenanceCleanupTask;
			}
			return null;
		}
	}
}
