/*
 * Builds a reorganize-index task node from the SqlTaskData element stored with a package
 * executable. The mapped Translate entry forwards to TranslateReorganizeIndexTask, which creates
 * the node under its parent and applies the common executable settings. It then reads the
 * large-object, offline-database and server-version attributes, resolves the connection, and fills
 * the database and object selections. Unlike the rebuild translator, it reads no version-gated
 * attribute.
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
    /// <summary>
    /// Turns a reorganize-index maintenance task into its model node.
    /// </summary>
    internal static class ReorganizeIndexTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Any null returned for a missing task-data element is passed on unchanged.
            return TranslateReorganizeIndexTask(executable, parentItem, context);
        }

        public static AstReorganizeIndexTaskNode TranslateReorganizeIndexTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Without the task-data element nothing is built and null is returned.
            var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element(SsisNamespaces.SqlTask + "SqlTaskData");

            if (taskData != null)
            {
                // The change-tracking flag comes from a shared utility setting and is fixed at
                // construction.
                var task = new AstReorganizeIndexTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                };

                // Common executable settings are applied to the node before its task-specific
                // attributes are read.
                ExecutableTranslator.Translate(executable, task, context);

                // Absent attributes take the node's default values.
                task.CompactLargeObjects = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "CompactLargeObjects", AstReorganizeIndexTaskNode.CompactLargeObjectsDefaultValue);
                task.IgnoreDatabasesInNotOnlineState = taskData.ConvertAttributeValueToBiml<bool>(SsisNamespaces.SqlTask + "IgnoreDatabasesInNotOnlineState", AstReorganizeIndexTaskNode.IgnoreDatabasesInNotOnlineStateDefaultValue);
                task.ServerVersion = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "ServerVersion", AstReorganizeIndexTaskNode.ServerVersionDefaultValue);
                // The as cast yields a null Connection when the resolved reference is not an
                // ADO.NET connection node, rather than throwing.
                task.Connection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(SsisNamespaces.SqlTask + "Connection"), task) as AstAdoNetConnectionNode;
                // Databases are chosen before objects; both calls fill the node's collections in
                // place and return the selection mode.
                task.DatabaseSelectionMode = MaintenancePlanUtility.ProcessDatabaseSelections(taskData, task.Databases);
                task.ObjectSelectionMode = MaintenancePlanUtility.ProcessObjectSelections(taskData, task.Objects);

                // Returned as the concrete node type; Translate widens it to AstNode for the
                // mapping.
                return task;
            }

            return null;
        }
    }
}
