/*
 * Turns a pipeline AST node into the emitted Pipeline model. Activities are translated first, and
 * a shared dictionary records which Activity each top-level AST node produced. Dependencies are
 * emitted from that dictionary only after the whole activity loop has run. Parameters, variables,
 * the folder, concurrency, the policy and annotations are then attached, most of them only when
 * the node has something to emit for them. Translate is a thin entry point that delegates to
 * GetPipeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Translators.Activities;
using Ixvatro.Biml.AdfEmitter.Translators.General;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Platform;

namespace Ixvatro.Biml.AdfEmitter.Translators.Triggers
{
    internal static class PipelineTranslator
    {
        #region Methods

        /// <summary>
        /// The logging scope spans the whole build, so the log event is disposed on return or on an
        /// exception.
        /// </summary>
        internal static Pipeline GetPipeline(Context context, AstAdfPipelineNode pipelineNode)
        {
            using(var logEvent = global::Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Pipeline", nameof(AstAdfPipelineNode), pipelineNode.ScopedName)) {
          
            // Maps each AST activity node to the Activity emitted for it. It is filled during the
            // translation loop and passed both to the activity translators and to
            // EmitActivityDependencies.
            var dictionary = new Dictionary<AstAdfActivityBaseNode, Activity>();

            // With ARM template output, the emitted name is the node's ArmTemplateName. Otherwise
            // it is the node name with trailing whitespace removed. RawName is always the trimmed
            // node name.
            var pipeline = new Pipeline(null)
                               {
                                   Name = context.EmitArmTemplate
                                              ? pipelineNode.ArmTemplateName
                                              : pipelineNode.Name.TrimEnd(),
                                   RawName = pipelineNode.Name.TrimEnd()
                               };
            pipeline.Properties = new PipelineProperties(pipeline);

            // add any dependencies from a SequentialGroupBase
            ContainerActivityBaseTranslator.AddGroupActivityDependencyModeDependencies(context, pipelineNode.Activities, pipelineNode.DependencyMode);

            foreach(var activityNode in pipelineNode.Activities)
            {
                // Each node can yield several activities. All of them are added to the pipeline in
                // the order they are returned.
                var activities = ActivityBaseTranslator.Translate(context, pipeline, activityNode, dictionary);

                foreach(var activity in activities)
                {
                    pipeline.Properties.Activities.Add(activity);
                    // Only a group yields several activities; its translator maps each child node
                    // to its own activity, and the group itself is never a dependency end.
                    dictionary[activityNode] = activity;
                }
            }

            // after all the activities have been translated, the DependsOn lists tranlsation at translators, needs to exist in a different loop
            ContainerActivityBaseTranslator.EmitActivityDependencies(pipelineNode.Activities, dictionary);

            // With no parameters, Parameters is left unset instead of getting an empty object.
            if(pipelineNode.Parameters.Count > 0)
            {
                var parametersProp = new NestedTypeProperty(pipeline.Properties);
                foreach(var param in pipelineNode.Parameters)
                {
                    // Each parameter becomes a nested object named after the parameter, holding a
                    // required type and a defaultValue whose default is the empty string.
                    var parameterProp = new NestedTypeProperty(parametersProp) { Name = param.Name };
                    parameterProp.Properties.AddSimple(context, "type", param.DataType.ToString(), isRequired: true);

                    parameterProp.Properties.AddSimple(context, "defaultValue", param.Value, string.Empty); 
                    
                    parametersProp.Properties.Add(parameterProp);
                }

                pipeline.Properties.Parameters = parametersProp;
            }

            // As with parameters, Variables stays unset when the node declares no variables.
            if(pipelineNode.Variables.Count > 0)
            {
                var variableProp = new NestedTypeProperty(pipeline.Properties);
                foreach(var var in pipelineNode.Variables)
                {
                    var varProp = new NestedTypeProperty(variableProp) { Name = var.Name };
                    varProp.Properties.AddSimple(context, "type", var.DataType.ToString(), isRequired: true);
                    
                    // DataType is compared as text against the enum names, so the defaultValue
                    // depends on the type. Array values are trimmed and written as an array
                    // object, and String values are written as they are. Bool values are parsed,
                    // and any other type gets only its type entry.
                    if (var.DataType == AdfPipelineVariableDataType.Array.ToString())
                    {
                        varProp.Properties.AddArrayObject(context, "defaultValue", var.Value.Trim()); 
                    } else if (var.DataType == AdfPipelineVariableDataType.String.ToString())
                    {
                        varProp.Properties.AddSimple(context, "defaultValue", var.Value, string.Empty); 
                    } else if (var.DataType == AdfPipelineVariableDataType.Bool.ToString())
                    {
                        try
                        {
                            // Convert.ToBoolean accepts "true" or "false" in any case, with
                            // surrounding whitespace. For example, " TRUE " gives true. Text such
                            // as "yes" throws a FormatException, which is caught, so the variable
                            // is still emitted, just without a defaultValue.
                            var type = Convert.ToBoolean(var.Value);
                            varProp.Properties.AddSimple( context,"defaultValue",type,false);
                        }
                        catch (FormatException)
                        { 
                            // continue if error
                        }  
                    }
                    
                    variableProp.Properties.Add(varProp);
                }

                pipeline.Properties.Variables = variableProp;
            }

            // The property pattern is false for a null context as well as for other ADF versions.
            // A folder is written only for version 2 with a non-blank folder name.
            if (context is  {AdfVersion: AdfVersion.Version2} && !string.IsNullOrWhiteSpace(pipelineNode.AdfFolder))
            {
                pipeline.Properties.Folder = new NestedTypeProperty(pipeline.Properties) { Name = "folder" };
                pipeline.Properties.Folder.Properties.AddSimple(context, "name" ,pipelineNode.AdfFolder,isRequired: true);
            }

            #region Add Concurrency and Policy

            // Without a settings node, neither concurrency nor a policy is written.
            if(pipelineNode.Settings != null)
            {
                // Concurrency is set only when it differs from the declared default, so a default
                // value leaves the property unset.
                if(pipelineNode.Settings.Concurrency != AstAdfPipelineSettingsNode.ConcurrencyDefaultValue)
                {
                    pipeline.Properties.Concurrency = pipelineNode.Settings.Concurrency.ToInt32();
                }

                // The policy object exists only to carry elapsedTimeMetric.duration. It is created
                // only when that metric differs from its default.
                if(pipelineNode.Settings.ElapsedTimeMetric != AstAdfPipelineSettingsNode.ElapsedTimeMetricDefaultValue)
                {
                    var policy = new NestedTypeProperty(pipeline.Properties) { Name = "policy" };
                    var elapsedTimeMetric = new NestedTypeProperty(policy) { Name = "elapsedTimeMetric" };
                    elapsedTimeMetric.Properties.AddSimple(context, "duration", pipelineNode.Settings.ElapsedTimeMetric, isRequired: true);
                    policy.Properties.Add(elapsedTimeMetric);
                    pipeline.Properties.Policy = policy;
                }
            }

            #endregion

            #region PipelineAnnotations

            // Each annotation is appended as an unnamed value, in the node's order.
            foreach(var annotation in pipelineNode.AdfAnnotations)
            {
                TypeProperty tProp= new TypeProperty(pipeline.Properties) { Value = annotation };
                pipeline.Properties.Annotations.Add(tProp);
            } 
            #endregion
            
            return pipeline;
        } 
         
        }

        /// <summary>
        /// Same result as GetPipeline, with no extra steps.
        /// </summary>
        internal static Pipeline Translate(Context context, AstAdfPipelineNode pipelineNode)
        {
            return GetPipeline(context,pipelineNode);
        }

        #endregion Methods
    }
}  
