/*
 * Builds a wait activity from the plain activity base and adds one setting, waitTimeInSeconds,
 * taken from the node together with its default value.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class WaitActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfWaitActivityNode activityNode)
		{
			var activity = ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

			activity.TypeProperties.AddSimple(context, "waitTimeInSeconds", activityNode.WaitTimeInSeconds, AstAdfWaitActivityNode.WaitTimeInSecondsDefaultValue, true, activityNode?.GetType(), nameof(AstAdfWaitActivityNode.WaitTimeInSeconds));

			return activity;
		}
	}
}
