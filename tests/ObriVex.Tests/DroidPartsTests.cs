/*
 * Unit tests for the Android notification, lifetime and fragment pieces. Each test starts from a
 * new Mvx container that holds one messenger, the globals, in-memory preferences and the shared
 * lifetime monitor, then loads the notifications plugin. It subscribes `_messages.Add` to the
 * lifecycle and notification messages. Tests drive the monitor's OnStart/OnStop, fragment
 * managers, push delivery and notification intents. They then check the order of published
 * messages and the state of AndroidDevice's notification and activity lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Firebase.Messaging;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.MvvmCross.Core;
using QuasaDex.MvvmCross.Droid;
using QuasaDex.Notifications.Core;
using QuasaDex.Notifications.Droid;
using Xunit;

namespace ObriVex.Tests
{
    // The Mvx container is static, so every test class using it shares this collection.
    [Collection("Mvx")]
    public class DroidPartsTests
    {
        /// <summary>
        /// The hub registered as the app's messenger, so anything the code under test publishes
        /// through the container reaches the subscriptions below.
        /// </summary>
        private readonly IMvxMessenger _messenger = new MvxMessengerHub();
        /// <summary>
        /// Every subscribed message, in publication order; tests compare the sequence of types or
        /// read the last notification message.
        /// </summary>
        private readonly List<MvxMessage> _messages = new List<MvxMessage>();
        /// <summary>
        /// Registered as the app's state monitor; tests call OnStart on it to put the app in the
        /// foreground, and a monitor that has started nothing counts as background.
        /// </summary>
        private readonly NMAndroidLifetimeMonitor _monitor = new NMAndroidLifetimeMonitor();
        /// <summary>
        /// The tokens are held for the test's lifetime because MvvmCross messenger subscriptions
        /// are weak by default and end once their token is collected.
        /// </summary>
        private readonly List<MvxSubscriptionToken> _tokens = new List<MvxSubscriptionToken>();

        public DroidPartsTests()
        {
            // Starts a new container so registrations from an earlier test in the shared
            // collection do not carry over.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMvxMessenger>(_messenger);
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(new Globals());
            Mvx.RegisterSingleton<INMUserPreferencesService>(new MemoryPreferences());
            Mvx.RegisterSingleton<INMAndroidApplicationStateMonitor>(_monitor);
            // The plugin is loaded after the registrations above, so they are in place when it
            // loads.
            new QuasaDex.Notifications.Droid.Plugin().Load();
            _tokens.Add(_messenger.Subscribe<NMAppWillFinishLaunchingMessage>(_messages.Add));
            _tokens.Add(_messenger.Subscribe<NMAppFinishedLaunchingMessage>(_messages.Add));
            _tokens.Add(_messenger.Subscribe<NMAppWillEnterForegroundMessage>(_messages.Add));
            _tokens.Add(_messenger.Subscribe<NMAppDidEnterBackgroundMessage>(_messages.Add));
            _tokens.Add(_messenger.Subscribe<NMNotificationMessage>(_messages.Add));
            // Notifications from earlier tests are dropped so the Assert.Empty and Assert.Single
            // checks see only this test's tray.
            AndroidDevice.Notifications.Clear();
        }

        private class Globals : IMvxAndroidGlobals
        {
            public Context ApplicationContext => Application.Context;
        }

        /// <summary>
        /// Stores everything as strings: PutBool writes `true.ToString()` and GetBool parses it
        /// back with bool.Parse. A missing key yields null for strings and the given default (false
        /// for the one-argument overload) for bools.
        /// </summary>
        private class MemoryPreferences : INMUserPreferencesService
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public string GetString(string key) => _values.TryGetValue(key, out var value) ? value : null;
            public void PutString(string key, string value) => _values[key] = value;
            public bool GetBool(string key) => GetBool(key, false);
            public bool GetBool(string key, bool defaultValue) => _values.TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;
            public void PutBool(string key, bool value) => _values[key] = value.ToString();
        }

        // The app's receivers, as the manifest declares them.
        [IntentFilter(new[] { "obrivex.tests.SHOW_NOTIFICATION" }, DataScheme = "x-droidparts", DataHost = "notification", DataPath = "show")]
        private class ShowReceiver : NMShowNotificationBroadcastReceiver
        {
        }

        /// <summary>
        /// The show and click receivers differ only in action and data path, so show and click
        /// intents land in separate receivers.
        /// </summary>
        [IntentFilter(new[] { "obrivex.tests.CLICK_NOTIFICATION" }, DataScheme = "x-droidparts", DataHost = "notification", DataPath = "click")]
        private class ClickReceiver : NMClickNotificationBroadcastReceiver
        {
        }

        /// <summary>
        /// Marked as the splash screen only through the interface; SplashRestartingMonitor names
        /// this type as the screen to restart at.
        /// </summary>
        private class SplashActivity : Activity, IMvxAndroidSplashScreenActivity
        {
        }

        private class ScreenActivity : Activity
        {
        }

        /// <summary>
        /// Reports sensitive content, which the restart test expects to be replaced by the splash
        /// screen when it is first to start.
        /// </summary>
        private class SensitiveActivity : Activity, INMPreventResumeView
        {
            public bool ContainsSensitiveContent => true;
        }

        // The monitor as the app has it, with this class's splash screen as the app's splash screen.
        private class SplashRestartingMonitor : NMAndroidLifetimeMonitor
        {
            /// <summary>
            /// Points the restart at this test's SplashActivity instead of the app's own splash
            /// type.
            /// </summary>
            protected override Type GetSplashScreenType() => typeof(SplashActivity);
        }

        private class AppearanceCountingViewModel : NMViewModel
        {
            /// <summary>
            /// Counts OnViewModelWillAppear calls; the hidden-fragment test expects exactly one.
            /// </summary>
            public int Appeared;
            public override void OnViewModelWillAppear() => Appeared++;
        }

        /// <summary>
        /// The title is fixed and the body varies; the tests expect the published message's Title
        /// to equal this body and the two data entries to arrive as UserInfo.
        /// </summary>
        private static RemoteMessage Push(string body) => new RemoteMessage.Builder("sender")
            .SetNotification("ObriVex", body)
            .AddData("aid", "42")
            .AddData("deeplink", "x-briberix://coupons")
            .Build();

        /// <summary>
        /// Null when no notification message was published, which the background test checks before
        /// the tap.
        /// </summary>
        private NMNotificationMessage LastNotificationMessage => _messages.OfType<NMNotificationMessage>().LastOrDefault();

        #region NMAndroidLifetimeMonitor

        /// <summary>
        /// Trace: starting splash (count 1) publishes the two launch messages, starting screen
        /// makes 2, and stopping splash makes 1, which is still foreground. Stopping screen (0)
        /// publishes did-enter-background, and starting screen again publishes
        /// will-enter-foreground, not the launch pair a second time.
        /// </summary>
        [Fact]
        public void LifetimeMonitor_CountsStartedActivitiesAndPublishesLaunchAndForegroundTransitions()
        {
            var splash = new SplashActivity();
            var screen = new ScreenActivity();

            _monitor.OnStart(splash);
            _monitor.OnStart(screen);
            _monitor.OnStop(splash);
            Assert.Equal(NMAndroidApplicationState.Foreground, _monitor.ApplicationState);

            _monitor.OnStop(screen);
            Assert.Equal(NMAndroidApplicationState.Background, _monitor.ApplicationState);

            _monitor.OnStart(screen);
            Assert.Equal(NMAndroidApplicationState.Foreground, _monitor.ApplicationState);

            Assert.Equal(new[]
            {
                typeof(NMAppWillFinishLaunchingMessage), typeof(NMAppFinishedLaunchingMessage),
                typeof(NMAppDidEnterBackgroundMessage), typeof(NMAppWillEnterForegroundMessage)
            }, _messages.Select(m => m.GetType()));
        }

        [Fact]
        public void LifetimeMonitor_SensitiveActivityFirstInForeground_RestartsTheTaskAtTheSplashScreen()
        {
            var context = Application.Context;
            // A ScreenActivity in a new task with SensitiveActivity above it, so the sensitive one
            // is on top.
            context.StartActivity(new Intent(context, typeof(ScreenActivity)).AddFlags(ActivityFlags.NewTask));
            AndroidDevice.TopActivity.StartActivity(new Intent(context, typeof(SensitiveActivity)));
            try
            {
                // back from the background, the sensitive activity is the first to start
                new SplashRestartingMonitor().OnStart(AndroidDevice.TopActivity);

                Assert.IsType<SplashActivity>(Assert.Single(AndroidDevice.Activities));
            }
            finally
            {
                // Finishes whatever is left so later tests start with no activities.
                foreach (var activity in AndroidDevice.Activities) activity.Finish();
            }
        }

        #endregion

        #region NMNavigationStack / NMSupportFragment

        [Fact]
        public void NavigationStack_RootFragment_IsTheBottomFragment()
        {
            // Two fragments are pushed; RootFragment returns the first one pushed, not the top
            // one.
            var stack = new NMNavigationStack(new Android.Support.V4.App.FragmentActivity().SupportFragmentManager, 1);
            var root = new Android.Support.V4.App.Fragment();
            stack.PushFragment(root);
            stack.PushFragment(new Android.Support.V4.App.Fragment());

            Assert.Same(root, stack.RootFragment);
        }

        [Fact]
        public void SupportFragment_HiddenFragment_DoesNotAppearWhenTheAppReturnsFromBackground()
        {
            Mvx.RegisterSingleton<IMvxMultipleViewModelCache>(new MvxMultipleViewModelCache());
            var activity = new Android.Support.V4.App.FragmentActivity();
            // Takes the activity through create, start and resume so the fragment transactions run
            // on a live manager.
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            var viewModel = new AppearanceCountingViewModel();
            var fragment = new NMSupportFragment { ViewModel = viewModel };
            activity.SupportFragmentManager.BeginTransaction().Add(fragment, "fragment").Commit();
            // The fragment is added and then hidden before the round trip, so only its first
            // appearance should be counted.
            activity.SupportFragmentManager.BeginTransaction().Hide(fragment).Commit();

            // Pause, stop, start and resume stand in for a trip to the background and back;
            // Appeared stays at 1 because the hidden fragment is not shown again.
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformStart();
            activity.PerformResume();

            Assert.Equal(1, viewModel.Appeared);
        }

        #endregion

        #region Push messages (NMFcmMessagingService, payload converter, receivers)

        [Fact]
        public void PushInForeground_IsPublishedAsNotificationMessageWithoutTrayNotification()
        {
            // One started activity makes the monitor report foreground, so the push is published
            // rather than shown in the tray.
            _monitor.OnStart(new ScreenActivity());

            new NMFcmMessagingService().OnMessageReceived(Push("New coupon"));

            var message = LastNotificationMessage;
            Assert.NotNull(message);
            Assert.Equal("New coupon", message.Title);
            Assert.True(message.AppWasInForeground);
            Assert.Equal(NMNotificationType.Push, message.Type);
            Assert.Equal(new Dictionary<string, string> { ["aid"] = "42", ["deeplink"] = "x-briberix://coupons" }, message.UserInfo);
            // A push handled in the foreground leaves no tray notification behind.
            Assert.Empty(AndroidDevice.Notifications);
        }

        [Fact]
        public void PushInBackground_ShowsTrayNotification_TapPublishesMessageAndRemovesIt()
        {
            // Without an OnStart the monitor is in the background, so the push goes to the tray
            // and no message is published yet.
            new NMFcmMessagingService().OnMessageReceived(Push("New coupon"));

            Assert.Null(LastNotificationMessage);
            var notification = Assert.Single(AndroidDevice.Notifications).Value;
            Assert.Equal("New coupon", notification.ContentText);

            // Sending the content intent plays the tap: the click receiver publishes the message
            // and removes the tray entry.
            notification.ContentIntent.Send();

            var message = LastNotificationMessage;
            Assert.NotNull(message);
            Assert.False(message.AppWasInForeground);
            Assert.Equal("New coupon", message.Title);
            Assert.Null(message.ActionIdentifier);
            Assert.Equal("42", message.UserInfo["aid"]);
            Assert.Empty(AndroidDevice.Notifications);
        }

        #endregion

        #region NMNotificationHelper

        [Fact]
        public void ActionableNotification_GetsCategoryActions_WhoseTapCarriesTheActionIdentifier()
        {
            // The configuration service is taken from the container after the plugin has loaded in
            // the constructor.
            var configuration = Mvx.Resolve<INMNotificationConfigurationServiceAndroid>();
            configuration.ActionCategories = new List<NMNotificationActionCategoryConfig>
            {
                new NMNotificationActionCategoryConfig
                {
                    Identifier = "coupon",
                    Actions = new List<NMNotificationActionConfig>
                    {
                        new NMNotificationActionConfig { Identifier = "redeem", Title = "Redeem" },
                        new NMNotificationActionConfig { Identifier = "later", Title = "Later" }
                    }
                }
            };
            var guid = Guid.NewGuid();
            var context = Application.Context;

            context.SendBroadcast(NMNotificationHelper.CreateShowNotificationIntent(context, guid, "Coupon ready", "coupon", NMNotificationType.Local));
            // Notifications are keyed by the guid's hash code, the id given to the show intent's
            // notification.
            var notification = AndroidDevice.Notifications[guid.GetHashCode()];
            Assert.Equal(new[] { "Redeem", "Later" }, notification.Actions.Select(a => a.Title));

            // Index 1 is the "Later" action; its intent carries the identifier "later" into the
            // published message.
            notification.Actions[1].ActionIntent.Send();

            var message = LastNotificationMessage;
            Assert.Equal("later", message.ActionIdentifier);
            Assert.Equal(NMNotificationType.Local, message.Type);
            // UserInfo is empty because the show intent was created without any data.
            Assert.Empty(message.UserInfo);

            // A category that is not configured makes intent creation throw; this call leaves the
            // notification type to its default.
            Assert.Throws<Exception>(() => NMNotificationHelper.CreateShowNotificationIntent(context, Guid.NewGuid(), "x", "unknown"));
        }

        #endregion
    }
}
