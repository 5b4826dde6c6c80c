/*
 * Messenger notice of a network connection change; FullScreenWebViewViewModel closes on it.
 */
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
    public class NetworkConnectionChangedMessage : MvxMessage
    {
        public NetworkConnectionChangedMessage(object sender) : base(sender)
        {
        }
    }
}
