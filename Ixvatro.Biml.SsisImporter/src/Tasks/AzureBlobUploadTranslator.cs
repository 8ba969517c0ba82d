/*
 * Turns an SSIS executable whose object data holds a CopyToBlobTask element into an
 * AstAzureBlobUploadTaskNode. Translate is the entry point carrying the mapping attribute and
 * simply delegates to TranslateAzureBlobUploadTask. That method lets ExecutableTranslator fill the
 * shared executable settings first, then copies the connection reference and the blob, directory,
 * filter and time-range attributes onto the node.
 */
using System;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static class AzureBlobUploadTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureBlobUploadTask(executable, parentItem, context);
        }

        public static AstAzureBlobUploadTaskNode TranslateAzureBlobUploadTask(IExecutable executable,
                                                                              IFrameworkItem parentItem,
                                                                              Context context)
        {
            // A null result means the object data has no CopyToBlobTask child, and the method then
            // returns null instead of a node.
            var taskElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element("CopyToBlobTask");

            if (taskElement != null)
            {
                AstAzureBlobUploadTaskNode azureBlobTransferTask = new(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                // Shared executable settings are applied to the new node before any task-specific
                // property is set.
                ExecutableTranslator.Translate(executable, azureBlobTransferTask, context);

                // The connection id is resolved through the context's connection manager
                // translator; the as-cast leaves Connection null when the resolved node is not an
                // Azure storage connection.
                azureBlobTransferTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(taskElement, "ConnectionId"), azureBlobTransferTask, "Connection") as AstAzureStorageConnectionNode;
                azureBlobTransferTask.BlobContainer = Utility.GetAttributeValue<string>(taskElement, "BlobContainer");
                azureBlobTransferTask.BlobDirectory = Utility.GetAttributeValue<string>(taskElement, "BlobDirectory");
                azureBlobTransferTask.LocalDirectory = Utility.GetAttributeValue<string>(taskElement, "LocalDirectory");
                azureBlobTransferTask.FileFilter = Utility.GetAttributeValue<string>(taskElement, "FileNameFilter");
                // Both time-range bounds are read as DateTime with no fallback value passed.
                azureBlobTransferTask.StartTimeRange = Utility.GetAttributeValue<DateTime>(taskElement, "TimeRangeFrom");
                azureBlobTransferTask.EndTimeRange = Utility.GetAttributeValue<DateTime>(taskElement, "TimeRangeTo");

                return azureBlobTransferTask;
            }

            return null;
        }
    }
}
