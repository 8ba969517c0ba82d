/*
 * Translates a filter activity node. The plain activity base builds the activity, and the node's
 * Condition and Items are added as the condition and items type properties, each with its node
 * default.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class FilterActivityTranslator
    {
        internal static Model.Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfFilterActivityNode filterActivityNode)
        {
            var activity = ActivityBaseTranslator.GetActivity(context, parentItem, filterActivityNode);

            activity.TypeProperties.Properties.AddSimple(context, "condition", filterActivityNode.Condition, AstAdfFilterActivityNode.ConditionDefaultValue, false, filterActivityNode?.GetType(), nameof(filterActivityNode.Condition));
            // Items passes true as the fifth AddSimple argument, while condition above passes
            // false.
            activity.TypeProperties.Properties.AddSimple(context, "items", filterActivityNode.Items, AstAdfFilterActivityNode.ItemsDefaultValue, true, filterActivityNode?.GetType(), nameof(filterActivityNode.Items));

            return activity;
        }
    }
}
