using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
	/// <summary>
	/// Flattens a group container into its child activities, with no wrapping activity emitted, and
	/// rewires dependencies on and from the group onto those children. The children are mapped into
	/// the parent's activityMapping, so the parent emits their links once every name is prefixed.
	/// </summary>
	internal static class GroupContainerActivityTranslator
	{
		internal static IEnumerable<Activity> GetActivity(Context context, IFrameworkItem parentItem, AstAdfGroupContainerActivityNode activityNode, Dictionary<AstAdfActivityBaseNode, Activity> activityMapping)
		{
			// Dependency-mode dependencies are added to the child nodes first, so that the root
			// and leaf passes below see them.
			ContainerActivityBaseTranslator.AddGroupActivityDependencyModeDependencies(context, activityNode.Activities, activityNode.DependencyMode);

			// Roots take the group's dependencies before the children are translated, so a nested
			// group among the roots hands them on to its own roots.
			ProcessRootDependencies(activityNode);

			List<Activity> activities = new List<Activity>();

			// One child node can translate into several activities, for example a nested group;
			// each one gets the prefix.
			foreach (var childActivityNode in activityNode.Activities)
				foreach (var childActivity in ActivityBaseTranslator.Translate(context, parentItem, childActivityNode, activityMapping))
				{
					// Prepend activity name with group activity name
					childActivity.Name = $"{activityNode.Name}_{childActivity.Name}";

					activities.Add(childActivity);
					activityMapping[childActivityNode] = childActivity;
				}

			// This runs after translation but before the parent's EmitActivityDependencies, so
			// the added dependency nodes are still emitted.
			ProcessLeafDependencies(activityNode);

			return activities;
		}

		/// <summary>
		/// Roots are children with no dependency of their own. Each root inherits every dependency
		/// of the group, keeping its condition. A group with no dependencies adds nothing.
		/// </summary>
		private static void ProcessRootDependencies(AstAdfGroupContainerActivityNode groupActivityNode)
		{
			var rootActivities = groupActivityNode
					.Activities
					.Where(i => i.Dependencies.Count == 0);

			foreach (var root in rootActivities)
			{
				foreach (var dependencyNode in groupActivityNode.Dependencies)
					root.Dependencies.Add
					(
						new AstAdfActivityDependencyNode(root) 
						{ 
							DependsOnActivity = dependencyNode.DependsOnActivity,
							Condition = dependencyNode.Condition
						}
					);
			}
		}

		/// <summary>
		/// Leaves are children that no sibling depends on; a leaf that is itself a group stands for
		/// its own leaves. Any sibling of the group that depends on the group also gets a dependency
		/// on every leaf, with the same condition.
		/// </summary>
		private static void ProcessLeafDependencies(AstAdfGroupContainerActivityNode groupActivityNode)
		{
			var leaves = GetLeaves(groupActivityNode);

			// Siblings are looked up in the parent. For an if-condition parent, only the branch
			// that holds this group is used. With any other parent, no leaf dependencies are
			// added.
			IEnumerable<AstAdfActivityBaseNode> nextActivities = null;

			var pipelineNode = groupActivityNode.ParentItem as AstAdfPipelineNode;
			var containerActivityNode = groupActivityNode.ParentItem as AstAdfContainerActivityBaseNode;
			var ifConditionActivityNode = groupActivityNode.ParentItem as AstAdfIfConditionActivityNode;

			if (pipelineNode != null)
				nextActivities = pipelineNode.Activities;
			else if (containerActivityNode != null)
				nextActivities = containerActivityNode.Activities;
			else if (ifConditionActivityNode != null)
			{
				if (ifConditionActivityNode.IfTrueActivities.Contains(groupActivityNode))
					nextActivities = ifConditionActivityNode.IfTrueActivities;
				else if (ifConditionActivityNode.IfFalseActivities.Contains(groupActivityNode))
					nextActivities = ifConditionActivityNode.IfFalseActivities;
			}

			if (nextActivities != null)
			{
				foreach (var nextActivity in nextActivities)
				{
					foreach (var potentialDependencyNode in nextActivity.Dependencies.ToList())
					{
						if (potentialDependencyNode.DependsOnActivity == groupActivityNode)
						{
							foreach (var leaf in leaves)
							{
								nextActivity.Dependencies.Add
								(
									new AstAdfActivityDependencyNode(nextActivity) 
									{ 
										DependsOnActivity = leaf,
										Condition = potentialDependencyNode.Condition
									}
								);
							}
						}
					}
				}
			}
		}

		private static List<AstAdfActivityBaseNode> GetLeaves(AstAdfGroupContainerActivityNode groupActivityNode)
		{
			return groupActivityNode
					.Activities
					.Where(i => !groupActivityNode.Activities.Any(j => j.Dependencies.Any(k => k.DependsOnActivity == i)))
					.SelectMany(i => i is AstAdfGroupContainerActivityNode nestedGroup ? GetLeaves(nestedGroup) : new List<AstAdfActivityBaseNode> { i })
					.ToList();
		}
	}
}
