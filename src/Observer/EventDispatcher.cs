using System;
using System.Collections.Generic;

namespace Observer
{
    /// <summary>
    /// Maps each EventID to its listeners. It lives in the scene, so a scene load drops the old
    /// scene's listeners with it.
    /// </summary>
    public class EventDispatcher : Singleton<EventDispatcher>
    {
        Dictionary<EventID, Action<object>> listeners = new Dictionary<EventID, Action<object>>();

        public void RegisterListener(EventID eventID, Action<object> callback)
        {
            listeners.TryGetValue(eventID, out Action<object> current);
            listeners[eventID] = current + callback;
        }

        public void PostEvent(EventID eventID, object param)
        {
            if (listeners.TryGetValue(eventID, out Action<object> callbacks) && callbacks != null)
            {
                callbacks(param);
            }
        }

        public void RemoveListener(EventID eventID, Action<object> callback)
        {
            if (listeners.TryGetValue(eventID, out Action<object> current))
            {
                listeners[eventID] = current - callback;
            }
        }
    }
}
