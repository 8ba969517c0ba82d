/*
 * Builds an HDInsight MapReduce activity on the HDInsight base. It points the activity at its
 * cluster linked service and, when one is given, at a separate jar linked service. It records an
 * ARM dependency for each linked service it references, so the pipeline deploys after them. It
 * then writes the required className and jarFilePath and an optional jarlibs list.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightMapReduceActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightMapReduceActivityNode activityNode)
        {
            Activity activity = HdInsightActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // LinkedService is read with no null check, so it must be set; any existing
            // LinkedServiceName is replaced by a new reference.
            activity.LinkedServiceName = new LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            ((AstAdfRootObjectNode)activityNode.LinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);

            activity.TypeProperties.AddSimple(context, "className", activityNode.Class, AstAdfHdInsightMapReduceActivityNode.ClassDefaultValue, isRequired: true, activityNode?.GetType(), "Class");

            // jarLinkedService is emitted only when set, as a nested object holding referenceName
            // and type, together with an ARM dependency on the same linked service.
            if (activityNode.JarLinkedService != null)
            {
                var n = new NestedTypeProperty(activity.TypeProperties) { Name = "jarLinkedService" };
                n.Properties.AddSimple(context, "referenceName", activityNode.JarLinkedService.Name, isRequired: true);
                n.Properties.AddSimple(context, "type", "LinkedServiceReference", isRequired: true);
                activity.TypeProperties.Properties.Add(n);
                ((AstAdfRootObjectNode)activityNode.JarLinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);
            }
            activity.TypeProperties.AddSimple(context, "jarFilePath", activityNode.JarFilePath, AstAdfHdInsightMapReduceActivityNode.JarFilePathDefaultValue, isRequired: true, activityNode?.GetType(), "JarFilePath");

            // jarlibs is left out when null or empty; otherwise each string becomes one list
            // entry, in order.
            if (activityNode.JarLibs != null && activityNode.JarLibs.Count > 0)
            {
                var jarLibs = new TypePropertyList(activity) { Name = "jarlibs" };
                foreach (string v in activityNode.JarLibs)
                {
                    jarLibs.Properties.Add(new TypeProperty(jarLibs) { Value = v });
                }
                activity.TypeProperties.Properties.Add(jarLibs);
            }

            return activity;
        }
    }
}
