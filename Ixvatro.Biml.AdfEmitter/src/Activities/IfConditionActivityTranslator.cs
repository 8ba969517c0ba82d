/*
 * Builds an if-condition activity whose true and false branches are translated into separate child
 * lists, with dependency links between children emitted only after both branches are translated.
 * Both branches share one lookup from model node to emitted activity. That lookup is what
 * EmitActivityDependencies reads to turn model dependencies into links.
 */
using System.Collections.Generic;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	internal static class IfConditionActivityTranslator
	{
		internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfIfConditionActivityNode ifConditionActivityNode)
		{
			// This lookup is local to this activity, so a dependency can only resolve against
			// children translated here, not against the activities in the pipeline above.
			var activityLookup = new Dictionary<AstAdfActivityBaseNode, Activity>();

			var activity = ActivityBaseTranslator.GetActivity(context, parentItem, ifConditionActivityNode);

			activity.TypeProperties.Properties.AddSimple(context, "expression", ifConditionActivityNode.Expression, AstAdfIfConditionActivityNode.ExpressionDefaultValue, true, ifConditionActivityNode?.GetType(), nameof(AstAdfIfConditionActivityNode.Expression));

			// Adds the dependency-mode dependencies to the model nodes before any child is
			// translated, so they are present when dependencies are emitted at the end.
			ContainerActivityBaseTranslator.AddGroupActivityDependencyModeDependencies(context, ifConditionActivityNode.IfTrueActivities, ifConditionActivityNode.IfTrueDependencyMode);
			ContainerActivityBaseTranslator.AddGroupActivityDependencyModeDependencies(context, ifConditionActivityNode.IfFalseActivities, ifConditionActivityNode.IfFalseDependencyMode);

			// Translate can return several activities for one node; a group container yields all
			// its flattened children, and each one is added to the branch.
			foreach (var childActivityNode in ifConditionActivityNode.IfTrueActivities)
				foreach (var childActivity in ActivityBaseTranslator.Translate(context, activity.TypeProperties, childActivityNode, activityLookup))
				{
					activity.TypeProperties.IfTrueActivities.Add(childActivity);
					activityLookup[childActivityNode] = childActivity;
				}

			foreach (var childActivityNode in ifConditionActivityNode.IfFalseActivities)
				foreach (var childActivity in ActivityBaseTranslator.Translate(context, activity.TypeProperties, childActivityNode, activityLookup))
				{
					activity.TypeProperties.IfFalseActivities.Add(childActivity);
					activityLookup[childActivityNode] = childActivity;
				}

			// Also map any internal dependencies
			ContainerActivityBaseTranslator.EmitActivityDependencies(ifConditionActivityNode.IfTrueActivities, activityLookup);
			ContainerActivityBaseTranslator.EmitActivityDependencies(ifConditionActivityNode.IfFalseActivities, activityLookup);

			return activity;
		}
	}
}
