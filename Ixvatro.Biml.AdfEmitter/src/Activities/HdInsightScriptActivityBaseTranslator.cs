/*
 * Shared translation for HDInsight script activities, used here by the Hive and Pig translators.
 * Starting from the HDInsight base, it references the cluster linked service and, optionally, a
 * scriptLinkedService. It adds an ARM deployment dependency for each linked service it references.
 * It then writes the required scriptPath, which callers extend with their own properties.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightScriptActivityBaseTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightScriptActivityBaseNode activityNode)
        {
            Activity activity = HdInsightActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // LinkedService is read with no null check, so every script activity must have it set;
            // its Name becomes the reference name.
            activity.LinkedServiceName = new LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            ((AstAdfRootObjectNode)activityNode.LinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);

            // scriptLinkedService is emitted only when set, with referenceName and type, plus an
            // ARM dependency on that linked service.
            if (activityNode.ScriptLinkedService != null)
            {
                var n = new NestedTypeProperty(activity.TypeProperties) { Name = "scriptLinkedService" };
                n.Properties.AddSimple(context, "referenceName", activityNode.ScriptLinkedService.Name, isRequired: true);
                n.Properties.AddSimple(context, "type", "LinkedServiceReference", isRequired: true);
                activity.TypeProperties.Properties.Add(n);
                ((AstAdfRootObjectNode)activityNode.ScriptLinkedService).ArmTemplateId.AddArmTemplateDependency(parentItem);
            }
            // scriptPath comes after the optional linked service, is passed as required, and is
            // written for every script activity.
            activity.TypeProperties.AddSimple(context, "scriptPath", activityNode.ScriptPath, AstAdfHdInsightScriptActivityBaseNode.ScriptPathDefaultValue, isRequired: true, activityNode?.GetType(), "ScriptPath");

            return activity;
        }
    }
}
