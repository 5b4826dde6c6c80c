/*
 * Published once the registered push identifier is removed from the backend.
 */
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.Notifications.Core
{
	public class NMRemoteNotificationUnregistrationFinishedMessage : MvxMessage
	{
		public NMRemoteNotificationUnregistrationFinishedMessage(object sender)
				: base(sender)
		{
		}
	}
}
