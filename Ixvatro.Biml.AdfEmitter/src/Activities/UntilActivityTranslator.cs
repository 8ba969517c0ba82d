/*
 * Builds an until-loop activity that carries a timeout, an exit expression and a list of child
 * activities. The children are translated in order and their dependency links are emitted
 * afterwards from a lookup local to this loop.
 */
using System.Collections.Generic;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class UntilActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfUntilActivityNode untilActivityNode)
		{
			// Maps each child model node to its emitted activity; dependencies are resolved only
			// within this loop's children.
			var activityLookup = new Dictionary<AstAdfActivityBaseNode, Activity>();

			var activity = ContainerActivityBaseTranslator.GetActivity(context, parentItem, untilActivityNode);

			// The timeout is added on TypeProperties directly, while the expression goes into its
			// Properties collection.
			activity.TypeProperties.AddSimple(context, "timeout", untilActivityNode.Timeout, AstAdfUntilActivityNode.TimeoutDefaultValue, false, untilActivityNode?.GetType(), nameof(AstAdfUntilActivityNode.Timeout));
			activity.TypeProperties.Properties.AddSimple(context, "expression", untilActivityNode.Expression, AstAdfUntilActivityNode.ExpressionDefaultValue, true, untilActivityNode?.GetType(), nameof(AstAdfUntilActivityNode.Expression));

			// Adds dependency-mode dependencies to the child nodes before translation, so the
			// final emit step sees them.
			ContainerActivityBaseTranslator.AddGroupActivityDependencyModeDependencies(context, untilActivityNode.Activities, untilActivityNode.DependencyMode);

			// A group child expands into several activities, each added to the loop's activity
			// list.
			foreach (var childActivityNode in untilActivityNode.Activities)
				foreach (var childActivity in ActivityBaseTranslator.Translate(context, activity.TypeProperties, childActivityNode, activityLookup))
				{
					activity.TypeProperties.Activities.Add(childActivity);
					activityLookup[childActivityNode] = childActivity;
				}

			// Also map any internal dependencies
			ContainerActivityBaseTranslator.EmitActivityDependencies(untilActivityNode.Activities, activityLookup);

			return activity;
		}
	}
}
