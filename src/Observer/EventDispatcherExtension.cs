/*
 * Lets any MonoBehaviour register, remove or post events through the single shared EventDispatcher
 * instance. The MonoBehaviour argument is never used, so every caller works on that one
 * dispatcher.
 */
using System;
using UnityEngine;

namespace Observer
{
    public static class EventDispatcherExtension 
    {
        public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(eventID, callback);
        }

        public static void PostEvent(this MonoBehaviour listener, EventID eventID, object param)
        {
            EventDispatcher.Instance.PostEvent(eventID, param);
        }

        /// <summary>
        /// Posts with a null payload, so a listener that casts its parameter receives null.
        /// </summary>
        public static void PostEvent(this MonoBehaviour sender, EventID eventID)
        {
            EventDispatcher.Instance.PostEvent(eventID, null);
        }

        public static void RemoveListener(this MonoBehaviour listener, EventID eventID, Action<object> callback)
        {
            EventDispatcher.Instance.RemoveListener(eventID, callback);
        }
    }
}
