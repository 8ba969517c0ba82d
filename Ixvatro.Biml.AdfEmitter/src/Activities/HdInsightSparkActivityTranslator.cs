/*
 * Builds an HDInsight Spark activity on the HDInsight base. It references the cluster linked
 * service and, optionally, a sparkJobLinkedService, adding an ARM dependency for each. It then
 * writes the job's paths, class and proxy user. Finally, when any exist, it adds a sparkConfig
 * object built from the node's configuration entries.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightSparkActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightSparkActivityNode activityNode)
        {
            Activity activity = HdInsightActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // LinkedService is read with no null check, so it must be set; its Name becomes the
            // reference name.
            activity.LinkedServiceName = new LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            ((AstAdfRootObjectNode)activityNode.LinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);

            // sparkJobLinkedService is emitted only when set, with referenceName and type, plus an
            // ARM dependency on that linked service.
            if (activityNode.SparkJobLinkedService != null)
            {
                var n = new NestedTypeProperty(activity.TypeProperties) { Name = "sparkJobLinkedService" };
                n.Properties.AddSimple(context, "referenceName", activityNode.SparkJobLinkedService.Name, isRequired: true);
                n.Properties.AddSimple(context, "type", "LinkedServiceReference", isRequired: true);
                activity.TypeProperties.Properties.Add(n);
                ((AstAdfRootObjectNode)activityNode.SparkJobLinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);
            }
            // rootPath and entryFilePath are passed as required, while className and proxyUser
            // below are passed as optional.
            activity.TypeProperties.AddSimple(context, "rootPath", activityNode.RootPath, AstAdfHdInsightSparkActivityNode.RootPathDefaultValue, isRequired: true, activityNode?.GetType(), "RootPath");
            activity.TypeProperties.AddSimple(context, "entryFilePath", activityNode.EntryFilePath, AstAdfHdInsightSparkActivityNode.EntryFilePathDefaultValue, isRequired: true, activityNode?.GetType(), "EntryFilePath");
            activity.TypeProperties.AddSimple(context, "className", activityNode.Class, AstAdfHdInsightSparkActivityNode.ClassDefaultValue, false, activityNode?.GetType(), "Class");
            activity.TypeProperties.AddSimple(context, "proxyUser", activityNode.ProxyUser, AstAdfHdInsightSparkActivityNode.ProxyUserDefaultValue, false, activityNode?.GetType(), "ProxyUser");

            // sparkConfig is left out when SparkConfigurations is null or empty. Otherwise each
            // entry becomes one key of the object, its Name as the key and its Value as the value;
            // for example, Name spark.executor.memory with Value 4g emits the key
            // spark.executor.memory with the value 4g.
            if (activityNode.SparkConfigurations != null && activityNode.SparkConfigurations.Count > 0)
            {
                var n = new NestedTypeProperty(activity) { Name = "sparkConfig" };

                foreach (AstAdfHDInsightAdvancedPropertyNode p in activityNode.SparkConfigurations)
                {
                    // Each configuration value is passed as required, reporting the entry's own
                    // type and its Value property.
                    n.Properties.AddSimple(context, p.Name, p.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, p?.GetType(), "Value");
                }
                activity.TypeProperties.Properties.Add(n);
            }

            return activity;
        }
    }
}
