/*
 * Builds the emitted model of an event-based storage trigger. TriggerBaseTranslator supplies the
 * trigger object, and this code appends the scope, the blob path filters and an events list to its
 * TypeProperties. EventTypeToString turns each event enum value into the storage event type name
 * written into that list.
 */
using System;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.General;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Triggers
{
    internal class EventBasedTriggerTranslator
    {
        #region Methods

        /// <summary>
        /// The using block disposes the log event when the finished trigger is returned, and also
        /// if an exception escapes the translation.
        /// </summary>
        internal static Trigger GetTrigger(IR.Context context, AstAdfEventBasedTriggerNode triggerNode)
        { using(var logEvent = global::Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Trigger", nameof(AstAdfEventBasedTriggerNode), triggerNode.ScopedName)) {
          
            // Everything after this line only adds to the TypeProperties of the trigger that the
            // base translator returns.
            var trigger = TriggerBaseTranslator.GetTrigger(context, triggerNode);
            // Of these three entries, only scope is flagged as required. Each blob path filter is
            // passed along with its own declared default.
            trigger.Properties.TypeProperties.AddSimple(context, "scope", triggerNode.Scope, AstAdfEventBasedTriggerNode.ScopeDefaultValue, isRequired: true);
            trigger.Properties.TypeProperties.AddSimple(context, "blobPathBeginsWith", triggerNode.StartsWith, AstAdfEventBasedTriggerNode.StartsWithDefaultValue);
            trigger.Properties.TypeProperties.AddSimple(context, "blobPathEndsWith", triggerNode.EndsWith, AstAdfEventBasedTriggerNode.EndsWithDefaultValue);
            // The events list goes into the type properties as "events".
            var eventsModel = new TypePropertyList(trigger.Properties.TypeProperties) { Name = "events" };
            // Event names are appended in the node's order. If the collection is empty, an empty
            // events list is still added.
            foreach(var adfEventTypeEnum in triggerNode.Events)
            {
                eventsModel.Properties.Add(new TypeProperty(eventsModel){ Value = EventTypeToString(adfEventTypeEnum) });
            }

            trigger.Properties.TypeProperties.Properties.Add(eventsModel);

            return trigger;
        } 
         
        }

        /// <summary>
        /// Only BlobCreated and BlobDeleted have a name. Any other value falls through to
        /// string.Empty, and that value is added to the events list like a real name.
        /// </summary>
        private static string EventTypeToString(AdfEventTriggerEventType eventEnum)
        {
            switch (eventEnum)
            {
                case AdfEventTriggerEventType.BlobCreated:
                {
                    return "Microsoft.Storage.BlobCreated";
                }
                case AdfEventTriggerEventType.BlobDeleted:
                {
                    return "Microsoft.Storage.BlobDeleted";
                }
            }

            return string.Empty;
        }
        #endregion Methods
    }
}
