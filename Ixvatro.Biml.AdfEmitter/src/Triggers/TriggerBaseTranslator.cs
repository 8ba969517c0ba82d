/*
 * Turns trigger nodes into Trigger objects. Translate picks a per-kind translator by the node's
 * runtime type, and GetTrigger builds the common trigger shell: names, type, raw JSON and
 * annotations.
 */
using System;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Triggers
{
    internal static class TriggerBaseTranslator
    {
        internal static Trigger GetTrigger(Context context, AstAdfTriggerBaseNode triggerNode)
        {
            // The trigger gets no parent. The properties and type properties below are created
            // with their owning objects as parents, in this order.
            Trigger trigger = new Trigger(null);

            // The ARM template name is used only when emitting an ARM template. RawName always
            // keeps the node name with trailing whitespace trimmed.
            trigger.Name = context.EmitArmTemplate ? triggerNode.ArmTemplateName : triggerNode.Name.TrimEnd();
            trigger.RawName = triggerNode.Name.TrimEnd();
            trigger.Properties = new TriggerProperties(trigger);
            // The type text is looked up under "<runtime type name>_Type", for example
            // "AstAdfScheduleTriggerNode_Type".
            trigger.Properties.Type = context.VersionResource.GetString(triggerNode.GetType().Name + "_Type");
            trigger.Properties.RawJsonProperties = triggerNode.RawJsonProperties;
            trigger.Properties.RawJsonTypeProperties = triggerNode.RawJsonTypeProperties;
            trigger.Properties.TypeProperties = new TypeProperties(trigger.Properties);

            foreach (string annotationText in triggerNode.AdfAnnotations)
            {
                TypeProperty typeProperty = new TypeProperty(trigger.Properties) { Value = annotationText };
                trigger.Properties.Annotations.Add(typeProperty);
            }

            return trigger;
        }

        /// <summary>
        /// The checks run in order and the first matching kind wins. A node of any other kind ends
        /// in NotSupportedException naming its type.
        /// </summary>
        internal static Trigger Translate(Context context, AstAdfTriggerBaseNode triggerNode)
        {
            if (triggerNode is AstAdfEventBasedTriggerNode eventBasedTriggerNode)
            {
                return EventBasedTriggerTranslator.GetTrigger(context, eventBasedTriggerNode);
            }

            if (triggerNode is AstAdfScheduleTriggerNode scheduleTriggerNode)
            {
                return ScheduleTriggerTranslator.GetTrigger(context, scheduleTriggerNode);
            }

            if (triggerNode is AstAdfTumblingWindowTriggerNode tumblingWindowTriggerNode)
            {
                return TumblingWindowTriggerTranslator.GetTrigger(context, tumblingWindowTriggerNode);
            }

            // A null node matches none of the type patterns above, so it reaches this check and
            // raises ArgumentException.
            if (triggerNode is null)
            {
                throw new ArgumentException("Cannot be null", nameof(triggerNode));
            }

            throw new NotSupportedException($"There is no translator for the trigger type: {triggerNode.GetType().Name}");
        }
    }
}
