using System.Globalization;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Biml.SsasTabularEmitter
{
    /// <summary>The report form the phase and the translators use: the reporting phase, a severity and a message format.</summary>
    internal static class ValidationReporterExtensions
    {
        public static void Report(this ValidationReporter validationReporter, string phaseName, Severity severity, string format, params object[] args)
        {
            validationReporter.Report(new ValidationItem
            {
                PhaseName = phaseName,
                Severity = severity,
                Message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args),
            });
        }
    }
}
