/*
 * Turns an SSIS Azure blob download executable into a Biml AstAzureBlobDownloadTaskNode by reading
 * the CopyFromBlobTask element of its object data. Translate is the entry point, tied by its
 * mapping attribute to this task kind, and it forwards to TranslateAzureBlobDownloadTask. That
 * method fills the shared executable properties first. It then copies the storage connection, the
 * blob and local paths, the filter and the time range from the element's attributes.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using System;
    using Flow.FlowFramework.Model;
    using Languages.Biml.Task;
    using Languages.Biml;
    using Languages.Biml.Connection;
    using PlugIns;
    using SsisEmitter.Model.Interfaces.ControlFlow;
    using static SsisEmitter.Model.SsisNamespaces;
    using static Utility;

    static class AzureBlobDownloadTranslator
    {
        [ComponentTranslatorMapping(LanguageConstants.AzureBlobDownloadTask, CatalogConstants.AzureBlobDownloadTask)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateAzureBlobDownloadTask(executable, parentItem, context);
        }

        public static AstAzureBlobDownloadTaskNode TranslateAzureBlobDownloadTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            var objectDataPacketElement = executable.ObjectData.Xml.GetObjectDataElement(out var namespaceManager);
            // The element is looked up without a namespace; when the object data holds no such
            // element, the method returns null instead of a node.
            var objectDataElement = objectDataPacketElement.Element("CopyFromBlobTask");
            if (objectDataElement != null)
            {
                var task = new AstAzureBlobDownloadTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking };
                ExecutableTranslator.Translate(executable, task, context);

                // The ConnectionId attribute is resolved through the shared connection manager
                // translator; the as cast leaves Connection null when the result is not an Azure
                // storage connection.
                task.Connection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>("ConnectionId"), task, "Connection") as AstAzureStorageConnectionNode;
                task.BlobContainer = objectDataElement.GetAttributeValue<string>("BlobContainer");
                task.BlobDirectory = objectDataElement.GetAttributeValue<string>("BlobDirectory");
                task.LocalDirectory = objectDataElement.GetAttributeValue<string>("LocalDirectory");
                task.FileFilter = objectDataElement.GetAttributeValue<string>("FileNameFilter");
                task.StartTimeRange = objectDataElement.GetAttributeValue<DateTime>("TimeRangeFrom");
                task.EndTimeRange = objectDataElement.GetAttributeValue<DateTime>("TimeRangeTo");

                return task;
            }

            return null;
        }
    }
}
