/*
 * Keeps one delegate per event name, plus the checks run around adding, removing and broadcasting.
 * Adding creates an empty entry, removing needs the entry to exist, and an entry whose delegate
 * has become null is dropped. Broadcasting throws only in REQUIRE_LISTENER mode when the name has
 * no entry.
 */
using System;
using System.Collections.Generic;

// Shared table and checks behind Messenger, Messenger<T>, Messenger<T,U> and Messenger<T,U,V>.
internal static class MessengerInternal
{
    public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    /// <summary>
    /// By default, broadcasting a name that has no listeners is allowed.
    /// </summary>
    public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

    public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
    {
        if (!eventTable.ContainsKey(eventType)) eventTable.Add(eventType, null);
    }

    public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
    {
        if (!eventTable.ContainsKey(eventType))
            throw new InvalidOperationException(string.Format("Removing a listener of \"{0}\", which has no listeners.", eventType));
    }

    public static void OnListenerRemoved(string eventType)
    {
        // The entry must still exist here, because the indexer throws if it has already been
        // removed.
        if (eventTable[eventType] == null) eventTable.Remove(eventType);
    }

    public static void OnBroadcasting(string eventType, MessengerMode mode)
    {
        if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
            throw new InvalidOperationException(string.Format("Broadcasting \"{0}\", which has no listener.", eventType));
    }

    public static Exception CreateBroadcastSignatureException(string eventType)
    {
        return new InvalidOperationException(string.Format("Broadcasting \"{0}\" with a signature its listeners do not have.", eventType));
    }
}
