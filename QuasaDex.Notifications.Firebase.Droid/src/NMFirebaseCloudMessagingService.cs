/*
 * Android messaging service that passes topic subscribe and unsubscribe calls straight to the
 * FirebaseMessaging singleton.
 */
using Firebase.Messaging;
using QuasaDex.Notifications.Firebase.Core;

namespace QuasaDex.Notifications.Firebase.Droid
{
	public class NMFirebaseCloudMessagingService : AbstractNMFirebaseCloudMessagingService
	{
		public override void SubscribeToTopic(string topic)
		{
			FirebaseMessaging.Instance.SubscribeToTopic(topic);
		}

		public override void UnsubscribeFromTopic(string topic)
		{
			FirebaseMessaging.Instance.UnsubscribeFromTopic(topic);
		}
	}
}
