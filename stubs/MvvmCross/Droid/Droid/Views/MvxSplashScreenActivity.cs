// Stand-in for MvvmCross.Droid.Views.IMvxAndroidSplashScreenActivity / MvxSplashScreenActivity: the launcher activity that
// runs the setup and then starts the app (the app start's first view model)
using Android.App;
using Android.OS;
using MvvmCross.Droid.Platform;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidSplashScreenActivity
    {
    }

    public abstract class MvxSplashScreenActivity : Activity, IMvxAndroidSplashScreenActivity
    {
        bool _isAppStarted;

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            MvxAndroidLifetimeMonitor.Listener?.OnCreate(this);
            base.OnCreate(bundle);
        }

        protected override void OnStart()
        {
            base.OnStart();
            MvxAndroidLifetimeMonitor.Listener?.OnStart(this);
        }

        // Each splash screen starts the app once, when it first comes to the front.
        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidLifetimeMonitor.Listener?.OnResume(this);
            if (_isAppStarted)
                return;
            _isAppStarted = true;
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).Setup.StartApp();
        }

        protected override void OnPause()
        {
            MvxAndroidLifetimeMonitor.Listener?.OnPause(this);
            base.OnPause();
        }

        protected override void OnStop()
        {
            MvxAndroidLifetimeMonitor.Listener?.OnStop(this);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            MvxAndroidLifetimeMonitor.Listener?.OnDestroy(this);
            base.OnDestroy();
        }
    }
}
