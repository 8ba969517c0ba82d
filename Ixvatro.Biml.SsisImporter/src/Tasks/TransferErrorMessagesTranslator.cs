/*
 * Builds an AstTransferErrorMessagesTaskNode from an imported executable whose object data holds a
 * TransferErrorMessagesTaskData element, and returns null when that element is missing. Translate
 * is the mapped entry point and delegates to the typed method. The typed method runs the shared
 * executable translation, reads the exists option, resolves the source and destination connection
 * references and appends the two message lists.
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
    static class TransferErrorMessagesTranslator
    {
        /// <summary>
        /// Registered under an empty mapping key and returns the base AstNode so the plug-in layer
        /// can dispatch to it uniformly.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateTransferErrorMessagesTask(executable, parentItem, context);
        }

        public static AstTransferErrorMessagesTaskNode TranslateTransferErrorMessagesTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            XmlNamespaceManager nsmgr;
            // Only the direct child element is searched; the namespace manager from the out
            // parameter is not used afterwards.
            XElement dataXml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element("TransferErrorMessagesTaskData");

            if (dataXml != null)
            {
                var transferErrorMessagesTask = new AstTransferErrorMessagesTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // Applies the common executable settings before any task-specific value is set.
                ExecutableTranslator.Translate(executable, transferErrorMessagesTask, context);

                transferErrorMessagesTask.IfObjectExists = Utility.ConvertAttributeValueToBiml<TransferTaskObjectExistsOption>(dataXml, "IfObjectExists", AstTransferErrorMessagesTaskNode.IfObjectExistsDefaultValue);
                // Each connection is resolved with the node as owner and the property name given;
                // the as cast yields null for any other connection type.
                transferErrorMessagesTask.SourceConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "SourceConnection"), transferErrorMessagesTask, "SourceConnection") as AstSqlServerManagementConnectionNode;
                transferErrorMessagesTask.DestinationConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "DestinationConnection"), transferErrorMessagesTask, "DestinationConnection") as AstSqlServerManagementConnectionNode;

                // Both lists are read as raw strings, expanded by ProcessSafeArray and appended,
                // so existing entries in the collections stay ahead of the new ones.
                transferErrorMessagesTask.ErrorMessages.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "ErrorMessagesList")));
                transferErrorMessagesTask.ErrorMessageLanguages.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "ErrorMessageLanguagesList")));

                return transferErrorMessagesTask;
            }
            else
            {
                return null;
            }
        }
    }
}
