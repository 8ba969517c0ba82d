/*
 * Adds the policy shared by execution activities to the result of ActivityBaseTranslator. Each
 * policy setting is copied only when the node's value differs from its declared default.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    internal static class ExecutionActivityBaseTranslator
    {
        internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfExecutionActivityBaseNode activityNode)
        {
            Activity outputItem = ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // A policy object is attached even when every setting stays at its default, in which
            // case none of its fields are assigned.
            outputItem.Policy = new ActivityPolicy(outputItem);

            if (activityNode.Timeout != AstAdfExecutionActivityBaseNode.TimeoutDefaultValue)
            {
                outputItem.Policy.Timeout = activityNode.Timeout;
            }

            if (activityNode.Retry != AstAdfExecutionActivityBaseNode.RetryDefaultValue)
            {
                // Retry and RetryInterval are converted with ToInt32 before assignment, and the
                // secure flags below are converted with ToBoolean.
                outputItem.Policy.Retry = activityNode.Retry.ToInt32();
            }

            if (activityNode.RetryInterval != AstAdfExecutionActivityBaseNode.RetryIntervalDefaultValue)
            {
                outputItem.Policy.RetryIntervalInSeconds = activityNode.RetryInterval.ToInt32();
            }

            if (activityNode.SecureInput != AstAdfExecutionActivityBaseNode.SecureInputDefaultValue)
            {
                outputItem.Policy.SecureInput = activityNode.SecureInput.ToBoolean();
            }

            if (activityNode.SecureOutput != AstAdfExecutionActivityBaseNode.SecureOutputDefaultValue)
            {
                outputItem.Policy.SecureOutput = activityNode.SecureOutput.ToBoolean();
            }

            return outputItem;
        }
    }
}
