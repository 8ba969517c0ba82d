/*
 * Builds an HDInsight Streaming activity on the HDInsight base. It references the cluster linked
 * service and, optionally, a fileLinkedService, adding an ARM dependency for each. It writes the
 * mapper, reducer and optional combiner, then an optional filePaths list, the required input and
 * output, and an optional commandEnvironment list. Properties are added in exactly that order.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightStreamingActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightStreamingActivityNode activityNode)
        {
            Activity activity = HdInsightActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // LinkedService is read with no null check, so it must be set; its Name becomes the
            // reference name.
            activity.LinkedServiceName = new LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            ((AstAdfRootObjectNode)activityNode.LinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);

            // mapper and reducer are passed as required; combiner is optional.
            activity.TypeProperties.AddSimple(context, "mapper", activityNode.Mapper, AstAdfHdInsightStreamingActivityNode.MapperDefaultValue, isRequired: true, activityNode?.GetType(), "Mapper");
            activity.TypeProperties.AddSimple(context, "reducer", activityNode.Reducer, AstAdfHdInsightStreamingActivityNode.ReducerDefaultValue, isRequired: true, activityNode?.GetType(), "Reducer");
            activity.TypeProperties.AddSimple(context, "combiner", activityNode.Combiner, AstAdfHdInsightStreamingActivityNode.CombinerDefaultValue, false, activityNode?.GetType(), "Combiner");

            // fileLinkedService is emitted only when set, with referenceName and type, plus an ARM
            // dependency on that linked service.
            if (activityNode.FileLinkedService != null)
            {
                var n = new NestedTypeProperty(activity.TypeProperties) { Name = "fileLinkedService" };
                n.Properties.AddSimple(context, "referenceName", activityNode.FileLinkedService.Name, isRequired: true);
                n.Properties.AddSimple(context, "type", "LinkedServiceReference", isRequired: true);
                activity.TypeProperties.Properties.Add(n);
                ((AstAdfRootObjectNode)activityNode.FileLinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);
            }

            // filePaths is left out when null or empty; otherwise each string becomes one list
            // entry, in order.
            if (activityNode.FilePaths != null && activityNode.FilePaths.Count > 0)
            {
                var n = new TypePropertyList(activity) { Name = "filePaths" };
                foreach (string v in activityNode.FilePaths)
                {
                    n.Properties.Add(new TypeProperty(n) { Value = v });
                }
                activity.TypeProperties.Properties.Add(n);
            }

            // input and output are both passed as required and come after the optional file
            // settings.
            activity.TypeProperties.AddSimple(context, "input", activityNode.Input, AstAdfHdInsightStreamingActivityNode.InputDefaultValue, isRequired: true, activityNode?.GetType(), "Input");
            activity.TypeProperties.AddSimple(context, "output", activityNode.Output, AstAdfHdInsightStreamingActivityNode.OutputDefaultValue, isRequired: true, activityNode?.GetType(), "Output");

            // commandEnvironment is left out when null or empty; otherwise each string becomes one
            // list entry, in order.
            if (activityNode.CommandEnvironments != null && activityNode.CommandEnvironments.Count > 0)
            {
                var n = new TypePropertyList(activity) { Name = "commandEnvironment" };
                foreach (string v in activityNode.CommandEnvironments)
                {
                    n.Properties.Add(new TypeProperty(n) { Value = v });
                }
                activity.TypeProperties.Properties.Add(n);
            }

            return activity;
        }
    }
}
