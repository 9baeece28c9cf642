/*
 * Holds one multicast delegate per message: AddListener combines a listener onto it, and
 * RemoveListener takes one off and drops the entry once none is left.
 */
using System;
using System.Collections.Generic;

public enum EMessenger
{
	ShowMessageBox,
}

/// <summary>
/// A table of listeners keyed by message.
/// </summary>
public static class SNMessenger
{
	static Dictionary<EMessenger, Delegate> mListeners = new Dictionary<EMessenger, Delegate>();

	public static void AddListener<T, U, V>(EMessenger message, Action<T, U, V> listener)
	{
		Delegate listeners;
		// For a new message, TryGetValue leaves listeners null, and combining null with the
		// listener gives the listener alone.
		mListeners.TryGetValue(message, out listeners);
		mListeners[message] = Delegate.Combine(listeners, listener);
	}

	public static void RemoveListener<T, U, V>(EMessenger message, Action<T, U, V> listener)
	{
		Delegate listeners;
		if (mListeners.TryGetValue(message, out listeners))
		{
			listeners = Delegate.Remove(listeners, listener);
			if (listeners == null)
				mListeners.Remove(message);
			else
				mListeners[message] = listeners;
		}
	}
}
