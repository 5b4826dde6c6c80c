// Stand-in for Firebase.Messaging of the Xamarin Firebase bindings: topic subscriptions are kept and shown; messages are delivered by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        readonly HashSet<string> _topics = new HashSet<string>();

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public IReadOnlyCollection<string> Topics
        {
            get
            {
                lock (_topics)
                {
                    return _topics.ToList();
                }
            }
        }

        public void SubscribeToTopic(string topic)
        {
            lock (_topics)
            {
                // Any string is kept as given, whereas Firebase rejects topic names outside its
                // allowed characters and length.
                _topics.Add(topic);
            }
            AndroidDevice.Show("firebase", "subscribed to topic " + topic);
        }

        public void UnsubscribeFromTopic(string topic)
        {
            lock (_topics)
            {
                _topics.Remove(topic);
            }
            AndroidDevice.Show("firebase", "unsubscribed from topic " + topic);
        }
    }

    public class FirebaseMessagingService : Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        RemoteMessage()
        {
        }

        public IDictionary<string, string> Data { get; private set; } = new Dictionary<string, string>();

        public string MessageId { get; private set; }

        public string CollapseKey { get; private set; }

        public string From { get; private set; }

        Notification _notification;

        public Notification GetNotification() => _notification;

        public class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }

        public class Builder : Java.Lang.Object
        {
            readonly RemoteMessage _message = new RemoteMessage();

            public Builder(string to)
            {
                // The recipient is stored as From, whereas in Firebase the builder's address is
                // where the message goes, not who sent it.
                _message.From = to;
            }

            public Builder AddData(string key, string value)
            {
                _message.Data[key] = value;
                return this;
            }

            public Builder SetMessageId(string messageId)
            {
                _message.MessageId = messageId;
                return this;
            }

            public Builder SetCollapseKey(string collapseKey)
            {
                _message.CollapseKey = collapseKey;
                return this;
            }

            // The notification part a push from the console carries
            public Builder SetNotification(string title, string body)
            {
                _message._notification = new Notification(title, body);
                return this;
            }

            public RemoteMessage Build()
            {
                _message.MessageId ??= Guid.NewGuid().ToString("N");
                return _message;
            }
        }
    }
}
