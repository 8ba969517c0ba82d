/*
 * Converts an imported SSIS Azure Data Lake Store file system task into a Biml AST node by reading
 * attributes of the AdlsTask element in the task's object data. Translate forwards to
 * TranslateAzureDataLakeStoreFileSystemTask, which returns null when that element is missing.
 * Otherwise it runs the shared executable translation and resolves the connection reference. It
 * then copies the operation, both directories, recursion and file filter, plus file expiry when
 * the operation is CopyToADLS.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using System;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Task;

    internal static class AzureDataLakeStoreFileSystemTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureDataLakeStoreFileSystemTask(executable, parentItem, context);
        }

        public static AstAzureDataLakeStoreFileSystemTaskNode TranslateAzureDataLakeStoreFileSystemTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            var xmlInfo = executable.ObjectData.Xml.GetObjectDataElement(out _);
            var task = xmlInfo.Element("AdlsTask");
            // A missing AdlsTask element means no node is built and null is returned at the end.
            if (task != null)
            {
                var taskNode = new AstAzureDataLakeStoreFileSystemTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                ExecutableTranslator.Translate(executable, taskNode, context);

                var connectionNode = task.GetAttributeValue<string>("AzureDataLakeConnectionId");
                // The reference is resolved under the property name Connection. The as cast gives
                // null when the referenced connection is not a data lake store connection node.
                taskNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connectionNode, taskNode, "Connection") as AstAzureDataLakeStoreConnectionNode;

                var operation = task.GetAttributeValue<string>("Operation");
                // This is a current-culture, case-insensitive match, so copyfromadls also counts.
                // Any other value, or a missing attribute, leaves Operation as the node
                // constructor set it.
                if (string.Equals("CopyFromADLS", operation, StringComparison.CurrentCultureIgnoreCase))
                {
                    taskNode.Operation = AzureDataLakeStoreOperationType.CopyFromADLS;
                }

                var adlsPath = task.GetAttributeValue<string>("AzureDataLakeDirectory");
                taskNode.DataLakeDirectory = adlsPath;

                var localDirectory = task.GetAttributeValue<string>("LocalDirectory");
                taskNode.LocalDirectory = localDirectory;

                // A missing SearchRecursively or FileNamePattern falls back to the node's own
                // default constant.
                var isRecursive = task.GetAttributeValue<bool>("SearchRecursively", AstAzureDataLakeStoreFileSystemTaskNode.IsRecursiveDefaultValue);
                taskNode.IsRecursive = isRecursive;

                var fileFilter = task.GetAttributeValue<string>("FileNamePattern", AstAzureDataLakeStoreFileSystemTaskNode.FileFilterDefaultValue);
                taskNode.FileFilter = fileFilter;

                // FileExpiry is read only when Operation is CopyToADLS at this point, so after a
                // CopyFromADLS match the attribute is ignored.
                if (taskNode.Operation == AzureDataLakeStoreOperationType.CopyToADLS)
                {
                    var fileExpiry = task.GetAttributeValue<DateTime>("FileExpiry", AstAzureDataLakeStoreFileSystemTaskNode.FileExpiryDefaultValue);
                    taskNode.FileExpiry = fileExpiry;
                }

                return taskNode;
            }

            return null;
        }
    }
}
