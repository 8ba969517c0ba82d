/*
 * Produces an AstTransferLoginsTaskNode from an imported executable whose object data contains
 * TransferLoginsTaskData, or null when it does not. Translate is the mapped entry point and defers
 * to the typed method. That method applies the shared executable translation, then reads two flags
 * and one enum option, each with the node's default as fallback. Finally it resolves the source
 * and destination connection references and appends the database and login lists.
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
    static class TransferLoginsTranslator
    {
        /// <summary>
        /// Registered under an empty mapping key and typed as AstNode for uniform dispatch by the
        /// plug-in layer.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateTransferLoginsTask(executable, parentItem, context);
        }

        public static AstTransferLoginsTaskNode TranslateTransferLoginsTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            XmlNamespaceManager nsmgr;
            // Only the direct TransferLoginsTaskData child is examined; a missing element sends
            // control to the null return.
            XElement dataXml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element("TransferLoginsTaskData");

            if (dataXml != null)
            {
                var transferLoginsTask = new AstTransferLoginsTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // Common executable settings go onto the node before the login-specific values.
                ExecutableTranslator.Translate(executable, transferLoginsTask, context);

                transferLoginsTask.CopySids = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopySids", AstTransferLoginsTaskNode.CopySidsDefaultValue);
                transferLoginsTask.IfObjectExists = Utility.ConvertAttributeValueToBiml<TransferTaskObjectExistsOption>(dataXml, "IfObjectExists", AstTransferLoginsTaskNode.IfObjectExistsDefaultValue);
                // The generic argument TransferLoginsTaskLoginsToTransfer decides how the
                // attribute text is converted, with LoginsToTransferDefaultValue as fallback.
                transferLoginsTask.LoginsToTransfer = Utility.ConvertAttributeValueToBiml<TransferLoginsTaskLoginsToTransfer>(dataXml, "LoginsToTransfer", AstTransferLoginsTaskNode.LoginsToTransferDefaultValue);
                // Each connection reference is resolved with the node as owner; the as cast yields
                // null for anything other than a SQL Server management connection.
                transferLoginsTask.SourceConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "SourceConnection"), transferLoginsTask, "SourceConnection") as AstSqlServerManagementConnectionNode;
                transferLoginsTask.DestinationConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "DestinationConnection"), transferLoginsTask, "DestinationConnection") as AstSqlServerManagementConnectionNode;

                // Both lists are expanded from raw strings by ProcessSafeArray; logins come from
                // the LoginList attribute and are appended after any existing entries.
                transferLoginsTask.Databases.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "DatabasesList")));
                transferLoginsTask.Logins.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "LoginList")));

                return transferLoginsTask;
            }
            else
            {
                return null;
            }
        }
    }
}
