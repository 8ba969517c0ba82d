using System;
using System.Diagnostics;
using System.Globalization;

namespace Ixvatro.Utility.Logging
{
    /// <summary>
    /// Writes timed log events to System.Diagnostics.Trace (add a listener to collect them) while
    /// IsEnabled is set; when disabled, events are still returned but nothing is written.
    /// </summary>
    public class LoggingManager
    {
        private static readonly LoggingManager _defaultLoggingManager = new LoggingManager();

        public bool IsEnabled { get; set; }

        public static LoggingManager GetDefaultLoggingManager()
        {
            return _defaultLoggingManager;
        }

        /// <summary>
        /// Starts an event on the default manager. With writeStart, a start line is written at once;
        /// otherwise only the end line, with the elapsed time, is written by LogEnd or Dispose.
        /// </summary>
        public static LogEvent TryDefaultLogStart(bool writeStart, string name, params string[] details)
        {
            var logEvent = new LogEvent(_defaultLoggingManager, name, details);
            if (writeStart)
            {
                _defaultLoggingManager.Write("Start", name, logEvent.Details);
            }

            return logEvent;
        }

        public static LogEvent TryDefaultLogStart(string name, params string[] details)
        {
            return TryDefaultLogStart(false, name, details);
        }

        public static void TryDefaultLogEnd(string name)
        {
            _defaultLoggingManager.Write("End", name, string.Empty);
        }

        internal void Write(string kind, string name, string text)
        {
            if (IsEnabled)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:O} {1} {2}: {3}", DateTime.Now, kind, name, text));
            }
        }
    }
}
