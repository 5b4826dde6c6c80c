// Stand-in for MvvmCross.Platform.WeakSubscription: CollectionChanged subscription holding the handler's target weakly
using System;
using System.Collections.Specialized;
using System.Reflection;

namespace MvvmCross.Platform.WeakSubscription
{
    public static class MvxWeakSubscriptionExtensionMethods
    {
        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source,
            EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
            => new MvxNotifyCollectionChangedEventSubscription(source, eventHandler);
    }

    public class MvxNotifyCollectionChangedEventSubscription : IDisposable
    {
        /// <summary>
        /// The source is held strongly here, whereas the MvvmCross weak subscription also keeps
        /// only a weak reference to its source.
        /// </summary>
        readonly INotifyCollectionChanged _source;
        readonly WeakReference _target;
        readonly MethodInfo _method;
        readonly EventHandler<NotifyCollectionChangedEventArgs> _staticHandler;

        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source,
            EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
        {
            _source = source;
            if (eventHandler.Target == null)
                _staticHandler = eventHandler;
            else
            {
                _target = new WeakReference(eventHandler.Target);
                _method = eventHandler.Method;
            }
            _source.CollectionChanged += OnCollectionChanged;
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_staticHandler != null)
            {
                _staticHandler(sender, e);
                return;
            }
            var target = _target.Target;
            if (target == null)
            {
                Dispose();
                return;
            }
            ((EventHandler<NotifyCollectionChangedEventArgs>)Delegate.CreateDelegate(
                typeof(EventHandler<NotifyCollectionChangedEventArgs>), target, _method))(sender, e);
        }

        public void Dispose() => _source.CollectionChanged -= OnCollectionChanged;
    }
}
