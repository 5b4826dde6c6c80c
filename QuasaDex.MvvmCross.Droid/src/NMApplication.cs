using System;
using Android.App;
using Android.Runtime;
using MvvmCross.Droid.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    /// <summary>
    /// Application base that runs the MvvmCross setup when the process starts, so the container is
    /// ready once OnCreate returns.
    /// </summary>
    public class NMApplication : Application
    {
        public NMApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(this).EnsureInitialized();
        }
    }
}
