// Stand-in for MvvmCross.Plugins.Messenger.IMvxMessenger / MvxMessengerHub: publish/subscribe by message type, delivered on the
// publishing thread; weak subscriptions (the default) end when the delegate's target is collected
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugins.Messenger
{
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak,
            string tag = null) where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        // Per message type: subscription id -> delivery (false once the weak target is gone).
        readonly Dictionary<Type, Dictionary<Guid, Func<object, bool>>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Func<object, bool>>>();

        /// <summary>
        /// The tag is ignored here; the MvvmCross hub keeps it with each subscription so that
        /// subscriptions can be counted per tag.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak,
            string tag = null) where TMessage : MvxMessage
        {
            Func<object, bool> deliver;
            if (reference == MvxReference.Strong || deliveryAction.Target == null)
                deliver = m =>
                {
                    deliveryAction((TMessage)m);
                    return true;
                };
            else
            {
                var target = new WeakReference(deliveryAction.Target);
                var method = deliveryAction.Method;
                deliver = m =>
                {
                    var alive = target.Target;
                    if (alive == null)
                        return false;
                    ((Action<TMessage>)Delegate.CreateDelegate(typeof(Action<TMessage>), alive, method))((TMessage)m);
                    return true;
                };
            }
            var id = Guid.NewGuid();
            // No subscriber-change message is published when a subscription is added or removed,
            // unlike the MvvmCross hub, which publishes one each time.
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var ofType))
                    _subscriptions[typeof(TMessage)] = ofType = new Dictionary<Guid, Func<object, bool>>();
                ofType[id] = deliver;
            }
            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id), deliveryAction);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage => Remove(typeof(TMessage), token.Id);

        void Remove(Type messageType, Guid id)
        {
            lock (_subscriptions)
                if (_subscriptions.TryGetValue(messageType, out var ofType))
                    ofType.Remove(id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<KeyValuePair<Guid, Func<object, bool>>> targets;
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var ofType))
                    return;
                targets = ofType.ToList();
            }
            foreach (var subscription in targets)
                if (!subscription.Value(message))
                    Remove(typeof(TMessage), subscription.Key);
        }
    }
}
