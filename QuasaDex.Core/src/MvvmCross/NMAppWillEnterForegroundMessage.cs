/*
 * Published when the app returns to the foreground; NMApp forwards it to OnAppWillEnterForeground.
 */
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    public class NMAppWillEnterForegroundMessage : MvxMessage
    {
        public NMAppWillEnterForegroundMessage(object sender)
            : base(sender)
        {
        }
    }
}
