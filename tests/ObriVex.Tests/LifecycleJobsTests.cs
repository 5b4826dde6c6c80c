/*
 * End-to-end tests of the app shell against an AppSession, which runs the app with a backend
 * server and its store. Tests type device commands such as "back", "fg", "bg", "net off", "open",
 * "push" and "tap", then wait for a given view model on top. The helpers read and write the store
 * under a lock on it. Settings are changed through the server's services or the store's fields,
 * and messenger subscriptions count lifecycle transitions. Each session is disposed by `await
 * using` at the end of its test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using ObriVex.Core;
using QuasaDex.Misc.Core.Version;
using QuasaDex.MvvmCross.Core;
using Xunit;

namespace ObriVex.Tests
{
    // The jobs of the app shell: start, lifecycle, availability screens, deep links, push messages, quick actions, settings.
    [Collection("Mvx")]
    public class LifecycleJobsTests
    {
        /// <summary>
        /// Single throws if no customer, or more than one, has the email, so a test fails early on
        /// a bad sign-in.
        /// </summary>
        static Backend.Customer Me(AppSession app, string email)
        {
            lock (app.Store) return app.Store.Customers.Single(c => c.Email == email);
        }

        /// <summary>
        /// Waits for the given milliseconds through app.Await, the same path the tests use for
        /// running app tasks.
        /// </summary>
        static void Pause(AppSession app, int ms) => app.Await(async () => { await Task.Delay(ms); return 0; });

        // The operator's push to the customer: the backend answers with the message the device receives.
        static string Push(AppSession app, string email, string title, string deeplink = "")
            => app.Post("push/" + email + "?title=" + Uri.EscapeDataString(title) + "&deeplink=" + Uri.EscapeDataString(deeplink));

        /// <summary>
        /// True once the backend has set ConfirmedAt on the notification whose Message equals the
        /// string Push returned; Single throws if that message is unknown.
        /// </summary>
        static bool Confirmed(AppSession app, string message)
        {
            lock (app.Store) return app.Store.Notifications.Values.Single(n => n.Message == message).ConfirmedAt != null;
        }

        // Back on home leaves the app (home is the task's root); fg then taps its icon again.
        static void Relaunch(AppSession app)
        {
            // Back on home leaves the app; the wait ensures nothing is on screen before fg starts
            // it again.
            app.Type("back");
            app.WaitUntil(() => Host.Top == null, "the app to leave the screen");
            app.Type("fg");
        }

        [Fact]
        public async Task StartEndsOnHomeWhenLoggedInAndOffersOfflineOverHomeWithoutNetwork()
        {
            await using var app = await AppSession.StartAsync();
            // After sign-in and a relaunch, a signed-in user passes the splash and lands on home.
            app.SignIn();
            Relaunch(app);
            app.WaitFor<SplashViewModel>();
            app.WaitFor<HomeRootViewModel>();

            app.Type("back");
            app.WaitUntil(() => Host.Top == null, "the app to leave the screen");
            // The network goes off while the app is in the background, so the next launch starts
            // offline.
            app.Type("net off");
            app.Type("fg");
            // The splash puts home under the offline screen (the network monitor may show one before).
            app.WaitUntil(() => app.Top is OfflineViewModel && AndroidDevice.Activities.Any(a => (a as MvvmCross.Core.Views.IMvxView)?.ViewModel is HomeRootViewModel), "offline over home");
        }

        [Fact]
        public async Task BackgroundStopsTheSyncAndForegroundResumesItAndChecksTheVersionWithoutSendingIt()
        {
            await using var app = await AppSession.StartAsync();
            var backgrounds = 0;
            // The counter is subscribed before sign-in to prove sign-in causes no background trip;
            // Interlocked is used because the message can arrive on another thread.
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<NMAppDidEnterBackgroundMessage>(_ => Interlocked.Increment(ref backgrounds));
            var email = app.SignIn();
            // Intro and home replace the task's screens: no trip to the background
            Assert.Equal(0, backgrounds);
            // Home's first fetches are done (one still under way when the app leaves would schedule the next sync again).
            app.WaitUntil(() => Mvx.Resolve<ICustomerDataService>().Customer != null, "the customer");
            // Lets fetches that are still running finish before the app leaves the foreground.
            Pause(app, 2000);

            app.Type("bg");
            Assert.Equal(1, backgrounds);
            lock (app.Store)
            {
                // Sign-in sent version 1.11.0. Clearing it shows whether the foreground check
                // sends it again, and the new first name shows when a sync has run.
                Assert.Equal("1.11.0", Me(app, email).AppVersion);
                Me(app, email).AppVersion = null;
                Me(app, email).FirstName = "Berta";
            }
            // A minimum version above 1.11.0 makes the foreground version check demand an update.
            app.Server.Services.GetRequiredService<Backend.Settings>().MinAppVersion = "9.0.0";
            // Eleven seconds in the background with "Anna" still stored shows that no sync ran
            // while the app was away.
            Pause(app, 11000);
            Assert.Equal("Anna", Mvx.Resolve<ICustomerDataService>().Customer.FirstName);

            app.Type("fg");
            app.WaitUntil(() => Mvx.Resolve<ICustomerDataService>().Customer.FirstName == "Berta", "the synchronization");
            app.WaitFor<ForceUpdateViewModel>();
            // The version stays cleared: the check on foreground read the minimum without sending
            // the app's version.
            lock (app.Store) Assert.Null(Me(app, email).AppVersion);
        }

        [Fact]
        public async Task ForceUpdateOnLaunchOpensTheStore()
        {
            // A minimum of 1.11.1, above the app's 1.11.0, makes the relaunch after sign-in end on
            // the force-update screen.
            await using var app = await AppSession.StartAsync("--MinAppVersion=1.11.1");
            app.SignIn();
            Relaunch(app);
            app.WaitFor<ForceUpdateViewModel>();

            var screen = new StringWriter();
            // The device output is swapped for a StringWriter to capture what the tap writes, then
            // restored in finally so later tests write to the usual output.
            var output = AndroidDevice.Out;
            AndroidDevice.Out = screen;
            try
            {
                app.Type("tap Button_UpdateApp");
            }
            finally
            {
                AndroidDevice.Out = output;
            }
            // The update button writes a browser line carrying the app's store listing address.
            Assert.Contains("[browser] https://play.google.com/store/apps/details?id=at.briberix.mym", screen.ToString());
        }

        [Fact]
        public async Task OfflineScreenComesWithTheNetworkLossAndGoesWithItsReturn()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("net off");
            app.WaitFor<OfflineViewModel>();
            // Back leaves the app for the device's home screen; the offline screen is there on return.
            var backgrounds = 0;
            var token = Mvx.Resolve<IMvxMessenger>().Subscribe<NMAppDidEnterBackgroundMessage>(_ => Interlocked.Increment(ref backgrounds));
            app.Type("back");
            app.Type("fg");
            // Exactly one background transition, from the back; the fg returns to the same offline
            // screen.
            Assert.Equal(1, backgrounds);
            Assert.IsType<OfflineViewModel>(app.Top);
            // Without the network a backend call fails as it does on the device.
            Assert.Throws<InvalidOperationException>(() => app.Await(() => Mvx.Resolve<ICustomerProcessService>().FetchCustomerData(true)));
            app.Type("net on");
            app.WaitUntil(() => app.Top is HomeRootViewModel, "home");
        }

        [Theory]
        [InlineData(500)]
        [InlineData(503)]
        public async Task BackendUnavailableShowsWhenTheSyncGetsAServerError(int status)
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // Home's first fetch has stored the customer before the backend fails.
            app.WaitUntil(() => Mvx.Resolve<ICustomerDataService>().Customer != null, "the customer");
            // The store answers backend calls with this status, so the sync that runs on the bg/fg
            // round trip gets a server error.
            lock (app.Store) app.Store.Outage = status;
            app.Type("bg");
            app.Type("fg");
            var screen = app.WaitFor<BackendUnavailableViewModel>();
            app.AssertShown("BackendUnavailableViewModelMessage");
            // The screen carries the customer's digital card.
            string number;
            // The expected number is that of the signed-in customer's virtual card.
            lock (app.Store) number = app.Store.Cards.Single(k => k.CustomerId == Me(app, email).Id && k.Virtual).Number;
            app.WaitUntil(() => screen.DigitalCardNumber == number, "the card number");
        }

        [Fact]
        public async Task DeepLinksOpenTheirScreensWhenLoggedInAndTheStartScreenOtherwise()
        {
            await using var app = await AppSession.StartAsync();
            var intro = app.WaitFor<IntroViewModel>();
            app.Type("open https://stage.loyalty.example/coupons");
            // Before sign-in a deep link shows a new intro instance rather than keeping the one
            // already on top.
            app.WaitUntil(() => app.Top is IntroViewModel && app.Top != intro, "a new intro");

            app.SignIn();
            app.Type("open https://prod.loyalty.example/coupons");
            // The coupons link first shows the push motivation screen; back reveals the coupons.
            app.WaitFor<PushNotificationMotivationViewModel>();
            app.Type("back");
            app.WaitFor<CouponsViewModel>();
            app.Type("open https://test.loyalty.example/rewards");
            app.WaitFor<RewardsViewModel>();
            app.Type("open https://apps.vendor.example/loyaltypoints");
            app.WaitFor<AccountActivityViewModel>();
            // The app's own link after a failed synchronization: a host it does not accept opens home.
            Mvx.Resolve<IMvxMessenger>().Publish(new DeepLinkOpenedMessage(this, new NMDeepLink { Uri = new Uri("https://my.loyalty-app.example/backendunavailable") }));
            app.WaitUntil(() => app.Top is HomeRootViewModel, "home");
            // On Android the backend-unavailable screen stays hidden in the new-app time (CampainService.IsNewAppTime).
            app.Type("open https://stage.loyalty.example/backendunavailable");
            Pause(app, 500);
            // The assertion holds either way: the screen is absent in the new-app time and present
            // otherwise.
            Assert.Equal(Mvx.Resolve<ICampainService>().IsNewAppTime(), !(app.Top is BackendUnavailableViewModel));
        }

        [Fact]
        public async Task LinkOpenedAfterTheLastScreenClosedWaitsForTheSplashAsOnAFirstStart()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("back");
            app.WaitUntil(() => Host.Top == null, "the app to leave the screen");

            app.Type("open https://stage.loyalty.example/rewards");
            app.WaitFor<RewardsViewModel>();
            // The splash's three seconds are over and home is not put on top.
            Pause(app, 3500);
            Assert.IsType<RewardsViewModel>(app.Top);
        }

        [Fact]
        public async Task PushMessagesShowInTheTrayInTheBackgroundAndAreConfirmedWhenTappedOrReceivedInTheForeground()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // Push returns the message the device receives; the first carries a deep link to
            // rewards, the second none.
            var first = Push(app, email, "Double points", "https://stage.loyalty.example/rewards");
            var second = Push(app, email, "News");

            app.Type("bg");
            app.Type("push " + first);
            Assert.Equal("Double points", AndroidDevice.Notifications.Values.Single().ContentText);
            // Taps the first tray notification, which confirms the receipt, clears the tray and
            // opens rewards.
            app.Type("notification 1");
            app.WaitUntil(() => Confirmed(app, first), "the receipt");
            Assert.Empty(AndroidDevice.Notifications);
            // The tap brings the app to the front on the push's deep link.
            app.WaitFor<RewardsViewModel>();

            // The app is in front after the tap, so the second push is confirmed without reaching
            // the tray.
            app.Type("push " + second);
            app.WaitUntil(() => Confirmed(app, second), "the receipt");
            Assert.Empty(AndroidDevice.Notifications);
        }

        [Fact]
        public async Task QuickActionsOpenCouponsRewardsAndCard()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            // Coupons also passes through the push motivation screen first, as the deep link does.
            messenger.Publish(new QuickActionMessage(this, QuickActionType.Coupons));
            app.WaitFor<PushNotificationMotivationViewModel>();
            app.Type("back");
            app.WaitFor<CouponsViewModel>();
            messenger.Publish(new QuickActionMessage(this, QuickActionType.Rewards));
            app.WaitFor<RewardsViewModel>();
            messenger.Publish(new QuickActionMessage(this, QuickActionType.Card));
            app.WaitFor<CardViewModel>();
        }

        // After the OS ended the app's process, home is brought back from the state it saved: its quick actions and the
        // logout still reach it.
        [Fact]
        public async Task HomeRestoredFromItsSavedStateFollowsQuickActionsAndLogout()
        {
            await using var app = await AppSession.StartAsync();
            var intro = app.WaitFor<IntroViewModel>();
            var saved = new MvxBundle();
            ((IMvxViewModel)Mvx.IocConstruct<HomeRootViewModel>()).SaveState(saved);
            var home = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(typeof(HomeRootViewModel), null, null, null), saved);
            var messenger = Mvx.Resolve<IMvxMessenger>();

            messenger.Publish(new QuickActionMessage(this, QuickActionType.Card));
            app.WaitFor<CardViewModel>();
            messenger.Publish(new LogoutMessage(this));
            app.WaitUntil(() => app.Top is IntroViewModel && app.Top != intro, "the intro screen");
            // Keeps the restored home reachable until the messages have been handled, so it cannot
            // be collected before then.
            GC.KeepAlive(home);
        }

        [Fact]
        public async Task SettingsSaveTheOptInsAndThePushRegistrationFollowsThePushToggle()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // Account tab, notifications row
            app.Type("tab 2");
            app.Type("tap account__content_container.3");
            app.WaitFor<SettingsViewModel>();
            // The flag turns true once the customer has loaded, so the switches are tapped on
            // loaded settings.
            app.WaitUntil(() => ((SettingsViewModel)app.Top).HasBeenOrCanBeGrantedPlatformPermission, "the customer");

            // The settings apply as the screen is left.
            app.Type("tap Switch_PromotionOptin");
            app.Type("tap Switch_GeneralOptin");
            app.Type("back");
            // Waits for the push opt-in, saved as the screen is left, before checking the other
            // opt-ins and the push token.
            app.WaitUntil(() => { lock (app.Store) return Me(app, email).PushOptin; }, "the opt-ins");
            lock (app.Store)
            {
                Assert.True(Me(app, email).PromotionOptin && Me(app, email).GeneralOptin);
                Assert.NotNull(Me(app, email).PushToken);
            }

            app.WaitFor<HomeRootViewModel>();
            app.Type("tap account__content_container.3");
            app.WaitFor<SettingsViewModel>();
            // The push switch shows on before it is tapped, so the tap turns push off and clears
            // the token.
            app.WaitUntil(() => ((SettingsViewModel)app.Top).IsPushNotificationOptinEnabled, "push on");
            app.Type("tap Switch_PushNotifications");
            app.Type("back");
            app.WaitUntil(() => { lock (app.Store) return !Me(app, email).PushOptin; }, "the push opt-out");
            lock (app.Store) Assert.Null(Me(app, email).PushToken);
            app.WaitFor<HomeRootViewModel>();
        }

        // MigrationProcessService: a build past 1.10.1 synchronizes the push settings after the next completed
        // synchronization and keeps its version as migrated, so a later schedule does not migrate again; 1.10.1 and
        // earlier builds do not migrate.
        [Theory]
        [InlineData("1.0.0", 0)]
        [InlineData("1.10.1", 0)]
        [InlineData("1.10.2", 1)]
        public async Task PushSettingsMigrationRunsOnceAfterTheNextSynchronizationPast1_10_1(string version, int syncs)
        {
            // Trace for "1.10.2": the first completed sync runs one push sync and stores "1.10.2".
            // The second completed message and the later schedule then add nothing. For "1.0.0"
            // and "1.10.1" the count stays at 0 and nothing is stored.
            await using var app = await AppSession.StartAsync();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            var preferences = Mvx.Resolve<IUserPreferencesService>();
            var pushSync = new PushSync();
            var migration = new MigrationProcessService(messenger, preferences, Mvx.Resolve<IExceptionReportingService>(), new Version(version), pushSync);
            // Clears the stored migrated version so only the version passed in decides.
            preferences.MigratedPushSettingsVersion = null;

            migration.ScheduleMigrationAfterNextCompletedSynchronization();
            Assert.Equal(0, pushSync.Count);
            messenger.Publish(new SynchronizationCompletedMessage(this));
            // Two completed syncs still give at most one push sync: a schedule migrates once.
            messenger.Publish(new SynchronizationCompletedMessage(this));
            Assert.Equal(syncs, pushSync.Count);
            Assert.Equal(syncs == 1 ? version : null, preferences.MigratedPushSettingsVersion);

            // Scheduling again after a migration leaves the count unchanged because the stored
            // version already matches.
            migration.ScheduleMigrationAfterNextCompletedSynchronization();
            messenger.Publish(new SynchronizationCompletedMessage(this));
            Assert.Equal(syncs, pushSync.Count);
        }

        /// <summary>
        /// Counts push setting syncs in place of the real service.
        /// </summary>
        sealed class PushSync : IPushSettingsSyncService
        {
            public int Count;

            public void SyncPushSettings() => Count++;
        }

        /// <summary>
        /// A version service whose name comes from the theory data and whose code is fixed at "1".
        /// </summary>
        sealed class Version : AbstractNMVersionService
        {
            readonly string _name;

            public Version(string name) => _name = name;

            public override string CurrentVersionName => _name;

            public override string CurrentVersionCode => "1";
        }
    }
}
