// Stand-in for MvvmCross.Droid.Views.IMvxAndroidActivityLifetimeListener / MvxAndroidLifetimeMonitor: the Mvx activities
// report their lifecycle to it; it keeps the activity on top
using Android.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace MvvmCross.Droid.Views
{
    /// <summary>
    /// The monitor keeps the last created, started or resumed activity as the one on top, and
    /// clears it when that same activity is destroyed.
    /// </summary>
    public interface IMvxAndroidActivityLifetimeListener
    {
        void OnCreate(Activity activity);
        void OnStart(Activity activity);
        void OnResume(Activity activity);
        void OnPause(Activity activity);
        void OnStop(Activity activity);
        void OnDestroy(Activity activity);
    }

    public class MvxAndroidLifetimeMonitor : IMvxAndroidActivityLifetimeListener, IMvxAndroidCurrentTopActivity
    {
        public Activity Activity { get; private set; }

        public virtual void OnCreate(Activity activity) => Activity = activity;

        public virtual void OnStart(Activity activity) => Activity = activity;

        public virtual void OnResume(Activity activity) => Activity = activity;

        public virtual void OnPause(Activity activity)
        {
        }

        public virtual void OnStop(Activity activity)
        {
        }

        public virtual void OnDestroy(Activity activity)
        {
            if (Activity == activity)
                Activity = null;
        }

        // The registered listener, or null before the setup ran.
        internal static IMvxAndroidActivityLifetimeListener Listener
            => Mvx.TryResolve<IMvxAndroidActivityLifetimeListener>(out var listener) ? listener : null;
    }
}
