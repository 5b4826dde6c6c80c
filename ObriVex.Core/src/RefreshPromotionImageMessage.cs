/*
 * Messenger message that carries nothing but its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
    public class RefreshPromotionImageMessage : MvxMessage
    {
        public RefreshPromotionImageMessage(object sender) : base(sender)
        {
        }
    }
}
