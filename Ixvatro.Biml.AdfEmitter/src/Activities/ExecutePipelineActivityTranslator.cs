/*
 * Translates an execute-pipeline activity node. The plain activity base builds the activity, so no
 * linked service is set. A nested pipeline reference, waitOnCompletion and the pipeline parameters
 * are added, and the called pipeline's ARM template id becomes a dependency of the parent item.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.Extensions;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class ExecutePipelineActivityTranslator
    {
        internal static Model.Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfExecutePipelineActivityNode activityNode)
        {
            var item =  ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // The reference is built as a nested object holding referenceName and a fixed type of
            // PipelineReference, then attached to the type properties.
            var pipeline = new NestedTypeProperty(item.TypeProperties) { Name = "pipeline" };
            pipeline.Properties.AddSimple(context, "referenceName", activityNode.Pipeline.Name, null, true, activityNode?.Pipeline?.GetType(), nameof(activityNode.Pipeline.Name));
            pipeline.Properties.AddSimple(context, "type", "PipelineReference", null, true, typeof(string));
            item.TypeProperties.Properties.Add(pipeline);
            // Pipeline must be set, because its Name and ArmTemplateId are read without a null
            // check.
            parentItem.AddArmTemplateDependency(activityNode.Pipeline.ArmTemplateId);

            item.TypeProperties.AddSimple(context, "waitOnCompletion", activityNode.WaitOnCompletion, AstAdfExecutePipelineActivityNode.WaitOnCompletionDefaultValue, false, activityNode?.GetType(), nameof(activityNode.WaitOnCompletion));
            item.TypeProperties.Properties.AddExecutePipelineParametersProperty(context, "parameters", activityNode.Parameters);

            return item;
        }
    }
}
