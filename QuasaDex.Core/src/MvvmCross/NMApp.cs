/*
 * Base application that registers the subclass's app start and turns the platform's lifecycle
 * messages into overridable hooks. Initialize registers the start first and then subscribes to
 * three messages; each private handler only forwards to its empty virtual method, so a subclass
 * overrides OnAppFinishedLaunching, OnAppWillEnterForeground or OnAppDidEnterBackground to react.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace QuasaDex.MvvmCross.Core
{
    /// <summary>
    /// Registers the app start and runs the lifecycle hooks when the platform's lifetime monitor
    /// publishes the matching messages.
    /// </summary>
    public abstract class NMApp : MvxApplication
    {
        // Held for the app's lifetime, since the messenger keeps subscriptions weakly.
        private MvxSubscriptionToken _appFinishedLaunchingToken;
        private MvxSubscriptionToken _appWillEnterForegroundToken;
        private MvxSubscriptionToken _appDidEnterBackgroundToken;

        /// <summary>
        /// Called once from Initialize; the subclass decides here which start the app runs.
        /// </summary>
        protected abstract IMvxAppStart CreateAppStart();

        public override void Initialize()
        {
            // Runs the base initialization before anything is registered.
            base.Initialize();

            RegisterAppStart(CreateAppStart());

            var messenger = Mvx.Resolve<IMvxMessenger>();
            // Subscribe delivers on the publishing thread, so the hooks run on whatever thread the
            // platform publishes from.
            _appFinishedLaunchingToken = messenger.Subscribe<NMAppFinishedLaunchingMessage>(OnAppFinishedLaunchingMessage);
            _appWillEnterForegroundToken = messenger.Subscribe<NMAppWillEnterForegroundMessage>(OnAppWillEnterForegroundMessage);
            _appDidEnterBackgroundToken = messenger.Subscribe<NMAppDidEnterBackgroundMessage>(OnAppDidEnterBackgroundMessage);
        }

        private void OnAppFinishedLaunchingMessage(NMAppFinishedLaunchingMessage message)
        {
            OnAppFinishedLaunching();
        }

        private void OnAppWillEnterForegroundMessage(NMAppWillEnterForegroundMessage message)
        {
            OnAppWillEnterForeground();
        }

        private void OnAppDidEnterBackgroundMessage(NMAppDidEnterBackgroundMessage message)
        {
            OnAppDidEnterBackground();
        }

        protected virtual void OnAppFinishedLaunching()
        {
        }

        protected virtual void OnAppWillEnterForeground()
        {
        }

        protected virtual void OnAppDidEnterBackground()
        {
        }
    }
}
