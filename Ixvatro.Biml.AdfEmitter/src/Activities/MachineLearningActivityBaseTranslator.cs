/*
 * Shared base for Machine Learning activities, used by the batch-execution and update-resource
 * translators. On top of the execution-activity base, it points the activity at its linked service
 * by name. It then records an ARM dependency so the pipeline deploys after that linked service.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class MachineLearningActivityBaseTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfMachineLearningActivityBaseNode activityNode)
        {
            Activity activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            activity.LinkedServiceName = new LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            // LinkedService is read with no null check, so every Machine Learning activity must
            // have one set.
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            ((AstAdfRootObjectNode)activityNode.LinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);

            return activity;
        }
    }
}
