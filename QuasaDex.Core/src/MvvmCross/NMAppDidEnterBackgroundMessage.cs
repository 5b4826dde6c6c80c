/*
 * Published with its sender when the app goes to the background; NMApp forwards it to
 * OnAppDidEnterBackground.
 */
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    public class NMAppDidEnterBackgroundMessage : MvxMessage
    {
        public NMAppDidEnterBackgroundMessage(object sender)
            : base(sender)
        {
        }
    }
}
