using System;
using Android.App;
using Android.Runtime;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// The app's Application: its base runs the MvvmCross setup and initialises Firebase.
    /// </summary>
    [Application]
    public class MainApplication : QuasaDex.Notifications.Droid.NMNotificationApp
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
