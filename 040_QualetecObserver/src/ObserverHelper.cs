using System;
using System.Collections.Generic;

namespace Qualetec.Observer
{
    /// <summary>
    /// Hands out one shared instance of each event type, so publishers and subscribers of the
    /// same event class meet on it.
    /// </summary>
    public static class ObserverHelper
    {
        private static readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public static TEvent GetEvent<TEvent>() where TEvent : class, new()
        {
            lock (_events)
            {
                object compositeEvent;
                if (!_events.TryGetValue(typeof(TEvent), out compositeEvent))
                {
                    compositeEvent = new TEvent();
                    _events.Add(typeof(TEvent), compositeEvent);
                }
                return (TEvent)compositeEvent;
            }
        }
    }
}
