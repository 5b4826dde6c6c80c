/*
 * Counts started activities to tell foreground from background, and turns Android activity start
 * and stop callbacks into app-level messages on the MvvmCross messenger. OnStart and OnStop share
 * one counter, so they must come in matching pairs. When no activity is started, OnStart publishes
 * will-enter-foreground, or launch messages if a splash screen is involved; the stop that brings
 * the counter back to zero publishes did-enter-background. Activities that report sensitive
 * content get a secure window flag on creation. If such an activity is the first one started and a
 * splash screen type exists, it is finished and the app restarts from the splash screen.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using QuasaDex.MvvmCross.Core;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Droid
{
    public enum NMAndroidApplicationState
    {
        Background,
        Foreground
    }

    public interface INMAndroidApplicationStateMonitor
    {
        NMAndroidApplicationState ApplicationState { get; }
    }

    /// <summary>
    /// Conditional PreventResumeView should be used for partially preventing an activity
    /// from resuming. Inherit from <see cref="INMPreventResumeView"/> for unconditionally
    /// preventing an activity from resuming.
    /// </summary>
    public interface INMConditionalPreventResumeView : INMPreventResumeView
    {
        /// <summary>
        ///     Controls whether <see cref="INMPreventResumeView.ContainsSensitiveContent"/> comes
        ///     into effect for preventing the activity from resuming.
        /// </summary>
        /// <returns>
        ///     <c>true</c>, if the activity should be prevented from resuming; otherwise <c>false</c>
        /// </returns>
        bool ShouldPreventResume { get; }
    }
    public interface INMPreventResumeView
    {
        bool ContainsSensitiveContent { get; }
    }

    public class NMAndroidLifetimeMonitor
        : MvxAndroidLifetimeMonitor,
          INMAndroidApplicationStateMonitor
    {
        /// <summary>
        /// Set when a splash screen activity starts and cleared by the first non-splash activity
        /// started after it; while it is set, starts publish launch messages instead of the
        /// foreground one.
        /// </summary>
        private bool _isLaunchingViaSplashScreen;
        /// <summary>
        /// Started but not yet stopped activities; a hand-off where the next activity starts before
        /// the previous one stops keeps this above zero, so no background/foreground pair is
        /// published in between.
        /// </summary>
        private int _numberOfStartedActivities;

        public NMAndroidLifetimeMonitor()
        {
        }

        public NMAndroidApplicationState ApplicationState
        {
            get
            {
                // Any started activity counts as foreground; zero means background.
                if (_numberOfStartedActivities > 0)
                    return NMAndroidApplicationState.Foreground;
                else
                    return NMAndroidApplicationState.Background;
            }
        }

        public override void OnCreate(Activity activity)
        {
            base.OnCreate(activity);

            // The secure window flag keeps the content out of screenshots and out of non-secure
            // displays such as recent-apps thumbnails.
            if (ContainsSensitiveContent(activity))
            {
                activity.Window.AddFlags(WindowManagerFlags.Secure);
            }
        }

        public override void OnStart(Activity activity)
        {
            base.OnStart(activity);

            // Only an activity started while none are started is checked; the counter below is
            // still incremented for a finished activity, and its later OnStop brings it down
            // again.
            if (_numberOfStartedActivities == 0
                && ShouldPreventActivityResume(activity))
            {
                PreventActivityResume(activity);
            }
            else
            {
                // The first splash screen start opens the launch phase and publishes
                // will-finish-launching; another splash start while the phase is open publishes
                // nothing.
                if (activity is IMvxAndroidSplashScreenActivity && !_isLaunchingViaSplashScreen)
                {
                    _isLaunchingViaSplashScreen = true;
                    NotifyAppWillFinishLaunching();
                }

                // The launch phase ends with the first non-splash activity, such as the screen the
                // splash opens, which publishes finished-launching instead of
                // will-enter-foreground.
                if (_isLaunchingViaSplashScreen)
                {
                    if (!(activity is IMvxAndroidSplashScreenActivity))
                    {
                        _isLaunchingViaSplashScreen = false;
                        NotifyDidFinishLaunching();
                    }
                }
                else if (_numberOfStartedActivities == 0)
                {
                    NotifyWillEnterForeground();
                }
            }

            // Incremented after the checks, so a zero count above means no other activity was
            // already started.
            _numberOfStartedActivities++;
        }

        protected virtual bool ContainsSensitiveContent(Activity activity)
        {
            return activity is INMPreventResumeView preventable
                   && preventable.ContainsSensitiveContent;
        }

        protected virtual bool ShouldPreventActivityResume(Activity activity)
        {
            var conditionalPreventResumeView = activity as INMConditionalPreventResumeView;

            // All three must hold: a splash screen type exists, the activity implements
            // INMPreventResumeView, and it is either not conditional or its ShouldPreventResume is
            // true.
            return GetSplashScreenType() != null
                   && activity is INMPreventResumeView
                   && (conditionalPreventResumeView == null || conditionalPreventResumeView.ShouldPreventResume);
        }

        private void PreventActivityResume(Activity activity)
        {
            var splashScreenType = GetSplashScreenType();

            var splashIntent = new Intent(activity, splashScreenType);
            // ClearTask, which takes effect only together with NewTask, drops the existing
            // activity stack so the app restarts at the splash screen.
            splashIntent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
            activity.StartActivity(splashIntent);

            // we stop the creation of another activity by finishing the current one
            activity.Finish();
        }

        protected virtual Type GetSplashScreenType()
        {
            // Returns the first creatable splash screen type from the first assembly that has one,
            // in the order the assemblies are enumerated; null disables resume prevention.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var splashScreenTypes = assembly.CreatableTypes().Inherits<IMvxAndroidSplashScreenActivity>().ToList();

                if (splashScreenTypes.Any())
                {
                    return splashScreenTypes.FirstOrDefault();
                }
            }

            return null;
        }

        public override void OnStop(Activity activity)
        {
            base.OnStop(activity);

            // Reaching zero here is the move to background; the next OnStart at zero publishes
            // will-enter-foreground again.
            _numberOfStartedActivities--;

            if (_numberOfStartedActivities == 0)
            {
                NotifyDidEnterBackground();
            }
        }

        /// <summary>
        /// Each notifier resolves the messenger at publish time, so the messenger must be
        /// registered in the container before the first activity starts.
        /// </summary>
        private void NotifyAppWillFinishLaunching()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new NMAppWillFinishLaunchingMessage(this));
        }

        private void NotifyDidFinishLaunching()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new NMAppFinishedLaunchingMessage(this));
        }

        private void NotifyWillEnterForeground()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new NMAppWillEnterForegroundMessage(this));
        }

        private void NotifyDidEnterBackground()
        {
            var messenger = Mvx.Resolve<IMvxMessenger>();
            messenger.Publish(new NMAppDidEnterBackgroundMessage(this));
        }
    }
}
