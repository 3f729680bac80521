// Stand-in for the community "Messenger" event hub: listeners keyed by event name, one signature
// per event.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V, X>(T arg1, U arg2, V arg3, X arg4);

/// <summary>
/// Listeners can't be removed here, unlike the community version's RemoveListener; only the engine
/// reset clears them.
/// </summary>
public static class Messenger
{
    private static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

    static Messenger()
    {
        StandIn.Engine.Resetting += listeners.Clear;
    }

    public static void AddListener(string eventType, Callback handler) => Add(eventType, handler);

    public static void AddListener<T>(string eventType, Callback<T> handler) => Add(eventType, handler);

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) => Add(eventType, handler);

    public static void AddListener<T, U, V, X>(string eventType, Callback<T, U, V, X> handler) => Add(eventType, handler);

    public static void Broadcast(string eventType) => Get<Callback>(eventType)?.Invoke();

    public static void Broadcast<T>(string eventType, T arg1) => Get<Callback<T>>(eventType)?.Invoke(arg1);

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Get<Callback<T, U>>(eventType)?.Invoke(arg1, arg2);
    }

    public static void Broadcast<T, U, V, X>(string eventType, T arg1, U arg2, V arg3, X arg4)
    {
        Get<Callback<T, U, V, X>>(eventType)?.Invoke(arg1, arg2, arg3, arg4);
    }

    private static void Add(string eventType, Delegate handler)
    {
        listeners.TryGetValue(eventType, out Delegate existing);
        if (existing != null && existing.GetType() != handler.GetType())
        {
            throw new InvalidOperationException(string.Format(
                "Messenger: cannot add a {0} listener to \"{1}\", whose listeners are {2}.", handler.GetType(), eventType, existing.GetType()));
        }
        listeners[eventType] = Delegate.Combine(existing, handler);
    }

    private static T Get<T>(string eventType) where T : Delegate
    {
        if (!listeners.TryGetValue(eventType, out Delegate existing))
        {
            return null;
        }
        return existing as T ?? throw new InvalidOperationException(string.Format(
            "Messenger: \"{0}\" was broadcast as {1}, but its listeners are {2}.", eventType, typeof(T), existing.GetType()));
    }
}
