// Stand-in for MvvmCross.Plugin.Messenger: publish/subscribe; subscribers are kept (strong references) until they unsubscribe.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>
    /// MvvmCross's Subscribe keeps a weak reference by default, so a subscription also ends when
    /// its token is garbage collected. In this stub only Dispose or Unsubscribe ends it.
    /// </summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _unsubscribe;

        public MvxSubscriptionToken(Guid id, Action unsubscribe)
        {
            Id = id;
            _unsubscribe = unsubscribe;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            _unsubscribe?.Invoke();
        }
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, Dictionary<Guid, Action<MvxMessage>>> _subscriptions =
            new Dictionary<Type, Dictionary<Guid, Action<MvxMessage>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            if (deliveryAction == null)
            {
                throw new ArgumentNullException(nameof(deliveryAction));
            }

            var id = Guid.NewGuid();
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var subscribers))
                {
                    subscribers = new Dictionary<Guid, Action<MvxMessage>>();
                    _subscriptions[typeof(TMessage)] = subscribers;
                }

                subscribers[id] = message => deliveryAction((TMessage)message);
            }

            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id));
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            if (subscriptionToken != null)
            {
                Remove(typeof(TMessage), subscriptionToken.Id);
            }
        }

        /// <summary>
        /// Delivers the message to every subscriber of its type
        /// </summary>
        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            List<Action<MvxMessage>> deliveryActions;
            lock (_lock)
            {
                // This stub looks up subscribers by the message's runtime type. MvvmCross uses
                // TMessage, and falls back to the runtime type only when TMessage is MvxMessage
                // itself.
                if (!_subscriptions.TryGetValue(message.GetType(), out var subscribers))
                {
                    return;
                }

                deliveryActions = subscribers.Values.ToList();
            }

            foreach (var deliveryAction in deliveryActions)
            {
                deliveryAction(message);
            }
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var subscribers))
                {
                    subscribers.Remove(id);
                }
            }
        }
    }
}
