/*
 * Converts an imported SSIS task whose object data holds a CreateHdiClusterTask element into a
 * Biml HDInsight create-cluster node. After the shared executable translation, it resolves two
 * connection references, one for the resource manager and one for storage. It then copies the
 * subscription, resource group, cluster name, size, container, user names, location and
 * FailIfExists flag straight from attributes. Null is returned when the element is missing.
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

    internal static class AzureHDInsightCreateClusterTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureHDInsightCreateClusterTask(executable, parentItem, context);
        }

        public static AstAzureHDInsightCreateClusterTaskNode TranslateAzureHDInsightCreateClusterTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            var xmlInfo = executable.ObjectData.Xml.GetObjectDataElement(out _);
            var task = xmlInfo.Element("CreateHdiClusterTask");
            // The presence of this element alone decides whether a node is built.
            if (task != null)
            {
                var taskNode = new AstAzureHDInsightCreateClusterTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                ExecutableTranslator.Translate(executable, taskNode, context);

                var connectionNode = task.GetAttributeValue<string>("AzureResourceManagerConnectionId");
                // The property name passed with each reference names the node property it fills.
                // The as cast leaves that property null when the resolved connection has another
                // type.
                taskNode.ResourceManagerConnection = context.ConnectionManagerTranslator.TranslateReference(context, connectionNode, taskNode, "ResourceManagerConnection") as AstAzureResourceManagerConnectionNode;

                var storageConnectionNode = task.GetAttributeValue<string>("AzureStorageConnection");
                // The storage reference comes from the AzureStorageConnection attribute, without
                // the Id suffix that the resource manager attribute carries.
                taskNode.StorageConnection = context.ConnectionManagerTranslator.TranslateReference(context, storageConnectionNode, taskNode, "StorageConnection") as AstAzureStorageConnectionNode;

                var subscriptionId = task.GetAttributeValue<string>("SubscriptionId");
                taskNode.SubscriptionId = subscriptionId;

                var resourceGroup = task.GetAttributeValue<string>("ResourceGroup");
                taskNode.ResourceGroup = resourceGroup;

                var clusterName = task.GetAttributeValue<string>("ClusterName");
                // The ClusterName attribute fills the Cluster property.
                taskNode.Cluster = clusterName;

                // ClusterSize is read as int and FailIfExists as bool through the helper's typed
                // read, with no default argument passed.
                var clusterSize = task.GetAttributeValue<int>("ClusterSize");
                taskNode.ClusterSize = clusterSize;

                var blobContainer = task.GetAttributeValue<string>("BlobContainer");
                taskNode.BlobContainer = blobContainer;

                var username = task.GetAttributeValue<string>("UserName");
                taskNode.Username = username;

                var sshUsername = task.GetAttributeValue<string>("SshUserName");
                taskNode.SshUsername = sshUsername;

                var location = task.GetAttributeValue<string>("Location");
                taskNode.Location = location;

                var failIfExists = task.GetAttributeValue<bool>("FailIfExists");
                taskNode.FailIfExists = failIfExists;

                return taskNode;
            }

            return null;
        }
    }
}
