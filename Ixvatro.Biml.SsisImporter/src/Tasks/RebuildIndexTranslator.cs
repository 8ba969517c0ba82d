/*
 * Builds a rebuild-index task node from the SqlTaskData element stored with a package executable.
 * Translate is the mapped entry point and forwards to TranslateRebuildIndexTask. That method
 * creates the node under its parent item and applies the common executable settings. It then reads
 * the task attributes with node defaults, resolves the connection through the context's
 * connection-manager translator, and fills the database and object selections.
 */
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    /// <summary>
    /// Turns a rebuild-index maintenance task into its model node.
    /// </summary>
    internal static class RebuildIndexTranslator
    {
        /// <summary>
        /// Returns the base AstNode type while the typed method below returns the concrete node; a
        /// null from it passes straight through.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateRebuildIndexTask(executable, parentItem, context);
        }

        public static AstRebuildIndexTaskNode TranslateRebuildIndexTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Without the task-data element nothing is built and null is returned.
            var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element(SsisNamespaces.SqlTask + "SqlTaskData");

            if (taskData != null)
            {
                // The incremental change-tracking flag is set at construction, before any property
                // assignment below.
                var task = new AstRebuildIndexTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                };

                // Applies the settings common to all executables to the new node before any
                // task-specific attribute is read.
                ExecutableTranslator.Translate(executable, task, context);

                task.KeepOnline = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "KeepOnline", AstRebuildIndexTaskNode.KeepOnlineDefaultValue);
                // The package attribute is named Sort while the model property is SortInTempDB.
                task.SortInTempDB = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "Sort", AstRebuildIndexTaskNode.SortInTempDBDefaultValue);
                task.IgnoreDatabasesInNotOnlineState =  taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "IgnoreDatabasesInNotOnlineState", AstRebuildIndexTaskNode.IgnoreDatabasesInNotOnlineStateDefaultValue);
                // The package attribute Percentage maps to ReindexPercentage and is taken as an
                // int without a range check; UseOriginalAmount maps to ReindexWithOriginalAmount.
                task.ReindexPercentage = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "Percentage", AstRebuildIndexTaskNode.ReindexPercentageDefaultValue);
                task.ReindexWithOriginalAmount = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "UseOriginalAmount", AstRebuildIndexTaskNode.ReindexWithOriginalAmountDefaultValue);
                task.ServerVersion = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "ServerVersion", AstRebuildIndexTaskNode.ServerVersionDefaultValue);
                // The connection attribute is resolved to a model reference; if the result is not
                // an ADO.NET connection node, the as cast leaves Connection null instead of
                // throwing.
                task.Connection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(SsisNamespaces.SqlTask + "Connection"), task) as AstAdoNetConnectionNode;

                // SkipUnsupported is read only when importing for SSIS 2008 or later; older
                // targets keep the node's default.
                if (context.SsisImportOptions.SsisVersion >= SsisVersion.Ssis2008)
                {
                    task.SkipUnsupported = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "SkipUnsupported", AstRebuildIndexTaskNode.SkipUnsupportedDefaultValue);
                }

                // Database and object selections fill the node's collections in place and return
                // their selection modes.
                task.DatabaseSelectionMode = MaintenancePlanUtility.ProcessDatabaseSelections(taskData, task.Databases);
                task.ObjectSelectionMode = MaintenancePlanUtility.ProcessObjectSelections(taskData, task.Objects);

                // The node is returned fully populated, and the caller receives it through
                // Translate as an AstNode.
                return task;
            }

            return null;
        }
    }
}
