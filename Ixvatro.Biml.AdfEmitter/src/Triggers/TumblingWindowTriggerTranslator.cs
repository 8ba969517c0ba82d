/*
 * Builds the emitted model of a tumbling window trigger on top of the base trigger from
 * TriggerBaseTranslator. The window settings, an always-present retryPolicy and exactly one
 * pipeline reference are added. An optional dependsOn list is added when there are dependencies.
 * The referenced pipeline and every non-self dependency trigger are also registered as ARM
 * template dependencies of this trigger.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.General;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Triggers
{
    internal static class TumblingWindowTriggerTranslator
    {
        #region Methods

        /// <summary>
        /// The logging scope covers the whole build and is disposed on return or on an exception.
        /// </summary>
        internal static Trigger GetTrigger(IR.Context context, AstAdfTumblingWindowTriggerNode triggerNode)
        {
            using(var logEvent = global::Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Trigger", nameof(AstAdfTumblingWindowTriggerNode), triggerNode.ScopedName)) {
          
            var trigger = TriggerBaseTranslator.GetTrigger(context, triggerNode);
            // Each window setting is passed with its declared default. startTime and
            // maxConcurrency are the named required entries.
            trigger.Properties.TypeProperties.AddSimple(context, "runtimeState", triggerNode.RuntimeState, AstAdfTumblingWindowTriggerNode.RuntimeStateDefaultValue, true);
            trigger.Properties.TypeProperties.AddSimple(context, "frequency", triggerNode.Frequency, AstAdfTumblingWindowTriggerNode.FrequencyDefaultValue, true);
            trigger.Properties.TypeProperties.AddSimple(context, "interval", triggerNode.Interval, AstAdfTumblingWindowTriggerNode.IntervalDefaultValue, true);
            trigger.Properties.TypeProperties.AddSimple(context, "startTime", triggerNode.Start, AstAdfTumblingWindowTriggerNode.StartDefaultValue, isRequired: true);
            trigger.Properties.TypeProperties.AddSimple(context, "endTime", triggerNode.End, AstAdfTumblingWindowTriggerNode.EndDefaultValue);
            trigger.Properties.TypeProperties.AddSimple(context, "delay", triggerNode.Delay, AstAdfTumblingWindowTriggerNode.DelayDefaultValue);
            trigger.Properties.TypeProperties.AddSimple(context, "maxConcurrency", triggerNode.MaxConcurrency, AstAdfTumblingWindowTriggerNode.MaxConcurrencyDefaultValue, isRequired: true);

            // retryPolicy is added even when both retry values equal their defaults, because the
            // object is created unconditionally.
            var retryPolicy = new NestedTypeProperty(trigger.Properties.TypeProperties){ Name = "retryPolicy" };
            retryPolicy.Properties.AddSimple(context, "count", triggerNode.RetryCount, AstAdfTumblingWindowTriggerNode.RetryCountDefaultValue);
            retryPolicy.Properties.AddSimple(context, "intervalInSeconds", triggerNode.RetryInterval, AstAdfTumblingWindowTriggerNode.RetryIntervalDefaultValue);
            trigger.Properties.TypeProperties.Properties.Add(retryPolicy);

            var _     = triggerNode.Pipeline;
            // Same shape as a schedule trigger's reference, but built only once, from the single
            // Pipeline node. The reference uses the pipeline's Name.
            var pipelineReference = new NestedTypeProperty(trigger.Properties);
            var referenceName = new NestedTypeProperty(pipelineReference) { Name = "pipelineReference" };
            referenceName.Properties.AddSimple(context, "type", "PipelineReference", isRequired: true);
            referenceName.Properties.AddSimple(context, "referenceName", triggerNode.Pipeline.Pipeline.Name, isRequired: true);
            pipelineReference.Properties.Add(referenceName);
            pipelineReference.Properties.AddPipelineParametersProperty(context, "parameters", triggerNode.Pipeline.Parameters);
            trigger.Properties.Pipelines.Add(pipelineReference);
           #region ArmTemplateDependency for Trigger
            // The one referenced pipeline becomes an ARM template dependency of this trigger.
            trigger.AddArmTemplateDependency(triggerNode.Pipeline.Pipeline.ArmTemplateId);

            #endregion

            // dependencies
            if(triggerNode.Dependencies != null && triggerNode.Dependencies.Count > 0)
            {
                // The list is created with the trigger as its parent but is appended to
                // TypeProperties once every dependency is built.
                var dependsOn = new TypePropertyList(trigger){ Name = "dependsOn" };
                foreach(var dependency in triggerNode.Dependencies)
                {
                    // Each dependency is an unnamed object holding size and offset, each with its
                    // own default, followed by its type.
                    var dependencyRef = new NestedTypeProperty(dependsOn);
                    dependencyRef.Properties.AddSimple(context, "size", dependency.WindowSize, AstAdfTumblingWindowTriggerDependencyNode.WindowSizeDefaultValue);
                    dependencyRef.Properties.AddSimple(context, "offset", dependency.Offset, AstAdfTumblingWindowTriggerDependencyNode.OffsetDefaultValue);

                    // A self dependency carries only its type. Any other dependency also names the
                    // trigger it waits on through referenceTrigger.
                    if(dependency.IsSelfDependency.ToBoolean())
                    {
                        dependencyRef.Properties.AddSimple(context, "type", "SelfDependencyTumblingWindowTriggerReference", isRequired: true);
                    }
                    else
                    {
                        dependencyRef.Properties.AddSimple(context, "type", "TumblingWindowTriggerDependencyReference", isRequired: true);
                        var referenceBase = new NestedTypeProperty(dependencyRef){ Name = "referenceTrigger" };
                        referenceBase.Properties.AddSimple(context, "type", "TriggerReference", isRequired: true);
                        // The referenced trigger is named by Name, and the next step also links
                        // that same trigger by ArmTemplateId.
                        referenceBase.Properties.AddSimple(context, "referenceName", dependency.DependsOnTrigger.Name, isRequired: true);
                        dependencyRef.Properties.Add(referenceBase);
            #region ArmTemplateDependency for Trigger
            // Registered once per non-self dependency. Two dependencies on the same trigger each
            // call this method.
            trigger.AddArmTemplateDependency(dependency.DependsOnTrigger.ArmTemplateId);

            #endregion

                    }

                    // Dependencies keep the node's order in the emitted list.
                    dependsOn.Properties.Add(dependencyRef);
                }

                trigger.Properties.TypeProperties.Properties.Add(dependsOn);
            }
          
            return trigger;
        } 
         
        }
        #endregion Methods
    }
}
