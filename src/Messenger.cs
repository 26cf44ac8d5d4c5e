using System.Collections.Generic;

public delegate void Callback<T>(T Arg);

/// <summary>
/// Sends a message with one argument to every listener added for its type, in the order they
/// were added.
/// </summary>
public static class Messenger<T>
{
	private static Dictionary<MessengerMessageType, Callback<T>> Listeners = new Dictionary<MessengerMessageType, Callback<T>>();

	public static void AddListener(MessengerMessageType Type, Callback<T> Handler)
	{
		Callback<T> Existing;
		Listeners.TryGetValue(Type, out Existing);
		Listeners[Type] = Existing + Handler;
	}

	public static void RemoveListener(MessengerMessageType Type, Callback<T> Handler)
	{
		Callback<T> Existing;
		if (Listeners.TryGetValue(Type, out Existing))
		{
			Listeners[Type] = Existing - Handler;
		}
	}

	public static void Broadcast(MessengerMessageType Type, T Arg)
	{
		Callback<T> Existing;
		if (Listeners.TryGetValue(Type, out Existing) && (Existing != null))
		{
			Existing(Arg);
		}
	}
}
