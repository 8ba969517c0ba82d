/*
 * Turns Data Factory design nodes into deployment activity objects, one translator per node type.
 * ActivityBaseTranslator.GetActivity fills the fields every activity shares: trimmed name, a type
 * string looked up per node class, raw JSON and user properties. Translate picks the translator
 * for a node's runtime type, and the type translators at the end of the file start from a base
 * translator and then add their own type properties and linked service references. The container
 * translator writes sequential links into the children's design-node Dependencies.
 * EmitActivityDependencies later reads those collections and turns them into DependsOn references
 * through a node-to-activity map, so links must be added before it runs.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    using System.Linq;
    using Ixvatro.Biml.AdfEmitter.IR;
    using Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml.DataFactory;

    /// <summary>
    /// Holds the common construction step and the type dispatch that every activity translation
    /// goes through.
    /// </summary>
    internal static class ActivityBaseTranslator
    {
        /// <summary>
        /// Builds the shared part of an activity; the type translators call this, directly or
        /// through another base translator, and then add their own type properties.
        /// </summary>
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfActivityBaseNode activityNode)
        {
            var activity = new Activity(parentItem);
            // Only trailing whitespace is removed, so "Copy1  " becomes "Copy1" while leading
            // spaces stay. This trimmed name is the one DependsOn references use later.
            activity.Name = activityNode.Name.TrimEnd();
            // The resource key is the node's runtime class name plus "_Type", for example
            // AstAdfWaitActivityNode gives "AstAdfWaitActivityNode_Type". The version resource in
            // the context therefore decides the emitted type string.
            activity.Type = context.VersionResource.GetString($"{activityNode.GetType().Name}_Type");
            // Starts with an empty property bag owned by this activity; translators built on this
            // method add to it.
            activity.TypeProperties = new TypeProperties(activity);
            // Raw JSON from the design node is assigned as is, with no parsing or merging here.
            activity.RawJsonProperties = activityNode.RawJsonProperties;
            activity.RawJsonTypeProperties = activityNode.RawJsonTypeProperties;

            // Each user property becomes its own nested entry holding a "name" and a "value" key.
            // A node with no user properties adds nothing.
            foreach (var property in activityNode.UserProperties)
            {
                var nestedTypeProperty = new NestedTypeProperty(activity);
                nestedTypeProperty.Properties.AddSimple(context, "name", property.Name, string.Empty, true, property?.GetType(), nameof(AstAdfActivityUserPropertyNode.Name));
                nestedTypeProperty.Properties.AddSimple(context, "value", property.Value, string.Empty, true, property?.GetType(), nameof(AstAdfActivityUserPropertyNode.Value));
                activity.UserProperties.Add(nestedTypeProperty);
            }

            return activity;
        }

        /// <summary>
        /// Dispatches a design node to the translator for its concrete type and returns the
        /// resulting deployment activities. Every case except group containers yields a
        /// single-element array. activityMapping is the calling container's node-to-activity map,
        /// into which a group container maps its flattened children.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Activity> Translate(Context context, IFrameworkItem parentItem, AstAdfActivityBaseNode activityNode, System.Collections.Generic.Dictionary<AstAdfActivityBaseNode, Activity> activityMapping)
        {
            // Type patterns are tested from top to bottom and the first match wins, so a node that
            // matches more than one case goes to the earliest.
            switch (activityNode)
            {
                case AstAdfAppendVariableActivityNode appendVariableActivityNode:
                    return new[]{AppendVariableActivityTranslator.GetActivity(context, parentItem, appendVariableActivityNode)};
                case AstAdfAzureDataExplorerCommandActivityNode azureDataExplorerCommandActivityNode:
                    return new[]{AzureDataExplorerCommandActivityTranslator.GetActivity(context, parentItem, azureDataExplorerCommandActivityNode)};
                case AstAdfAzureFunctionActivityNode azureFunctionActivityNode:
                    return new[]{AzureFunctionActivityTranslator.GetActivity(context, parentItem, azureFunctionActivityNode)};
                case AstAdfCopyActivityNode copyActivityNode:
                    return new[]{CopyActivityTranslator.GetActivity(context, parentItem, copyActivityNode)};
                case AstAdfCustomActivityNode customActivityNode:
                    return new[]{CustomActivityTranslator.GetActivity(context, parentItem, customActivityNode)};
                case AstAdfDatabricksJobActivityNode databricksJobActivityNode:
                    return new[]{DatabricksJobActivityTranslator.GetActivity(context, parentItem, databricksJobActivityNode)};
                case AstAdfDatabricksNotebookActivityNode databricksNotebookActivityNode:
                    return new[]{DatabricksNotebookActivityTranslator.GetActivity(context, parentItem, databricksNotebookActivityNode)};
                case AstAdfDataLakeUSqlActivityNode dataLakeUSqlActivityNode:
                    return new[]{DataLakeUSqlActivityTranslator.GetActivity(context, parentItem, dataLakeUSqlActivityNode)};
                case AstAdfDatabricksJarActivityNode databricksJarActivityNode:
                    return new[]{DatabricksJarActivityTranslator.GetActivity(context, parentItem, databricksJarActivityNode)};
                case AstAdfDatabricksPythonActivityNode databricksPythonActivityNode:
                    return new[]{DatabricksPythonActivityTranslator.GetActivity(context, parentItem, databricksPythonActivityNode)};
                case AstAdfDeleteActivityNode deleteActivityNode:
                    return new[]{DeleteActivityTranslator.GetActivity(context, parentItem, deleteActivityNode)};
                case AstAdfExecutePipelineActivityNode executePipelineActivityNode:
                    return new[]{ExecutePipelineActivityTranslator.GetActivity(context, parentItem, executePipelineActivityNode)};
                case AstAdfExecuteDataflowActivityNode executeDataflowActivityNode:
                    return new[]{ExecuteDataflowActivityTranslator.GetActivity(context, parentItem, executeDataflowActivityNode)};
                case AstAdfExecuteSsisPackageActivityNode executeSsisPackageActivityNode:
                    return new[]{ExecuteSsisPackageActivityTranslator.GetActivity(context, parentItem, executeSsisPackageActivityNode)};
                case AstAdfFilterActivityNode filterActivityNode:
                    return new[]{FilterActivityTranslator.GetActivity(context, parentItem, filterActivityNode)};
                case AstAdfForeachActivityNode foreachActivityNode:
                    return new[]{ForeachActivityTranslator.GetActivity(context, parentItem, foreachActivityNode)};
                case AstAdfGetMetadataActivityNode getMetadataActivityNode:
                    return new[]{GetMetadataActivityTranslator.GetActivity(context, parentItem, getMetadataActivityNode)};
                // This is the only case that returns the translator's sequence directly, so it may
                // hold any number of activities. It is also the only case that receives
                // activityMapping.
                case AstAdfGroupContainerActivityNode groupContainerActivityNode:
                    return GroupContainerActivityTranslator.GetActivity(context, parentItem, groupContainerActivityNode, activityMapping);
                case AstAdfHdInsightHiveActivityNode hdInsightHiveActivityNode:
                    return new[]{HdInsightHiveActivityTranslator.GetActivity(context, parentItem, hdInsightHiveActivityNode)};
                case AstAdfHdInsightMapReduceActivityNode hdInsightMapReduceActivityNode:
                    return new[]{HdInsightMapReduceActivityTranslator.GetActivity(context, parentItem, hdInsightMapReduceActivityNode)};
                case AstAdfHdInsightPigActivityNode hdInsightPigActivityNode:
                    return new[]{HdInsightPigActivityTranslator.GetActivity(context, parentItem, hdInsightPigActivityNode)};
                case AstAdfHdInsightSparkActivityNode hdInsightSparkActivityNode:
                    return new[]{HdInsightSparkActivityTranslator.GetActivity(context, parentItem, hdInsightSparkActivityNode)};
                case AstAdfHdInsightStreamingActivityNode hdInsightStreamingActivityNode:
                    return new[]{HdInsightStreamingActivityTranslator.GetActivity(context, parentItem, hdInsightStreamingActivityNode)};
                case AstAdfIfConditionActivityNode ifConditionActivityNode:
                    return new[]{IfConditionActivityTranslator.GetActivity(context, parentItem, ifConditionActivityNode)};
                case AstAdfLookupActivityNode lookupActivityNode:
                    return new[]{LookupActivityTranslator.GetActivity(context, parentItem, lookupActivityNode)};
                case AstAdfMachineLearningBatchExecutionActivityNode machineLearningBatchExecutionActivityNode:
                    return new[]{MachineLearningBatchExecutionActivityTranslator.GetActivity(context, parentItem, machineLearningBatchExecutionActivityNode)};
                case AstAdfMachineLearningUpdateResourceActivityNode machineLearningUpdateResourceActivityNode:
                    return new[]{MachineLearningUpdateResourceActivityTranslator.GetActivity(context, parentItem, machineLearningUpdateResourceActivityNode)};
                case AstAdfMachineLearningExecutePipelineActivityNode machineLearningExecutePipelineActivityNode:
                    return new[]{MachineLearningExecutePipelineActivityTranslator.GetActivity(context, parentItem, machineLearningExecutePipelineActivityNode)};
                case AstAdfSetVariableActivityNode setVariableActivityNode:
                    return new[]{SetVariableActivityTranslator.GetActivity(context, parentItem, setVariableActivityNode)};
                case AstAdfScriptActivityNode scriptActivityNode:
                    return new[]{ScriptActivityTranslator.GetActivity(context, parentItem, scriptActivityNode)};
                case AstAdfSqlServerStoredProcedureActivityNode sqlServerStoredProcedureActivityNode:
                    return new[]{SqlServerStoredProcedureActivityTranslator.GetActivity(context, parentItem, sqlServerStoredProcedureActivityNode)};
                case AstAdfTridentNotebookActivityNode tridentNotebookActivityNode:
                    return new[]{TridentNotebookActivityTranslator.GetActivity(context, parentItem, tridentNotebookActivityNode)};
                case AstAdfUntilActivityNode untilActivityNode:
                    return new[]{UntilActivityTranslator.GetActivity(context, parentItem, untilActivityNode)};
                case AstAdfValidationActivityNode validationActivityNode:
                    return new[]{ValidationActivityTranslator.GetActivity(context, parentItem, validationActivityNode)};
                case AstAdfWaitActivityNode waitActivityNode:
                    return new[]{WaitActivityTranslator.GetActivity(context, parentItem, waitActivityNode)};
                case AstAdfWebActivityNode webActivityNode:
                    return new[]{WebActivityTranslator.GetActivity(context, parentItem, webActivityNode)};
                case AstAdfWebhookActivityNode webhookActivityNode:
                    return new[]{WebhookActivityTranslator.GetActivity(context, parentItem, webhookActivityNode)};
                // A null node matches none of the type patterns, and without this case default
                // would call GetType on null. Here the caller gets an ArgumentException naming the
                // parameter.
                case null:
                    throw new System.ArgumentException("Cannot be null", nameof(activityNode));
                // Any node class not listed above ends here, and the message includes its runtime
                // class name.
                default:
                    throw new System.NotSupportedException("There is no translator for the activity type: " + activityNode.GetType().Name);
            }
        }
    }

    /// <summary>
    /// Shared step for activities that contain child activities. It also emits the child
    /// dependencies into the target model.
    /// </summary>
    internal static class ContainerActivityBaseTranslator
    {
        /// <summary>
        /// The base activity is built first. The call below then changes the children's design
        /// nodes, not the translated activity.
        /// </summary>
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfContainerActivityBaseNode activityNode)
        {
            var translatedNode = ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
            // The links are added to the child nodes' Dependencies collections. They only become
            // DependsOn references once EmitActivityDependencies processes those nodes.
            AddGroupActivityDependencyModeDependencies(context, activityNode.Activities, activityNode.DependencyMode);
            return translatedNode;
        }

        /// <summary>
        /// Chains each child to the one before it in enumeration order. For children A, B, C with
        /// "LinearOnSucceeded", B gets a link to A and C gets a link to B, both with condition
        /// "Succeeded", and A gets none. Zero or one child adds no links.
        /// </summary>
        public static void AddGroupActivityDependencyModeDependencies(Context context, System.Collections.Generic.IEnumerable<AstAdfActivityBaseNode> activityNodes, string dependencyMode)
        {
            // Parallel (the default) links nothing.
            if (string.IsNullOrEmpty(dependencyMode) || dependencyMode == "Parallel")
            {
                return;
            }

            // The condition is the enum member's name, for example "Failed" for "LinearOnFailed".
            var condition = GetDependencyMode(dependencyMode).ToString();
            // Null marks the first child, which has no predecessor and so gets no link.
            AstAdfActivityBaseNode previousChildActivityNode = null;

            foreach (var childActivityNode in activityNodes)
            {
                if (previousChildActivityNode != null)
                {
                    // A link is added only if no existing dependency has the same predecessor and
                    // the same condition, so repeated calls do not duplicate it. An existing link
                    // to the same predecessor with another condition is kept, and the new one is
                    // added beside it.
                    if (!childActivityNode.Dependencies.Any(a => a.DependsOnActivity == previousChildActivityNode && a.Condition == condition))
                    {
                        childActivityNode.Dependencies.Add(new AstAdfActivityDependencyNode(childActivityNode)
                        {
                            DependsOnActivity = previousChildActivityNode,
                            Condition = condition
                        });
                    }
                }

                // Updated on every pass, so each child is linked only to its immediate predecessor
                // and never to children further back.
                previousChildActivityNode = childActivityNode;
            }
        }

        /// <summary>
        /// Maps a group's dependency mode to the condition used for generated links. Unrecognised
        /// modes fall back to Completed, so a child then waits for its predecessor whatever the
        /// outcome.
        /// </summary>
        private static AdfActivityDependencyCondition GetDependencyMode(string groupActivityDependencyMode)
        {
            // The comparison is exact and case-sensitive, so "linearonfailed" misses every case
            // and maps to Completed.
            switch (groupActivityDependencyMode)
            {
                case "LinearOnCompleted":
                    return AdfActivityDependencyCondition.Completed;
                case "LinearOnFailed":
                    return AdfActivityDependencyCondition.Failed;
                case "LinearOnSkipped":
                    return AdfActivityDependencyCondition.Skipped;
                case "LinearOnSucceeded":
                    return AdfActivityDependencyCondition.Succeeded;
                default:
                    return AdfActivityDependencyCondition.Completed;
            }
        }

        /// <summary>
        /// Emits each child's dependencies into the target model as DependsOn references that name
        /// the upstream activity. Group containers are skipped on both ends of a dependency, so no
        /// reference ever names a group container; a group's children, which its translator mapped
        /// into activityMapping, are emitted in its place. A dependency is emitted only when both the child
        /// and its upstream node are keys in activityMapping. A dependency with a null or unmapped
        /// upstream node is dropped without error.
        /// </summary>
        public static void EmitActivityDependencies(System.Collections.Generic.IEnumerable<AstAdfActivityBaseNode> childActivities, System.Collections.Generic.Dictionary<AstAdfActivityBaseNode, Activity> activityMapping)
        {
            // Children are visited in the order given, and each child's references are appended in
            // the order of its Dependencies.
            foreach (var childActivitySource in childActivities)
            {
                // Recursing with the same map flattens nested groups at any depth. Their inner
                // children are looked up in the map exactly like top-level ones.
                if (childActivitySource is AstAdfGroupContainerActivityNode groupActivityNode)
                    EmitActivityDependencies(groupActivityNode.Activities, activityMapping);

                // A child that is not in activityMapping emits nothing, even when it has
                // dependencies.
                if (childActivitySource.Dependencies.Count > 0 && !(childActivitySource is AstAdfGroupContainerActivityNode) && activityMapping.TryGetValue(childActivitySource, out var childActivityTarget))
                {
                    foreach (var dependency in childActivitySource.Dependencies)
                    {
                        // A link to a group container is skipped here, not expanded to that
                        // group's children.
                        if (!(dependency.DependsOnActivity is AstAdfGroupContainerActivityNode))
                        {
                            if (dependency.DependsOnActivity != null && activityMapping.TryGetValue(dependency.DependsOnActivity, out var upstreamActivity))
                            {
                                // The reference stores the upstream activity's name, not the
                                // object, so the emitted link follows whatever name that activity
                                // carries.
                                DependsOnReference dependsOn = new DependsOnReference(childActivityTarget)
                                                               {
                                                                   Activity = upstreamActivity.Name
                                                               };

                                // Each reference carries exactly one condition. Two dependencies
                                // on the same upstream node give two separate references.
                                dependsOn.DependencyConditions.Add(dependency.Condition.ToString());

                                childActivityTarget.DependsOn.Add(dependsOn);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds an Azure Function activity on top of the web request base translation.
    /// </summary>
    internal static class AzureFunctionActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfAzureFunctionActivityNode activityNode)
        {
            var activity = WebRequestActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
            // The HTTP method and function name go into type properties, each with its model
            // default value.
            activity.TypeProperties.AddSimple(context, "method", activityNode.Method, AstAdfAzureFunctionActivityNode.MethodDefaultValue, true, activityNode?.GetType(), nameof(AstAdfAzureFunctionActivityNode.Method));
            activity.TypeProperties.AddSimple(context, "functionName", activityNode.Function, AstAdfAzureFunctionActivityNode.FunctionDefaultValue, true, activityNode?.GetType(), nameof(AstAdfAzureFunctionActivityNode.Function));

            // The linked service reference is always written here and reads
            // activityNode.LinkedService directly.
            activity.LinkedServiceName = new LinkedServiceReference(activity);
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
            // Records the linked service's ArmTemplateId on the parent item, next to the reference
            // name written above.
            parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);

            return activity;
        }
    }

    /// <summary>
    /// Builds a data explorer command activity straight from the common base, with no linked
    /// service step.
    /// </summary>
    internal static class AzureDataExplorerCommandActivityTranslator
    {
    	internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfAzureDataExplorerCommandActivityNode activityNode)
    	{
    		var activity = ActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

    		// Assigns a new empty property bag in place of the one the base method created, before
    		// the command properties are added.
    		activity.TypeProperties = new TypeProperties(activity);
    		activity.TypeProperties.AddSimple(context, "command", activityNode.Command, AstAdfAzureDataExplorerCommandActivityNode.CommandDefaultValue, true, activityNode?.GetType(), nameof(AstAdfAzureDataExplorerCommandActivityNode.Command));
    		// Unlike the command above, commandTimeout is passed false for the flag argument, with
    		// its own default value.
    		activity.TypeProperties.AddSimple(context, "commandTimeout", activityNode.CommandTimeout, AstAdfAzureDataExplorerCommandActivityNode.CommandTimeoutDefaultValue, false, activityNode?.GetType(), nameof(AstAdfAzureDataExplorerCommandActivityNode.CommandTimeout));

    		return activity;
    	}
    }

    /// <summary>
    /// Builds a Databricks job activity on top of the execution base translation.
    /// </summary>
    internal static class DatabricksJobActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfDatabricksJobActivityNode activityNode)
        {
            var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // The linked service is optional here. Without one, no reference and no ARM template
            // dependency are added.
            if (activityNode.LinkedService != null)
            {
                activity.LinkedServiceName = new LinkedServiceReference(activity);
                activity.LinkedServiceName.Type = "LinkedServiceReference";
                activity.LinkedServiceName.ReferenceName = activityNode.LinkedService.Name;
                parentItem.AddArmTemplateDependency(activityNode.LinkedService.ArmTemplateId);
            }

            // jobId is always passed to AddSimple, with its model default value.
            activity.TypeProperties.AddSimple(context, "jobId", activityNode.JobId, AstAdfDatabricksJobActivityNode.JobIdDefaultValue, true, activityNode?.GetType(), nameof(AstAdfDatabricksJobActivityNode.JobId));

            // The jobParameters object is written only when at least one parameter exists. A null
            // or empty list leaves it out entirely.
            if (activityNode.JobParameters != null && activityNode.JobParameters.Count > 0)
            {
                var jobParameters = new NestedTypeProperty(activity) { Name = "jobParameters" };

                foreach (var jobParameter in activityNode.JobParameters)
                {
                    // Each parameter's Name becomes a key inside jobParameters, and every value is
                    // compared against the same default value.
                    jobParameters.Properties.AddSimple(context, jobParameter.Name, jobParameter.Value, AstAdfDatabricksBaseParameterNode.ValueDefaultValue, true, jobParameter?.GetType(), nameof(AstAdfDatabricksBaseParameterNode.Value));
                }

                // The nested object is added after jobId, so it comes after it in the property
                // list.
                activity.TypeProperties.Properties.Add(jobParameters);
            }

            return activity;
        }
    }

    /// <summary>
    /// Builds a notebook activity from the execution base translation. It adds notebook and
    /// workspace identifiers and optional parameters.
    /// </summary>
    internal static class TridentNotebookActivityTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfTridentNotebookActivityNode activityNode)
        {
            var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            // notebookId and workspaceId pass true for the flag argument, while sessionTag below
            // passes false.
            activity.TypeProperties.AddSimple(context, "notebookId", activityNode.NotebookId, AstAdfTridentNotebookActivityNode.NotebookIdDefaultValue, true, activityNode?.GetType(), nameof(AstAdfTridentNotebookActivityNode.NotebookId));
            activity.TypeProperties.AddSimple(context, "workspaceId", activityNode.WorkspaceId, AstAdfTridentNotebookActivityNode.WorkspaceIdDefaultValue, true, activityNode?.GetType(), nameof(AstAdfTridentNotebookActivityNode.WorkspaceId));
            activity.TypeProperties.AddSimple(context, "sessionTag", activityNode.SessionTag, AstAdfTridentNotebookActivityNode.SessionTagDefaultValue, false, activityNode?.GetType(), nameof(AstAdfTridentNotebookActivityNode.SessionTag));

            // As with Databricks job parameters, a null or empty BaseParameters collection adds no
            // "parameters" property.
            if (activityNode.BaseParameters != null && activityNode.BaseParameters.Count > 0)
            {
                // The parameter collection is handed over whole to a dedicated helper, which
                // writes it under the "parameters" key.
                activity.TypeProperties.Properties.AddTridentNotebookBaseParametersProperty(context, "parameters", activityNode.BaseParameters);
            }

            return activity;
        }
    }
}
