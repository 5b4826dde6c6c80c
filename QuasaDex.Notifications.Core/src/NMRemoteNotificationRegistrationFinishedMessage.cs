/*
 * Published once the backend accepts a push identifier; it carries the identifier now stored as
 * registered.
 */
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Notifications.Core
{
	public class NMRemoteNotificationRegistrationFinishedMessage : MvxMessage
	{
		public NMRemoteNotificationRegistrationFinishedMessage(object sender, string registeredPushIdentifier)
				: base(sender)
		{
            RegisteredPushIdentifier = registeredPushIdentifier;

		}

        public string RegisteredPushIdentifier { get; private set; }
    }
}
