/*
 * Builds an HDInsight Hive activity on the shared script-activity base, which sets the linked
 * services and the script path. It then adds queryTimeout and, when any exist, a variables list
 * holding one entry per string, in their original order.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class HdInsightHiveActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfHdInsightHiveActivityNode activityNode)
        {
            Activity activity = HdInsightScriptActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            activity.TypeProperties.AddSimple(context, "queryTimeout", activityNode.QueryTimeout, AstAdfHdInsightHiveActivityNode.QueryTimeoutDefaultValue, false, activityNode?.GetType(), "QueryTimeout");
            // The variables property is left out entirely when Variables is null or empty, rather
            // than being emitted as an empty list.
            if (activityNode.Variables != null && activityNode.Variables.Count > 0)
            {
                var variables = new TypePropertyList(activity) { Name = "variables" };
                foreach (string v in activityNode.Variables)
                {
                    variables.Properties.Add(new TypeProperty(variables) { Value = v.ToString() });
                }
                activity.TypeProperties.Properties.Add(variables);
            }

            return activity;
        }
    }
}
