/*
 * Every Report overload builds a ValidationItem and ends in Report(ValidationItem). That method is
 * the single place that filters, stores, sorts items into Errors or Warnings, and traces them.
 * ValidationItems keeps all accepted items in the order they were reported, including items that
 * go to neither list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>
    /// Collects the messages of a build and hands each to its tracer. Errors counts both Error and
    /// Fail items; warnings are dropped when WarningLevel is 0.
    /// </summary>
    public partial class ValidationReporter
    {
        private readonly List<ValidationItem> _items = new List<ValidationItem>();

        public ValidationReporter(IValidatorTracer tracer, bool traceImmediately)
        {
            Tracer = tracer;
            TraceImmediately = traceImmediately;
            // Defaults to 4; Report checks only whether it is above 0.
            WarningLevel = 4;
            Errors = new List<ValidationItem>();
            Warnings = new List<ValidationItem>();
        }

        /// <summary>A reporter that only collects (no tracer).</summary>
        public ValidationReporter()
            : this(null, false)
        {
        }

        public IValidatorTracer Tracer { get; private set; }

        public bool TraceImmediately { get; private set; }

        public int WarningLevel { get; set; }

        public IList<ValidationItem> Errors { get; private set; }

        public IList<ValidationItem> Warnings { get; private set; }

        public IEnumerable<ValidationItem> ValidationItems
        {
            get { return _items; }
        }

        public bool HasFatalErrors
        {
            // Scans all items on each call, so its cost grows with the number of reports.
            get { return _items.Exists(i => i.Severity == Severity.Fail); }
        }

        public void Report(ValidationItem item)
        {
            // A WarningLevel of 0 or below drops warnings entirely: they reach neither
            // ValidationItems, Warnings nor the tracer.
            if (item.Severity == Severity.Warning && WarningLevel <= 0)
            {
                return;
            }

            _items.Add(item);
            // Every severity at or above Error lands in Errors; any other non-warning severity is
            // stored only in ValidationItems.
            if (item.Severity >= Severity.Error)
            {
                Errors.Add(item);
            }
            else if (item.Severity == Severity.Warning)
            {
                Warnings.Add(item);
            }

            // Without TraceImmediately or a tracer, items are only collected here.
            if (TraceImmediately && Tracer != null)
            {
                Tracer.Trace(item);
            }
        }

        public void Report(Severity severity, string format, params object[] args)
        {
            // With no arguments the format is used verbatim, so a message with braces such as
            // "{x}" is not run through string.Format and cannot throw.
            Report(new ValidationItem { Severity = severity, Message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args) });
        }

        public void Report(object invalidItem, Severity severity, string message, string recommendation)
        {
            Report(new ValidationItem { InvalidItem = invalidItem, Severity = severity, Message = message, Recommendation = recommendation });
        }

        public void Report(string fileName, string phaseName, int line, int offset, Severity severity, Exception exception, string message, string recommendation = null)
        {
            Report(new ValidationItem { FileName = fileName, PhaseName = phaseName, Line = line, Offset = offset, Severity = severity, Exception = exception, Message = message, Recommendation = recommendation });
        }
    }
}
