using System;
using TinyMessenger;

/// <summary>
/// The game's one message hub: every publisher and subscriber goes through it.
/// </summary>
public static class MessageHub
{
	static readonly TinyMessengerHub hub = new TinyMessengerHub();

	public static TinyMessageSubscriptionToken Subscribe<T>(Action<T> deliveryAction) where T : class, ITinyMessage
	{
		return hub.Subscribe(deliveryAction);
	}

	public static void Unsubscribe<T>(TinyMessageSubscriptionToken token) where T : class, ITinyMessage
	{
		hub.Unsubscribe<T>(token);
	}

	public static void Publish<T>(T message) where T : class, ITinyMessage
	{
		hub.Publish(message);
	}
}
