using System;

namespace Ixvatro.Utility.EventListener
{
    /// <summary>
    /// Hands the events of Source on to Handler without keeping the handler's owner alive: the
    /// owner is held weakly, and once it is collected the listener does nothing.
    /// </summary>
    public class WeakEventListener<TSource, TArgs> where TSource : class where TArgs : EventArgs
    {
        private readonly WeakReference<TSource> _source;
        private readonly WeakReference<EventHandler<TArgs>> _handler;
        private readonly object _handlerTarget;
        private Delegate _forwarder;

        public WeakEventListener(TSource source, EventHandler<TArgs> handler)
        {
            _source = new WeakReference<TSource>(source);
            _handler = new WeakReference<EventHandler<TArgs>>(handler);
            // A handler without a target (static) is kept strongly: nothing owns it.
            _handlerTarget = handler.Target == null ? handler : null;
        }

        public TSource Source
        {
            get { return _source.TryGetTarget(out var source) ? source : null; }
        }

        public EventHandler<TArgs> Handler
        {
            get { return _handler.TryGetTarget(out var handler) ? handler : null; }
        }

        public void OnEvent(object sender, TArgs e)
        {
            Handler?.Invoke(sender, e);
        }

        /// <summary>The one delegate of the event's handler type that forwards to OnEvent (the same instance for adding and removing).</summary>
        public Delegate GetHandler(Type eventHandlerType)
        {
            if (_forwarder == null || _forwarder.GetType() != eventHandlerType)
            {
                _forwarder = Delegate.CreateDelegate(eventHandlerType, this, GetType().GetMethod("OnEvent"));
            }

            return _forwarder;
        }
    }
}
