/*
 * Offers one shared ChangedEventManager for each change event name, each held in a static field
 * for the whole process. AddListener and RemoveListener both go through Hook. Hook finds the
 * source type's public instance event of that name by reflection, asks the weak listener for a
 * delegate of the event's handler type, and attaches or detaches it. A source of any type can be
 * passed, since only its event name matters.
 */
using System;
using System.Reflection;
using Ixvatro.Utility.EventListener;

namespace Ixvatro.Flow.FlowFramework
{
    /// <summary>
    /// Weak subscriptions to the change events of files and items: each manager hooks a listener to
    /// the source's public event of its name, so the source does not keep the listener's owner alive.
    /// </summary>
    public static class EventManager
    {
        /// <summary>
        /// Names are matched exactly and case-sensitively against the source's events, so a source
        /// whose event has another name is simply skipped.
        /// </summary>
        private static readonly ChangedEventManager _parseable = new ChangedEventManager("ParseableChanged");
        private static readonly ChangedEventManager _parsePending = new ChangedEventManager("ParsePendingChanged");
        private static readonly ChangedEventManager _fromTemplate = new ChangedEventManager("FromTemplateChanged");
        private static readonly ChangedEventManager _scopeBoundary = new ChangedEventManager("ScopeBoundaryChanged");
        private static readonly ChangedEventManager _scopedName = new ChangedEventManager("ScopedNameChanged");

        public static ChangedEventManager ParseableChangedEventManager
        {
            get { return _parseable; }
        }

        public static ChangedEventManager ParsePendingChangedEventManager
        {
            get { return _parsePending; }
        }

        public static ChangedEventManager FromTemplateChangedEventManager
        {
            get { return _fromTemplate; }
        }

        public static ChangedEventManager ScopeBoundaryChangedEventManager
        {
            get { return _scopeBoundary; }
        }

        public static ChangedEventManager ScopedNameChangedEventManager
        {
            get { return _scopedName; }
        }

        public class ChangedEventManager
        {
            public ChangedEventManager(string eventName)
            {
                EventName = eventName;
            }

            public string EventName { get; private set; }

            public void AddListener<TSource, TArgs>(TSource source, WeakEventListener<TSource, TArgs> listener) where TSource : class where TArgs : EventArgs
            {
                Hook(source, listener, true);
            }

            public void RemoveListener<TSource, TArgs>(TSource source, WeakEventListener<TSource, TArgs> listener) where TSource : class where TArgs : EventArgs
            {
                Hook(source, listener, false);
            }

            /// <summary>Adds or removes the listener on the source's event; a source without the event is left alone.</summary>
            private void Hook<TSource, TArgs>(TSource source, WeakEventListener<TSource, TArgs> listener, bool add) where TSource : class where TArgs : EventArgs
            {
                // A null source yields a null eventInfo through the null-conditional and is
                // skipped like a source that lacks the event.
                var eventInfo = source?.GetType().GetEvent(EventName, BindingFlags.Instance | BindingFlags.Public);
                if (eventInfo == null)
                {
                    return;
                }

                // Removal takes off only a delegate equal to one added earlier, so RemoveListener
                // undoes AddListener when GetHandler returns equal delegates for the same handler
                // type.
                var handler = listener.GetHandler(eventInfo.EventHandlerType);
                if (add)
                {
                    eventInfo.AddEventHandler(source, handler);
                }
                else
                {
                    eventInfo.RemoveEventHandler(source, handler);
                }
            }
        }
    }
}
