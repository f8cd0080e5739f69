/*
 * Keeps one MyEvent per event name in a static dictionary, creating it on the first StartListening
 * for that name. TriggerEvent passes the object and parameter to every listener of that name. It
 * does nothing when no one has listened to the name. No listener is ever removed, so listeners
 * stay registered for the life of the process.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public static class EventManager
{
    static readonly Dictionary<string, MyEvent> events = new Dictionary<string, MyEvent>();

    public static void StartListening(string eventName, UnityAction<GameObject, string> listener)
    {
        if (!events.TryGetValue(eventName, out MyEvent myEvent))
        {
            myEvent = new MyEvent();
            events.Add(eventName, myEvent);
        }

        myEvent.AddListener(listener);
    }

    public static void TriggerEvent(string eventName, GameObject obj, string param)
    {
        if (events.TryGetValue(eventName, out MyEvent myEvent))
        {
            myEvent.Invoke(obj, param);
        }
    }
}
