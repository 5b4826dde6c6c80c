/*
 * A messenger message, carrying only its sender, that is published when synchronization completes.
 */
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
	public class SynchronizationCompletedMessage : MvxMessage
	{
		public SynchronizationCompletedMessage(object sender) : base(sender)
		{
		}
	}
}
