/*
 * Builds a machine-learning execute-pipeline activity from the execution-activity base. It points
 * the activity at the node's linked service and writes the pipeline identifiers, version,
 * experiment and run options into typeProperties. Any pipeline parameters are nested as name/value
 * pairs. The linked service's ARM template id becomes a dependency of the parent item.
 */
using System;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.Translators.Sources;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    internal static class MachineLearningExecutePipelineActivityTranslator
    {
        internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfMachineLearningExecutePipelineActivityNode activityNode)
        {
            Activity outputItem = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
            
            // LinkedService is dereferenced without a check, so the node must have one. The
            // reference sits on the activity itself, not inside typeProperties.
            outputItem.LinkedServiceName = new LinkedServiceReference(outputItem);
            outputItem.LinkedServiceName.Type = "LinkedServiceReference";
            outputItem.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;

            // Only mlPipelineId is marked required; the five properties after it are passed with
            // their defaults and are not required.
            outputItem.TypeProperties.Properties.AddSimple(context, "mlPipelineId", activityNode.MlPipelineId, AstAdfMachineLearningExecutePipelineActivityNode.MlPipelineIdDefaultValue, required: true, nameOfProperty: "MlPipelineId");
            outputItem.TypeProperties.Properties.AddSimple(context, "mlPipelineEndpointId", activityNode.MlPipelineEndpointId, AstAdfMachineLearningExecutePipelineActivityNode.MlPipelineEndpointIdDefaultValue, nameOfProperty: "MlPipelineEndpointId");
            outputItem.TypeProperties.Properties.AddSimple(context, "version", activityNode.Version, AstAdfMachineLearningExecutePipelineActivityNode.VersionDefaultValue, nameOfProperty: "Version");
            outputItem.TypeProperties.Properties.AddSimple(context, "experimentName", activityNode.Experiment, AstAdfMachineLearningExecutePipelineActivityNode.ExperimentDefaultValue, nameOfProperty: "Experiment");
            outputItem.TypeProperties.Properties.AddSimple(context, "mlParentRunId", activityNode.MlParentRunId, AstAdfMachineLearningExecutePipelineActivityNode.MlParentRunIdDefaultValue, nameOfProperty: "MlParentRunId");
            outputItem.TypeProperties.Properties.AddSimple(context, "continueOnStepFailure", activityNode.ContinueOnStepFailure, AstAdfMachineLearningExecutePipelineActivityNode.ContinueOnStepFailureDefaultValue, nameOfProperty: "ContinueOnStepFailure");
            
            // The parameters object is built only when at least one parameter exists. Each
            // parameter becomes a required property named after it and holding its Value.
            if (activityNode.MlPipelineParameters != null && activityNode.MlPipelineParameters.Count > 0)
            {
                NestedTypeProperty mlPipelineParameters = new NestedTypeProperty(outputItem.TypeProperties)
                {
                    Name = "mlPipelineParameters"
                };

                foreach (AstAdfMLPipelineParameterNode pipelineParameter in activityNode.MlPipelineParameters)
                {
                    mlPipelineParameters.Properties.AddSimple(context, pipelineParameter.Name, pipelineParameter.Value, required: true, nameOfProperty: "Value");
                }

                outputItem.TypeProperties.Properties.Add(mlPipelineParameters);
            }

            // Records the linked service's ARM template id on parentItem rather than on the
            // activity.
            parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);
            
            return outputItem;
        }
    }
}
