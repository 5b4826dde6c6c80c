/*
 * Messenger message that carries only its sender; its type alone is the signal.
 */
namespace ObriVex.Core
{
	using MvvmCross.Plugins.Messenger;

	public class LogoutMessage : MvxMessage
	{
		#region Constructor
		public LogoutMessage(object sender)
			: base(sender)
		{
		}
		#endregion
	}
}
