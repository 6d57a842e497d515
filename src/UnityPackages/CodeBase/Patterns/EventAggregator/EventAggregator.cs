/*
 * Routes messages by their generic type T. Subscribe appends a handler to that type's list,
 * Unsubscribe drops it, and Post calls the list in order with the sender and the message. Handlers
 * are keyed by the exact T, so a handler subscribed for a base type gets nothing from a post made
 * with a derived T.
 */
using System;
using System.Collections.Generic;

namespace UnityPackages.CodeBase.Patterns.EventAggregator
{
    /// <summary>
    /// Hands each posted event to the handlers subscribed to its type, with its sender.
    /// </summary>
    public static class EventAggregator
    {
        private static readonly Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();

        public static void Subscribe<T>(Action<object, T> handler)
        {
            if (!handlers.TryGetValue(typeof(T), out List<Delegate> list))
                handlers[typeof(T)] = list = new List<Delegate>();
            list.Add(handler);
        }

        public static void Unsubscribe<T>(Action<object, T> handler)
        {
            if (handlers.TryGetValue(typeof(T), out List<Delegate> list))
                list.Remove(handler);
        }

        public static void Post<T>(object sender, T message)
        {
            if (!handlers.TryGetValue(typeof(T), out List<Delegate> list))
                return;
            // Loops over a copy, so a handler that unsubscribes or subscribes during the post does
            // not break the loop for the others.
            foreach (Action<object, T> handler in list.ToArray())
                handler(sender, message);
        }
    }
}
