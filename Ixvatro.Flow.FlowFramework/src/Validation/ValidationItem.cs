/*
 * Holds one build message as plain settable data and formats it as a single line. ToString gives
 * the short form, and ToString(true) adds the severity, the exception text and the recommendation.
 */
using System;
using System.Globalization;
using System.Text;

namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>One message of a build: its severity, text and, where known, the file, position, phase and node it concerns.</summary>
    public class ValidationItem
    {
        public Severity Severity { get; set; }

        public string Message { get; set; }

        public string Recommendation { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// A Line of 0 means no known position, and then neither Line nor Offset is printed.
        /// </summary>
        public int Line { get; set; }

        public int Offset { get; set; }

        public string PhaseName { get; set; }

        public Exception Exception { get; set; }

        public object InvalidItem { get; set; }

        public string PropertyName { get; set; }

        public ValidationCode ValidationCode { get; set; }

        public string ToString(bool includeDetail)
        {
            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(FileName))
            {
                builder.Append(FileName);
                if (Line > 0)
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, "({0},{1})", Line, Offset);
                }

                builder.Append(": ");
            }

            // Info messages carry no label, so they read as the bare message.
            if (includeDetail && Severity != Severity.Info)
            {
                builder.Append(SeverityName(Severity)).Append(": ");
            }

            builder.Append(Message);
            // The exception text is added only when the message does not already contain it; with
            // a null message it is always added.
            if (includeDetail && Exception != null && (Message == null || !Message.Contains(Exception.Message)))
            {
                builder.Append(" (").Append(Exception.Message).Append(")");
            }

            if (includeDetail && !string.IsNullOrEmpty(Recommendation))
            {
                builder.Append(" ").Append(Recommendation);
            }

            return builder.ToString();
        }

        /// <summary>
        /// The short form: the location prefix and the message only, with no severity, exception or
        /// recommendation.
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>One fixed name per level (the enum's names share values, so its own ToString may pick any).</summary>
        private static string SeverityName(Severity severity)
        {
            switch (severity)
            {
                case Severity.Debug:
                    return "Debug";
                case Severity.Warning:
                    return "Warning";
                case Severity.Error:
                    return "Error";
                case Severity.Fail:
                    return "Fatal error";
                default:
                    return severity.ToString();
            }
        }
    }
}
