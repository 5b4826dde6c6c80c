/*
 * Message for the moment before launching finishes, carrying its sender to subscribers.
 */
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    public class NMAppWillFinishLaunchingMessage : MvxMessage
    {
        public NMAppWillFinishLaunchingMessage(object sender)
            : base(sender)
        {
        }
    }
}
