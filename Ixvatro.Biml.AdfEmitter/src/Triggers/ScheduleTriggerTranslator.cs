/*
 * Builds the emitted model of a schedule trigger. The base trigger from TriggerBaseTranslator gets
 * a recurrence object made of start, end, time zone, interval, frequency and count, and an
 * optional schedule block listing minutes, hours, weekdays, month days and monthly occurrences. A
 * pipeline reference with its parameters is added for each referenced pipeline. Each reference
 * also registers an ARM template dependency on that pipeline.
 */
using System;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.General;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Triggers
{
    internal static class ScheduleTriggerTranslator
    {
        #region Methods

        /// <summary>
        /// The whole build runs inside a logging scope that is disposed on return or on an
        /// exception.
        /// </summary>
        internal static Trigger GetTrigger(IR.Context context, AstAdfScheduleTriggerNode triggerNode)
        {
            using(var logEvent = global::Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(false, "Emit ADF Trigger", nameof(AstAdfScheduleTriggerNode), triggerNode.ScopedName)) {
          
            var trigger = TriggerBaseTranslator.GetTrigger(context, triggerNode);
            // The recurrence is filled completely, including its schedule, before it is appended
            // to the trigger's TypeProperties.
            var recurrence = new NestedTypeProperty(trigger){ Name = "recurrence"};
            // startTime is explicitly marked not required, while frequency is the only recurrence
            // entry marked required.
            recurrence.Properties.AddSimple(context, "startTime", triggerNode.Start, AstAdfScheduleTriggerNode.StartDefaultValue, isRequired: false);
            recurrence.Properties.AddSimple(context, "endTime", triggerNode.End, AstAdfScheduleTriggerNode.EndDefaultValue);
            recurrence.Properties.AddSimple(context, "timeZone", triggerNode.TimeZone, AstAdfScheduleTriggerNode.TimeZoneDefaultValue);
            recurrence.Properties.AddSimple(context, "interval", triggerNode.Interval, AstAdfScheduleTriggerNode.IntervalDefaultValue);
            recurrence.Properties.AddSimple(context, "frequency", triggerNode.Frequency, AstAdfScheduleTriggerNode.FrequencyDefaultValue, isRequired: true);
            recurrence.Properties.AddSimple(context, "count", triggerNode.Count, AstAdfScheduleTriggerNode.CountDefaultValue);

            // Without a schedule node, the recurrence holds only its simple entries.
            if(triggerNode.Schedule != null)
            {
                var schedule = new NestedTypeProperty(recurrence) { Name = "schedule" };
                // Each list is written as its items' ToString text, in node order, and is skipped
                // when empty.
                if(triggerNode.Schedule.Minutes != null && triggerNode.Schedule.Minutes.Count > 0)
                {
                    var minuteSettings = new TypePropertyList(schedule) { Name = "minutes" };
                    foreach(var minute in triggerNode.Schedule.Minutes)
                    {
                        minuteSettings.Properties.Add(new TypeProperty(minuteSettings) { Value = minute.ToString() });
                    }

                    schedule.Properties.Add(minuteSettings);
                }

                // Unlike minutes, weekdays and month days, hours is tested only for a non-zero
                // count, not for null.
                if(triggerNode.Schedule.Hours.Count > 0)
                {
                    var hourSettings = new TypePropertyList(schedule) { Name = "hours" };
                    foreach(var hour in triggerNode.Schedule.Hours)
                    {
                        hourSettings.Properties.Add(new TypeProperty(hourSettings) { Value = hour.ToString() });
                    }

                    schedule.Properties.Add(hourSettings);
                }

                if(triggerNode.Schedule.Weekdays != null && triggerNode.Schedule.Weekdays.Count > 0)
                {
                    var weekDays = new TypePropertyList(schedule) { Name = "weekDays" };
                    foreach(var weekday in triggerNode.Schedule.Weekdays)
                    {
                        weekDays.Properties.Add(new TypeProperty(weekDays) { Value = weekday.ToString() });
                    }

                    schedule.Properties.Add(weekDays);
                }

                if(triggerNode.Schedule.MonthDays != null && triggerNode.Schedule.MonthDays.Count > 0)
                {
                    var monthDays = new TypePropertyList(schedule) { Name = "monthDays" };
                    foreach(var monthDay in triggerNode.Schedule.MonthDays)
                    {
                        monthDays.Properties.Add(new TypeProperty(monthDays) { Value = monthDay.ToString() });
                    }

                    schedule.Properties.Add(monthDays);
                }

                // This collection is added whenever it exists. An empty collection therefore still
                // yields an empty monthlyOccurences list, whereas the other lists are dropped when
                // empty.
                if(triggerNode.Schedule.MonthlyOccurences != null)
                {
                    var monthlyOccurences = new TypePropertyList(schedule) { Name = "monthlyOccurences" };
                    foreach(var occurence in triggerNode.Schedule.MonthlyOccurences)
                    {
                        // Each occurrence becomes an unnamed object with a required day and an
                        // optional occurence value.
                        var monthlyOccurence = new NestedTypeProperty(monthlyOccurences);
                        monthlyOccurence.Properties.AddSimple(context, "day", occurence.Day, AstAdfMonthlyOccurenceNode.DayDefaultValue, isRequired:true);
                        monthlyOccurence.Properties.AddSimple(context, "occurence", occurence.Occurence, AstAdfMonthlyOccurenceNode.OccurenceDefaultValue);

                        monthlyOccurences.Properties.Add(monthlyOccurence);
                    }

                    schedule.Properties.Add(monthlyOccurences);
                }

                recurrence.Properties.Add(schedule);
            }

            trigger.Properties.TypeProperties.Properties.Add(recurrence);

            // Every referenced pipeline gets its own entry in Pipelines, in node order.
            foreach(var pipeline in triggerNode.Pipelines)
            {
                // The outer object is unnamed. It wraps a "pipelineReference" object holding type
                // and referenceName, with the parameters alongside it.
                var pipelineReference = new NestedTypeProperty(trigger.Properties);

                var referenceName = new NestedTypeProperty(pipelineReference) { Name = "pipelineReference" };
                referenceName.Properties.AddSimple(context, "type", "PipelineReference", isRequired: true);              
                // The reference uses the pipeline's Name, not its ARM template name.
                referenceName.Properties.AddSimple(context, "referenceName", pipeline.Pipeline.Name, isRequired: true);                
                pipelineReference.Properties.Add(referenceName);
                pipelineReference.Properties.AddPipelineParametersProperty(context, "parameters", pipeline.Parameters);

                trigger.Properties.Pipelines.Add(pipelineReference);
           #region ArmTemplateDependency for Trigger
            // Each referenced pipeline adds an ARM template dependency through its ArmTemplateId.
            trigger.AddArmTemplateDependency(pipeline.Pipeline.ArmTemplateId);

            #endregion

            }
            
            return trigger;
        } 
         
        }
        #endregion Methods
    }
}
