/*
 * Translates an imported executable carrying TransferJobsTaskData into an AstTransferJobsTaskNode,
 * or returns null when that element is absent. The mapped Translate entry delegates to the typed
 * method. That method runs the shared executable translation, reads the two options with their
 * node defaults as fallback, resolves both connection references and appends the job names.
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
    static class TransferJobsTranslator
    {
        /// <summary>
        /// Registered under an empty mapping key and widened to AstNode so the plug-in layer can
        /// call every translator alike.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateTransferJobsTask(executable, parentItem, context);
        }

        public static AstTransferJobsTaskNode TranslateTransferJobsTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            XmlNamespaceManager nsmgr;
            // The presence of this child element decides between building a node and returning
            // null.
            XElement dataXml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element("TransferJobsTaskData");

            if (dataXml != null)
            {
                var transferJobsTask = new AstTransferJobsTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // Shared executable properties are applied before the job-specific ones.
                ExecutableTranslator.Translate(executable, transferJobsTask, context);

                transferJobsTask.EnableJobsAtDestination = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "EnableJobsAtDestination", AstTransferJobsTaskNode.EnableJobsAtDestinationDefaultValue);
                transferJobsTask.IfObjectExists = Utility.ConvertAttributeValueToBiml<TransferTaskObjectExistsOption>(dataXml, "IfObjectExists", AstTransferJobsTaskNode.IfObjectExistsDefaultValue);
                // The connection identifier is read raw and resolved through the context; the as
                // cast gives null unless the result is a SQL Server management connection.
                transferJobsTask.SourceConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "SourceConnection"), transferJobsTask, "SourceConnection") as AstSqlServerManagementConnectionNode;
                transferJobsTask.DestinationConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "DestinationConnection"), transferJobsTask, "DestinationConnection") as AstSqlServerManagementConnectionNode;

                // The JobsList text is expanded by ProcessSafeArray and the items are appended in
                // the order returned.
                transferJobsTask.Jobs.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "JobsList")));

                return transferJobsTask;
            }
            else
            {
                return null;
            }
        }
    }
}
