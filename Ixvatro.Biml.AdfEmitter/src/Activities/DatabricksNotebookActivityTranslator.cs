/*
 * Translates a Databricks notebook activity node, starting from the execution-activity shell. It
 * sets the activity-level linked service reference and records it as an ARM template dependency of
 * the parent item. It then writes the notebook path and, when base parameters exist, a
 * baseParameters object keyed by parameter name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    using Ixvatro.Flow.FlowFramework.Model;
    using IR = Ixvatro.Biml.AdfEmitter.IR;
    using Model = Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.AzureDatabricks;
    using Ixvatro.Languages.Biml.DataFactory;
    using Ixvatro.Languages.Biml.DataFactory.LinkedServices;

    internal static class DatabricksNotebookActivityTranslator
    {
        internal static Model.Activity GetActivity(
            IR.Context context,
            IFrameworkItem parentItem,
            AstAdfDatabricksNotebookActivityNode activityNode)
        {
            var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // Like the custom activity, the linked service reference goes on the activity itself
            // rather than in TypeProperties.
            activity.LinkedServiceName = new Model.LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);

            activity.TypeProperties.AddSimple(
                context,
                "notebookPath",
                activityNode.NotebookPath,
                AstAdfDatabricksNotebookActivityNode.NotebookPathDefaultValue,
                true,
                activityNode?.GetType(),
                "NotebookPath");

            // BaseParameters
            if (activityNode.BaseParameters != null && activityNode.BaseParameters.Count > 0)
            {
                // Each parameter becomes one entry keyed by its own Name and holding its Value.
                // For example, parameters a=1 and b=2 give baseParameters with entries a and b.
                var baseParameters = new Model.NestedTypeProperty(activity) { Name = "baseParameters" };

                foreach (var parameter in activityNode.BaseParameters)
                {
                    baseParameters.Properties.AddSimple(
                        context,
                        parameter.Name,
                        parameter.Value,
                        AstAdfDatabricksBaseParameterNode.ValueDefaultValue,
                        true,
                        parameter?.GetType(),
                        "Value");
                }

                activity.TypeProperties.Properties.Add(baseParameters);
            }

            return activity;
        }
    }
}
