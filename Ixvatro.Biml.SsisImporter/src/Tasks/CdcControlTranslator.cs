/*
 * Builds a Biml AstCdcControlTaskNode from the CDCControlTask element of an SSIS executable's
 * object data. Translate forwards to TranslateCdcControlTask, which fills the shared executable
 * properties. It then resolves the two ADO.NET connections and the state variable through the
 * context and copies the remaining attributes, several of them under different Biml names.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Flow.FlowFramework.Model;
    using Languages.Biml.Task;
    using Languages.Biml;
    using Languages.Biml.Connection;
    using PlugIns;
    using SsisEmitter.Model.Interfaces.ControlFlow;
    using static SsisEmitter.Model.SsisNamespaces;
    using static Utility;

    static class CdcControlTranslator
    {
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateCdcControlTask(executable, parentItem, context);
        }

        public static AstCdcControlTaskNode TranslateCdcControlTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            var objectDataPacketElement = executable.ObjectData.Xml.GetObjectDataElement(out var namespaceManager);
            // Returns null when the un-namespaced CDCControlTask element is absent.
            var objectDataElement = objectDataPacketElement.Element("CDCControlTask");
            if (objectDataElement != null)
            {
                var cdcControlTask = new AstCdcControlTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking };
                ExecutableTranslator.Translate(executable, cdcControlTask, context);

                // Connection and StateConnection are resolved separately; either becomes null
                // through the as cast if its reference does not translate to an ADO.NET
                // connection.
                cdcControlTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>("Connection"), cdcControlTask) as AstAdoNetConnectionNode;
                // SSIS attribute names differ from the Biml properties: TaskOperation feeds
                // ControlOperation, OperationParameter feeds CdcStartLsn and, further down,
                // CommandTimeout feeds Timeout.
                cdcControlTask.ControlOperation = objectDataElement.ConvertAttributeValueToBiml("TaskOperation", AstCdcControlTaskNode.ControlOperationDefaultValue);
                cdcControlTask.CdcStartLsn = objectDataElement.ConvertAttributeValueToBiml("OperationParameter", AstCdcControlTaskNode.CdcStartLsnDefaultValue);
                cdcControlTask.StateConnection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>("StateConnection"), cdcControlTask) as AstAdoNetConnectionNode;
                // LookupVariable receives the context, the new node and the StateVariable name; a
                // result that is not an AstVariableNode leaves StateVariable null.
                cdcControlTask.StateVariable = LookupVariable(context, cdcControlTask, objectDataElement.GetAttributeValue<string>("StateVariable")) as AstVariableNode;
                cdcControlTask.AutomaticStatePersistence = objectDataElement.ConvertAttributeValueToBiml("AutomaticStatePersistence", AstCdcControlTaskNode.AutomaticStatePersistenceDefaultValue);                
                cdcControlTask.StateName = objectDataElement.ConvertAttributeValueToBiml("StateName", AstCdcControlTaskNode.StateNameDefaultValue);
                // The state table is kept as a bare table name, wrapped in an unmanaged table
                // resource owned by the task.
                cdcControlTask.StateTable = new AstUnmanagedTableResourceNode(cdcControlTask) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking, Table = objectDataElement.GetAttributeValue<string>("StateTable") };
                cdcControlTask.Timeout = objectDataElement.ConvertAttributeValueToBiml("CommandTimeout", AstCdcControlTaskNode.TimeoutDefaultValue);
                cdcControlTask.ChangeDetectionRetryInterval = objectDataElement.ConvertAttributeValueToBiml("ChangeDetectionRetryInterval", AstCdcControlTaskNode.ChangeDetectionRetryIntervalDefaultValue);
                cdcControlTask.ChangeDetectionTimeout = objectDataElement.ConvertAttributeValueToBiml("ChangeDetectionTimeout", AstCdcControlTaskNode.ChangeDetectionTimeoutDefaultValue);

                return cdcControlTask;
            }

            return null;
        }
    }
}
