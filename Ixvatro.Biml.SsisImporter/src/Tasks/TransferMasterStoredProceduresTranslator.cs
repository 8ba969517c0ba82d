/*
 * Translates an imported executable whose object data holds TransferStoredProceduresTaskData into
 * an AstTransferMasterStoredProceduresTaskNode, returning null without that element. Translate is
 * the mapped entry point and delegates to the typed method. The typed method applies the shared
 * executable translation, reads the exists option, resolves both connection references and appends
 * the procedure names.
 */
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    static class TransferMasterStoredProceduresTranslator
    {
        /// <summary>
        /// Registered under an empty mapping key and typed as AstNode so it can be dispatched like
        /// the other translators.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateTransferMasterStoredProceduresTask(executable, parentItem, context);
        }

        public static AstTransferMasterStoredProceduresTaskNode TranslateTransferMasterStoredProceduresTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            XmlNamespaceManager nsmgr;
            // The element searched for is TransferStoredProceduresTaskData, which differs from the
            // node type's name.
            XElement dataXml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element("TransferStoredProceduresTaskData");

            if (dataXml != null)
            {
                var transferMasterStoredProceduresTask = new AstTransferMasterStoredProceduresTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // Shared executable properties are set before the task-specific ones.
                ExecutableTranslator.Translate(executable, transferMasterStoredProceduresTask, context);

                transferMasterStoredProceduresTask.IfObjectExists = Utility.ConvertAttributeValueToBiml<TransferTaskObjectExistsOption>(dataXml, "IfObjectExists", AstTransferMasterStoredProceduresTaskNode.IfObjectExistsDefaultValue);
                transferMasterStoredProceduresTask.SourceConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "SourceConnection"), transferMasterStoredProceduresTask, "SourceConnection") as AstSqlServerManagementConnectionNode;
                // The destination identifier comes from the m_DestinationConnectionID attribute,
                // while the source uses SourceConnection; both are resolved under their property
                // names and cast with as, so a non-matching type gives null.
                transferMasterStoredProceduresTask.DestinationConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "m_DestinationConnectionID"), transferMasterStoredProceduresTask, "DestinationConnection") as AstSqlServerManagementConnectionNode;
                // StoredProceduresList is expanded by ProcessSafeArray and appended to any entries
                // already present.
                transferMasterStoredProceduresTask.StoredProcedures.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "StoredProceduresList")));

                return transferMasterStoredProceduresTask;
            }
            else
            {
                return null;
            }
        }
    }
}
