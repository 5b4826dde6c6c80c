// Stand-in for MvvmCross.Platform.Droid.IMvxAndroidGlobals / .Platform.IMvxAndroidCurrentTopActivity: the app's context and
// the activity on top
using Android.App;
using Android.Content;

namespace MvvmCross.Platform.Droid
{
    public interface IMvxAndroidGlobals
    {
        Context ApplicationContext { get; }
    }
}

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}
