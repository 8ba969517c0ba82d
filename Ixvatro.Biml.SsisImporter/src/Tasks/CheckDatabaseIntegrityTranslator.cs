/*
 * Translates an SSIS check database integrity maintenance task into a Biml
 * AstCheckDatabaseIntegrityTaskNode. The task data is read from the SqlTaskData element in the
 * sqltask namespace. After the common executable properties are filled, the integrity options and
 * the ADO.NET connection are copied, and MaintenancePlanUtility handles the database selection.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Flow.FlowFramework.Model;
    using PlugIns;
    using Languages.Biml.Task;
    using Languages.Biml;
    using Languages.Biml.Connection;
    using SsisEmitter.Model;
    using SsisEmitter.Model.Interfaces.ControlFlow;
    using static SsisEmitter.Model.SsisNamespaces;
    using static Utility;

    static class CheckDatabaseIntegrityTranslator
    {
        /// <summary>
        /// An expanded-name prefix, so each concatenation such as TaskNamespace + "IncludeIndexes"
        /// names an element or attribute in this namespace.
        /// </summary>
        private const string TaskNamespace = "{www.microsoft.com/sqlserver/dts/tasks/sqltask}";

        [ComponentTranslatorMapping(LanguageConstants.CheckDatabaseIntegrityTask, CatalogConstants.CheckDatabaseIntegrityTask)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateCheckDatabaseIntegrityTask(executable, parentItem, context);
        }

        public static AstCheckDatabaseIntegrityTaskNode TranslateCheckDatabaseIntegrityTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            var objectDataPacketElement = executable.ObjectData.Xml.GetObjectDataElement(out var namespaceManager);
            // Without a SqlTaskData element, the method returns null.
            var objectDataElement = objectDataPacketElement.Element(TaskNamespace + "SqlTaskData");

            if (objectDataElement != null)
            {
                var task = new AstCheckDatabaseIntegrityTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking };
                ExecutableTranslator.Translate(executable, task, context);

                task.IgnoreDatabasesInNotOnlineState = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "IgnoreDatabasesInNotOnlineState", AstCheckDatabaseIntegrityTaskNode.IgnoreDatabasesInNotOnlineStateDefaultValue);
                task.IncludeIndexes = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "IncludeIndexes", AstCheckDatabaseIntegrityTaskNode.IncludeIndexesDefaultValue);
                task.ServerVersion = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "ServerVersion", AstCheckDatabaseIntegrityTaskNode.ServerVersionDefaultValue);

                // A reference that does not translate to an ADO.NET connection leaves Connection
                // null through the as cast.
                task.Connection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>(TaskNamespace + "Connection"), task) as AstAdoNetConnectionNode;
                // ProcessDatabaseSelections receives the element and the task's Databases
                // collection to fill, and its return value becomes the selection mode; it runs
                // last, after Connection is set.
                task.DatabaseSelectionMode = MaintenancePlanUtility.ProcessDatabaseSelections(objectDataElement, task.Databases);
                return task;
            }

            return null;
        }
    }
}
