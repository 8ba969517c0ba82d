/*
 * Builds a Machine Learning update-resource activity on the Machine Learning base. It writes the
 * trained model name and file path as optional values. It always writes a
 * trainedModelLinkedServiceName reference and records an ARM dependency on that linked service.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class MachineLearningUpdateResourceActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfMachineLearningUpdateResourceActivityNode activityNode)
        {
            Activity activity = MachineLearningActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            activity.TypeProperties.Properties.AddSimple(context, "trainedModelName", activityNode.TrainedModel, AstAdfMachineLearningUpdateResourceActivityNode.TrainedModelDefaultValue, false, activityNode?.GetType(), "TrainedModel");
            // Unlike the optional linked services in the HDInsight translators, this reference is
            // always emitted. TrainedModelLinkedService is read with no null check, so it must be
            // set; the same node also receives the ARM dependency before the activity is returned.
            var n = new NestedTypeProperty(activity) { Name = "trainedModelLinkedServiceName" };
            n.Properties.AddSimple(context, "referenceName", activityNode.TrainedModelLinkedService.Name, isRequired: true);
            n.Properties.AddSimple(context, "type", "LinkedServiceReference", isRequired: true);
            activity.TypeProperties.Properties.Add(n);
            activity.TypeProperties.Properties.AddSimple(context, "trainedModelFilePath", activityNode.TrainedModelFilePath, AstAdfMachineLearningUpdateResourceActivityNode.TrainedModelFilePathDefaultValue, false, activityNode?.GetType(), "TrainedModelFilePath");

            ((AstAdfRootObjectNode)activityNode.TrainedModelLinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);

            return activity;
        }
    }
}
