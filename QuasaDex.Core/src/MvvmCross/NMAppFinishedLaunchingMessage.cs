/*
 * Published when launching is done; NMApp forwards it to OnAppFinishedLaunching.
 */
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    public class NMAppFinishedLaunchingMessage : MvxMessage
    {
        public NMAppFinishedLaunchingMessage(object sender)
            : base(sender)
        {
        }
    }
}
