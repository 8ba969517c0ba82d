using System;
using System.Diagnostics;

namespace Ixvatro.Utility.Logging
{
    /// <summary>
    /// One timed log event; ending it (LogEnd or Dispose, once) writes its name, details and
    /// elapsed time.
    /// </summary>
    public class LogEvent : IDisposable
    {
        private readonly LoggingManager _manager;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
        private bool _ended;

        internal LogEvent(LoggingManager manager, string name, string[] details)
        {
            _manager = manager;
            Name = name;
            Details = details == null ? string.Empty : string.Join(" ", details);
        }

        public string Name { get; private set; }

        public string Details { get; private set; }

        public void Dispose()
        {
            if (!_ended)
            {
                _ended = true;
                _manager.Write("End", Name, Details + " (" + _stopwatch.ElapsedMilliseconds + " ms)");
            }
        }
    }

    public static class LogEventExtensions
    {
        /// <summary>
        /// Ends the event; a null event (logging never started) is ignored.
        /// </summary>
        public static void LogEnd(this LogEvent logEvent)
        {
            logEvent?.Dispose();
        }
    }
}
