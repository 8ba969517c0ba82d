/*
 * Converts an imported SSIS task whose object data holds a DeleteHdiClusterTask element into a
 * Biml HDInsight delete-cluster node. After the shared executable translation, it resolves the
 * resource manager connection reference, then copies the cluster name, subscription, resource
 * group and the FailIfNotExists flag from attributes. Null is returned when the element is
 * missing.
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

    internal static class AzureHDInsightDeleteClusterTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureHDInsightDeleteClusterTask(executable, parentItem, context);
        }

        public static AstAzureHDInsightDeleteClusterTaskNode TranslateAzureHDInsightDeleteClusterTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            var xmlInfo = executable.ObjectData.Xml.GetObjectDataElement(out _);
            var task = xmlInfo.Element("DeleteHdiClusterTask");
            // Without the DeleteHdiClusterTask element, no node is built and the method returns
            // null.
            if (task != null)
            {
                var taskNode = new AstAzureHDInsightDeleteClusterTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                ExecutableTranslator.Translate(executable, taskNode, context);

                var connectionNode = task.GetAttributeValue<string>("AzureResourceManagerConnectionId");
                // The connection is resolved under the property name ResourceManagerConnection.
                // The as cast leaves it null when the reference resolves to a different connection
                // type.
                taskNode.ResourceManagerConnection = context.ConnectionManagerTranslator.TranslateReference(context, connectionNode, taskNode, "ResourceManagerConnection") as AstAzureResourceManagerConnectionNode;

                var clusterName = task.GetAttributeValue<string>("ClusterName");
                // The ClusterName attribute fills the Cluster property.
                taskNode.Cluster = clusterName;

                var subscriptionId = task.GetAttributeValue<string>("SubscriptionId");
                taskNode.SubscriptionId = subscriptionId;

                var resourceGroup = task.GetAttributeValue<string>("ResourceGroup");
                taskNode.ResourceGroup = resourceGroup;

                var failIfNotExists = task.GetAttributeValue<bool>("FailIfNotExists");
                // FailIfNotExists goes through the helper's bool read with no default argument.
                taskNode.FailIfNotExists = failIfNotExists;

                return taskNode;
            }

            return null;
        }
    }
}
