/*
 * Builds a shrink-database maintenance task node from an SSIS executable's SqlTaskData element. It
 * reads the size and free-space limits, the offline-database flag, the server version and the
 * connection, and hands database selection to MaintenancePlanUtility. Translate forwards to
 * TranslateShrinkDatabaseTask, which returns null when the element is missing.
 */
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static class ShrinkDatabaseTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateShrinkDatabaseTask(executable, parentItem, context);
        }

        public static AstShrinkDatabaseTaskNode TranslateShrinkDatabaseTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element(SsisNamespaces.SqlTask + "SqlTaskData");

            if (taskData != null)
            {
                var task = new AstShrinkDatabaseTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                };

                // Runs on the new node before any task-specific property is assigned.
                ExecutableTranslator.Translate(executable, task, context);

                task.DatabaseSizeLimit = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "DatabaseSizeLimit", AstShrinkDatabaseTaskNode.DatabaseSizeLimitDefaultValue);
                task.IgnoreDatabasesInNotOnlineState = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "IgnoreDatabasesInNotOnlineState", AstShrinkDatabaseTaskNode.IgnoreDatabasesInNotOnlineStateDefaultValue);
                // The SSIS attribute DatabasePercentLimit feeds FreeSpacePercentLimit.
                task.FreeSpacePercentLimit = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "DatabasePercentLimit", AstShrinkDatabaseTaskNode.FreeSpacePercentLimitDefaultValue);
                // The stored flag is inverted: an absent attribute reads as true and gives false,
                // while DatabaseReturnFreeSpace="False" gives true.
                task.ReturnFreedSpaceToDB = !taskData.GetAttributeValue<bool>(SsisNamespaces.SqlTask + "DatabaseReturnFreeSpace", true); // no free space to retain because false was chosen (this isn't the default)
                task.ServerVersion = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "ServerVersion", AstShrinkDatabaseTaskNode.ServerVersionDefaultValue);
                // The as cast leaves Connection null if the resolved reference is not an ADO.NET
                // connection node.
                task.Connection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(SsisNamespaces.SqlTask + "Connection"), task) as AstAdoNetConnectionNode;
                // The helper gets the raw SqlTaskData element and the task's Databases collection,
                // and its return value becomes the selection mode.
                task.DatabaseSelectionMode = MaintenancePlanUtility.ProcessDatabaseSelections(taskData, task.Databases);

                return task;
            }

            return null;
        }
    }
}
