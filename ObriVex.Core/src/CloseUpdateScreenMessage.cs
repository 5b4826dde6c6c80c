/*
 * Messenger message that tells a shown force-update screen to close itself.
 */
namespace ObriVex.Core
{
    using MvvmCross.Plugins.Messenger;

    public class CloseUpdateScreenMessage : MvxMessage
	{
		#region Constructor
        public CloseUpdateScreenMessage(object sender)
			: base(sender)
		{
		}
		#endregion
	}
}
