// Stand-in for MvvmCross.Plugins.Messenger.MvxMessage / MvxReference / MvxSubscriptionToken
using System;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        /// <summary>
        /// A null sender is accepted here; the MvvmCross message constructor throws
        /// ArgumentNullException for it.
        /// </summary>
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    // Keeps the subscribed delegate alive while the token lives; disposing unsubscribes.
    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _disposeMe;
        readonly object _dependentObject;

        public MvxSubscriptionToken(Guid id, Action disposeMe, object dependentObject)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObject = dependentObject;
        }

        public Guid Id { get; }

        public void Dispose() => _disposeMe();
    }
}
