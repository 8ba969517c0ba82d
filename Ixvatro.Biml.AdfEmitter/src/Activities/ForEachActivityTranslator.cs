/*
 * Builds a ForEach container activity. It starts from the generic container activity and adds the
 * isSequential, items and batchCount settings. It then translates each nested child node into
 * activities inside the container. A dictionary shared by all the child translations maps each
 * child node to its emitted activity, so dependencies between children can be wired once every
 * child is translated.
 */
using System.Collections.Generic;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class ForeachActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfForeachActivityNode foreachActivityNode)
        {
            // Maps each child node to the last activity emitted for it; it is passed into every
            // child translation and is read afterwards to emit dependencies between children.
            var childActivityDictionary = new Dictionary<AstAdfActivityBaseNode, Activity>();
            Activity activity = ContainerActivityBaseTranslator.GetActivity(context, parentItem, foreachActivityNode);

            activity.TypeProperties.Properties.AddSimple(context, "isSequential", foreachActivityNode.IsSequential, AstAdfForeachActivityNode.IsSequentialDefaultValue, false, foreachActivityNode?.GetType(), "IsSequential");
            // items is the only one of the three settings passed as required.
            activity.TypeProperties.Properties.AddSimple(context, "items", foreachActivityNode.ItemsExpression, AstAdfForeachActivityNode.ItemsExpressionDefaultValue, isRequired: true, foreachActivityNode?.GetType(), "ItemsExpression");
            activity.TypeProperties.Properties.AddSimple(context, "batchCount", foreachActivityNode.BatchCount, AstAdfForeachActivityNode.BatchCountDefaultValue, false, foreachActivityNode?.GetType(), "BatchCount");

            // Runs before any child is translated, working from the group's DependencyMode over
            // the full child list.
            ContainerActivityBaseTranslator.AddGroupActivityDependencyModeDependencies(context, foreachActivityNode.Activities, foreachActivityNode.DependencyMode);

            foreach (AstAdfActivityBaseNode activityNode in foreachActivityNode.Activities)
            {
                // One child node may yield several activities; each is appended in order, but the
                // dictionary keeps only the last one for that node because each assignment
                // overwrites the previous one.
                foreach (Activity act in ActivityBaseTranslator.Translate(context, activity.TypeProperties, activityNode, childActivityDictionary))
                {
                    activity.TypeProperties.Activities.Add(act);
                    childActivityDictionary[activityNode] = act;
                }
            }

            // Runs only after the loop, so every child that produced an activity has its
            // dictionary entry; a child that yielded nothing has no entry.
            ContainerActivityBaseTranslator.EmitActivityDependencies(foreachActivityNode.Activities, childActivityDictionary);

            return activity;
        }
    }
}
