// Stand-in for the messenger script that the scripts broadcast through, which is not in this
// project: written from its callers. A broadcast calls every listener added under its name with
// its arguments, and does nothing where there is none.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public static class Messenger {
    private static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }

    public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }

    public static void Broadcast(string eventType) { (Get(eventType) as Callback)?.Invoke(); }
    public static void Broadcast<T>(string eventType, T arg1) { (Get(eventType) as Callback<T>)?.Invoke(arg1); }
    public static void Broadcast<T, U>(string eventType, T arg1, U arg2) { (Get(eventType) as Callback<T, U>)?.Invoke(arg1, arg2); }

    private static void Add(string eventType, Delegate handler) {
        listeners[eventType] = Delegate.Combine(Get(eventType), handler);
    }

    private static void Remove(string eventType, Delegate handler) {
        listeners[eventType] = Delegate.Remove(Get(eventType), handler);
    }

    private static Delegate Get(string eventType) {
        listeners.TryGetValue(eventType, out Delegate handler);
        return handler;
    }
}
