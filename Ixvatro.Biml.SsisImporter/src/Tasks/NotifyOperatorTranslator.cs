/*
 * Builds a notify-operator task node from an SSIS executable's object data. It locates the
 * SqlTaskData element, reads the subject, message, server version and connection attributes from
 * it, and collects operator names from its OperatorNotifyList children. Translate is the mapped
 * entry point and simply forwards to TranslateNotifyOperatorTask, which returns null when the
 * SqlTaskData element is absent.
 */
using System.Xml.Linq;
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
    internal static class NotifyOperatorTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateNotifyOperatorTask(executable, parentItem, context);
        }

        public static AstNotifyOperatorTaskNode TranslateNotifyOperatorTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Element returns null when no SqlTaskData child exists, which sends control to the
            // null return at the end instead of building a node.
            var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element(SsisNamespaces.SqlTask + "SqlTaskData");

            if (taskData != null)
            {
                var task = new AstNotifyOperatorTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                };

                ExecutableTranslator.Translate(executable, task, context);

                task.Subject = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SqlTask + "Subject", AstNotifyOperatorTaskNode.SubjectDefaultValue);
                task.Message = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SqlTask + "Message", AstNotifyOperatorTaskNode.MessageDefaultValue);
                task.ServerVersion = taskData.ConvertAttributeValueToBiml<int>(SsisNamespaces.SqlTask + "ServerVersion", AstNotifyOperatorTaskNode.ServerVersionDefaultValue);
                // The as cast leaves Connection null if the translated reference is not an ADO.NET
                // connection node.
                task.Connection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(SsisNamespaces.SqlTask + "Connection"), task) as AstAdoNetConnectionNode;

                foreach (XElement operatorList in taskData.Elements(SsisNamespaces.SqlTask + "OperatorNotifyList"))
                {
                    var operatorNotify = operatorList.Attribute(SsisNamespaces.SqlTask + "OperatorNotify");

                    // List elements without an OperatorNotify attribute are skipped, so of two
                    // lists where only one carries the attribute, one operator name is added.
                    if (operatorNotify != null)
                    {
                        task.OperatorsToNotify.Add(operatorNotify.Value);
                    }
                }

                return task;
            }

            return null;
        }
    }
}
