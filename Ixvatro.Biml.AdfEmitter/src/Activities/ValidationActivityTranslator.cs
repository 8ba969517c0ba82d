/*
 * Translates a validation activity node by taking the common activity defaults from
 * ActivityBaseTranslator and adding four properties to its TypeProperties: "timeout", "sleep",
 * "minimumSize" and "childItems". Unlike the Databricks and variable translators, it does not
 * create a new TypeProperties section, so it adds onto whatever the base translator left there.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static class ValidationActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfValidationActivityNode activityNode)
        {
            // Get the default activity properties
            var activity = ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // Add the custom activity properties
            activity.TypeProperties.AddSimple(context, "timeout", activityNode.Timeout, AstAdfValidationActivityNode.TimeoutDefaultValue,                                       notNull: false, containingType: activityNode?.GetType(), containingProperty: "Timeout");
            activity.TypeProperties.AddSimple(context, "sleep", activityNode.Sleep, AstAdfValidationActivityNode.SleepDefaultValue,                                             notNull: false, containingType: activityNode?.GetType(), containingProperty: "Sleep");
            activity.TypeProperties.AddSimple(context, "minimumSize", activityNode.MinimumSize, AstAdfValidationActivityNode.MinimumSizeDefaultValue,                          notNull: false, containingType: activityNode?.GetType(), containingProperty: "MinimumSize");
            // The emitted key "childItems" comes from the HasChildItems property. Like the other
            // three, it is passed with notNull: false along with its declared default.
            activity.TypeProperties.AddSimple(context, "childItems", activityNode.HasChildItems, AstAdfValidationActivityNode.HasChildItemsDefaultValue,                       notNull: false, containingType: activityNode?.GetType(), containingProperty: "HasChildItems");

            // Finished
            return activity;
        }
    }
}
