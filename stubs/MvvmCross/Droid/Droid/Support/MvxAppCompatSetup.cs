// Stand-in for MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatSetup: the Android setup for AppCompat apps
using Android.Content;
using MvvmCross.Droid.Platform;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatSetup : MvxAndroidSetup
    {
        protected MvxAppCompatSetup(Context applicationContext) : base(applicationContext)
        {
        }
    }
}
