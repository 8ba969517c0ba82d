/*
 * Fills an AstUpdateStatisticsTaskNode from the SqlTaskData element of an update-statistics
 * maintenance task. TranslateUpdateStatisticsTask creates the node, applies the shared executable
 * translation and converts the scalar settings from namespaced attributes. It maps a numeric
 * scan-type code onto the scan-type enum and lets MaintenancePlanUtility populate the database and
 * object selections. It resolves the connection last. If SqlTaskData is absent it returns null.
 */
using System.Xml;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static partial class UpdateStatisticsTranslator
    {
        /// <summary>
        /// Entry point picked up through the mapping attribute; it only forwards and widens the
        /// return type.
        /// </summary>
        [ComponentTranslatorMapping(UpdateStatisticsTaskComponentId)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateUpdateStatisticsTask(executable, parentItem, context);
        }

        public static AstUpdateStatisticsTaskNode TranslateUpdateStatisticsTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            XmlNamespaceManager namespaceManager;
            var executableElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out namespaceManager);

            // The braced prefix is the XName form for a namespaced element; the same sqltask
            // namespace must appear on every attribute name below, or those lookups miss.
            var sqlTaskDataElement = executableElement.Element("{www.microsoft.com/sqlserver/dts/tasks/sqltask}SqlTaskData");

            if (sqlTaskDataElement != null)
            {
                AstUpdateStatisticsTaskNode updateStatisticsTask = new AstUpdateStatisticsTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, updateStatisticsTask, context);

                updateStatisticsTask.IgnoreDatabasesInNotOnlineState = Utility.ConvertAttributeValueToBiml<bool>(sqlTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}IgnoreDatabasesInNotOnlineState", AstUpdateStatisticsTaskNode.IgnoreDatabasesInNotOnlineStateDefaultValue);
                updateStatisticsTask.UpdateSampleValue = Utility.ConvertAttributeValueToBiml<int>(sqlTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}UpdateSampleValue", AstUpdateStatisticsTaskNode.UpdateSampleValueDefaultValue);
                // Passes both the task-side enum and the emitter's SsisUpdateStatisticsType as
                // type arguments, with UpdateTypeDefaultValue as the fallback.
                updateStatisticsTask.UpdateType = Utility.ConvertAttributeValueToBiml<UpdateStatisticsTaskUpdateType, Ixvatro.Biml.SsisEmitter.Model.ControlFlow.SsisUpdateStatisticsType>(sqlTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}UpdateStatisticsType", AstUpdateStatisticsTaskNode.UpdateTypeDefaultValue);
                updateStatisticsTask.ServerVersion = Utility.ConvertAttributeValueToBiml<int>(sqlTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}ServerVersion", AstUpdateStatisticsTaskNode.ServerVersionDefaultValue);

                // A missing attribute yields 0 here, and 0 matches none of the branches, so
                // UpdateScanType keeps the value the node was created with; any code above 3
                // behaves the same way. For example, a stored "2" becomes ScanPerValue.
                int updateScanType = Utility.GetAttributeValue(sqlTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}UpdateScanType", 0);

                if (updateScanType == 1)
                {
                    updateStatisticsTask.UpdateScanType = UpdateStatisticsTaskScanType.FullScan;
                } 
                else if (updateScanType == 2) 
                { 
                    updateStatisticsTask.UpdateScanType = UpdateStatisticsTaskScanType.ScanPerValue;    
                }
                else if (updateScanType == 3)
                {
                    updateStatisticsTask.UpdateScanType = UpdateStatisticsTaskScanType.UseDefault;
                }

                // Each helper fills the node's own collection in place (Databases, then Objects)
                // and returns the selection mode that goes with it; both read the same SqlTaskData
                // element.
                updateStatisticsTask.DatabaseSelectionMode = MaintenancePlanUtility.ProcessDatabaseSelections(sqlTaskDataElement, updateStatisticsTask.Databases);
                updateStatisticsTask.ObjectSelectionMode = MaintenancePlanUtility.ProcessObjectSelections(sqlTaskDataElement, updateStatisticsTask.Objects);

                // Unlike the other translators, this call passes no target property name; the "as"
                // cast yields null when the resolved reference is not an ADO.NET connection.
                updateStatisticsTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(sqlTaskDataElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}Connection"), updateStatisticsTask) as AstAdoNetConnectionNode;

                return updateStatisticsTask;
            }

            return null;
        }
    }
}
