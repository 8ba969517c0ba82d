/*
 * Builds a send-mail task node from an SSIS executable's SendMailTaskData element. The header
 * lines, subject and priority come from attributes, the SMTP connection and message source are
 * resolved through the context, and each attachment path becomes a file resource node. Translate
 * forwards to TranslateSendMailTask, which returns null when SendMailTaskData is missing, so
 * callers get no node for executables without that element.
 */
using System;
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
    internal static class SendMailTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateSendMailTask(executable, parentItem, context);
        }

        public static AstSendMailTaskNode TranslateSendMailTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // A null result here skips all the translation below and ends in the null return.
            var taskData = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element(SsisNamespaces.SendmailTask + "SendMailTaskData");

            if (taskData != null)
            {
                var task = new AstSendMailTaskNode(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                };

                ExecutableTranslator.Translate(executable, task, context);

                // Each header attribute is converted with the matching default constant of
                // AstSendMailTaskNode passed as the fallback.
                task.FromLine = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SendmailTask + "From", AstSendMailTaskNode.FromLineDefaultValue);
                task.ToLine = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SendmailTask + "To", AstSendMailTaskNode.ToLineDefaultValue);
                task.CCLine = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SendmailTask + "CC", AstSendMailTaskNode.CCLineDefaultValue);
                task.BccLine = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SendmailTask + "BCC", AstSendMailTaskNode.BccLineDefaultValue);
                task.Subject = taskData.ConvertAttributeValueToBiml<string>(SsisNamespaces.SendmailTask + "Subject", AstSendMailTaskNode.SubjectDefaultValue);
                task.Priority = taskData.ConvertAttributeValueToBiml<SendMailTaskPriority>(SsisNamespaces.SendmailTask + "Priority", AstSendMailTaskNode.PriorityDefaultValue);
                // The as cast leaves SmtpConnection null when the resolved reference is not an
                // SMTP connection node.
                task.SmtpConnection = context.ConnectionManagerTranslator.TranslateReference(context, taskData.GetAttributeValue<string>(SsisNamespaces.SendmailTask + "SMTPServer"), task, "SmtpConnection") as AstSmtpConnectionNode;


                // When MessageSourceType is absent, the literal DirectInput is passed as the
                // source type, and the MessageSource text is handed over alongside it for the
                // helper to interpret.
                task.Source = TaskResourceTranslator.GetTaskSourceResource
                    (
                        context,
                        task,
                        taskData.GetAttributeValue<string>(SsisNamespaces.SendmailTask
                        + "MessageSourceType", "DirectInput"),
                        taskData.GetAttributeValue<string>(SsisNamespaces.SendmailTask + "MessageSource")
                    );

                foreach (XElement attachmentsList in taskData.Elements(SsisNamespaces.SendmailTask + "Attachments"))
                {
                    var fileAttachment = attachmentsList.Attribute(SsisNamespaces.SendmailTask + "FileName");

                    if (fileAttachment != null)
                    {
                        // Attachment paths are packed into one attribute separated by '|'.
                        // RemoveEmptyEntries drops the gaps, so "a.txt||b.txt|" yields two paths,
                        // a.txt and b.txt, and an empty attribute yields none.
                        foreach (string fileAttachmentPath in fileAttachment.Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            var fileConnection = Utility.LookupFileConnection(context, fileAttachmentPath, typeof(AstFileResourceNode), "FileConnection");

                            // A path that matches a known file connection becomes a file resource
                            // bound to that connection; otherwise the raw path is kept in an
                            // external file resource node.
                            AstTaskResourceNode resourceNode = fileConnection == null ?
                                (AstTaskResourceNode)new AstExternalFileResourceNode(task) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, ExternalFilePath = fileAttachmentPath } :
                                new AstFileResourceNode(task)     { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, FileConnection = fileConnection };

                            task.FileAttachments.Add(resourceNode);
                        }
                    }
                }

                return task;
            }

            return null;
        }
    }
}
