/*
 * Converts an imported SSIS task whose object data holds a HiveTask element into a Biml HDInsight
 * Hive task node. After the shared executable translation, it resolves the HDInsight and storage
 * connection references and copies the log folder and blob container. It then attaches exactly one
 * script resource. A non-blank BlobName selects a blob script located by the external container
 * and account attributes; otherwise the inline Script attribute is used. Null is returned when the
 * HiveTask element is missing.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Task;

    internal static class AzureHDInsightHiveTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureHDInsightHiveTask(executable, parentItem, context);
        }

        public static AstAzureHDInsightHiveTaskNode TranslateAzureHDInsightHiveTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            var xmlInfo = executable.ObjectData.Xml.GetObjectDataElement(out _);
            var task = xmlInfo.Element("HiveTask");
            // Without the HiveTask element, no node is built and the method returns null.
            if (task != null)
            {
                var hiveTask = new AstAzureHDInsightHiveTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                ExecutableTranslator.Translate(executable, hiveTask, context);

                var connectionNode = task.GetAttributeValue<string>("HDInsightConnectionId");
                // Both references are resolved under the names of the properties they fill, and
                // the as casts give null when a reference resolves to another connection type.
                hiveTask.HDInsightConnection = context.ConnectionManagerTranslator.TranslateReference(context, connectionNode, hiveTask, "HDInsightConnection") as AstHDInsightConnectionNode;

                var storageConnectionNode = task.GetAttributeValue<string>("AzureStorageConnectionId");
                hiveTask.StorageConnection = context.ConnectionManagerTranslator.TranslateReference(context, storageConnectionNode, hiveTask, "StorageConnection") as AstAzureStorageConnectionNode;

                var localLogFolder = task.GetAttributeValue<string>("LocalLogFolder");
                hiveTask.LocalLogFolderPath = localLogFolder;

                // A missing BlobContainer falls back to the default constant declared on the
                // shared submit-job base node.
                var blobContainer = task.GetAttributeValue<string>("BlobContainer", AstAzureHDInsightSubmitJobTaskBaseNode.BlobContainerDefaultValue);
                hiveTask.BlobContainer = blobContainer;

                var blobName = task.GetAttributeValue<string>("BlobName");
                // IsNullOrWhiteSpace makes a BlobName of only spaces count as absent. In that case
                // the inline Script attribute is used instead of a blob reference.
                if (!string.IsNullOrWhiteSpace(blobName))
                {
                    var blobScriptNode = new AstAzureHDInsightJobBlobScriptResourceNode(hiveTask);

                    blobScriptNode.Blob = blobName;
                    // The blob script uses the ExternalBlobContainer and
                    // ExternalStorageAccountName attributes, which are separate from the task's
                    // BlobContainer read above.
                    blobScriptNode.BlobContainer = task.GetAttributeValue<string>("ExternalBlobContainer");
                    blobScriptNode.StorageAccount = task.GetAttributeValue<string>("ExternalStorageAccountName");

                    hiveTask.Script = blobScriptNode;
                }
                else
                {
                    // The Script attribute is read only in this branch, so it is ignored whenever
                    // a non-blank BlobName exists.
                    var script = task.GetAttributeValue<string>("Script");
                    var scriptNode = new AstAzureHDInsightJobInlineScriptResourceNode(hiveTask);
                    scriptNode.Script = script;

                    hiveTask.Script = scriptNode;
                }

                return hiveTask;
            }

            return null;
        }
    }
}
