// Stands in for TinyMessenger: messages, and a hub that delivers a published message at once to every
// subscriber of its type.
using System;
using System.Collections.Generic;

namespace TinyMessenger
{
	public interface ITinyMessage
	{
	}

	public abstract class TinyMessageBase : ITinyMessage
	{
		public TinyMessageBase(object sender) { }
	}

	public sealed class TinyMessageSubscriptionToken
	{
	}

	public sealed class TinyMessengerHub
	{
		readonly List<KeyValuePair<TinyMessageSubscriptionToken, Delegate>> subscriptions = new List<KeyValuePair<TinyMessageSubscriptionToken, Delegate>>();

		public TinyMessageSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : class, ITinyMessage
		{
			TinyMessageSubscriptionToken token = new TinyMessageSubscriptionToken();
			subscriptions.Add(new KeyValuePair<TinyMessageSubscriptionToken, Delegate>(token, deliveryAction));
			return token;
		}

		public void Unsubscribe<TMessage>(TinyMessageSubscriptionToken token) where TMessage : class, ITinyMessage
		{
			subscriptions.RemoveAll(s => s.Key == token);
		}

		// Delivers to a copy of the list, so a subscriber may subscribe or unsubscribe while it is called.
		public void Publish<TMessage>(TMessage message) where TMessage : class, ITinyMessage
		{
			foreach (KeyValuePair<TinyMessageSubscriptionToken, Delegate> s in subscriptions.ToArray())
			{
				Action<TMessage> action = s.Value as Action<TMessage>;
				if (action != null) action(message);
			}
		}
	}
}
