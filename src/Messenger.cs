/*
 * A string-keyed event bus with one static class for each listener arity from zero to three. Every
 * class works on the same MessengerInternal.eventTable, which stores one combined delegate per
 * event name. AddListener and RemoveListener call the MessengerInternal hooks and then combine the
 * handler into, or subtract it from, the stored delegate. Broadcast calls the stored delegate
 * synchronously, with listeners running in the order they were added. It throws the signature
 * exception when the stored delegate has a different parameter list.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
	/// <summary>
	/// The entry is read with the dictionary indexer, which throws KeyNotFoundException for an
	/// absent key, so this relies on OnListenerAdding leaving an entry in place. A stored delegate
	/// of another type makes the cast throw InvalidCastException.
	/// </summary>
	public static void AddListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		// A null entry plus a handler yields just that handler. Adding the same handler twice
		// makes it run twice per broadcast.
		eventTable[eventType] = (Callback)eventTable[eventType] + handler;
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		// Subtraction removes the last added occurrence of the handler, and leaves the delegate
		// unchanged when that handler is absent.
		eventTable[eventType] = (Callback)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	public static void Broadcast(string eventType)
	{
		// Broadcasting uses MessengerInternal.DEFAULT_MODE, which is passed to OnBroadcasting
		// along with the event name.
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		System.Delegate d;
		// With no entry, nothing is called (the entry goes with its last listener). A stored
		// delegate of another type fails the as cast and throws.
		if (eventTable.TryGetValue(eventType, out d) == true) {
			Callback callback = d as Callback;

			if (callback == null) {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			} else
				callback();
		}
	}

	/// <summary>
	/// Every Messenger class, including each closed generic such as Messenger&lt;int&gt; and
	/// Messenger&lt;string&gt;, holds this same dictionary. So one event name maps to one delegate
	/// type across all arities and argument types.
	/// </summary>
	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
}

public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		// Same flow as the parameterless class. T has to match the type used by the event's
		// existing listeners, or the cast throws.
		eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	public static void Broadcast(string eventType, T arg1)
	{
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		System.Delegate d;
		if (eventTable.TryGetValue(eventType, out d) == true) {
			// A listener registered as Callback<string> makes a broadcast through Messenger<int>
			// fail this cast and throw.
			Callback<T> callback = d as Callback<T>;

			if (callback == null) {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			} else
				callback(arg1);
		}
	}

	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
}

public static class Messenger<T, U>
{
	public static void AddListener(string eventType, Callback<T, U> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
	}

	public static void RemoveListener(string eventType, Callback<T, U> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	public static void Broadcast(string eventType, T arg1, U arg2)
	{
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		System.Delegate d;
		if (eventTable.TryGetValue(eventType, out d) == true) {
			Callback<T, U> callback = d as Callback<T, U>;

			if (callback == null) {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			} else
				callback(arg1, arg2);
		}
	}

	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
}

public static class Messenger<T, U, V>
{
	public static void AddListener(string eventType, Callback<T, U, V> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
	}

	public static void RemoveListener(string eventType, Callback<T, U, V> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
	{
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		System.Delegate d;
		if (eventTable.TryGetValue(eventType, out d) == true) {
			Callback<T, U, V> callback = d as Callback<T, U, V>;

			if (callback == null) {
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			} else
				callback(arg1, arg2, arg3);
		}
	}

	private static Dictionary<string, System.Delegate> eventTable = MessengerInternal.eventTable;
}
