/*
 * Drives the signed-in app's deals screens through an AppSession against its in-process backend
 * store: the dashboard counts, coupons behind the push popup, rewards and the top-reward checkout,
 * plus the campaign checks. Tests change app.Store under its lock, then send "bg" and "fg" so the
 * app syncs when it returns to the foreground, and wait on view-model properties. Points reads the
 * balance from the store or books points through the backend's purchase endpoint. Open taps a
 * button and waits until its deal pages have loaded. The checkout test redirects AndroidDevice.Out
 * to check which browser URL the app opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using ObriVex.Core;
using ObriVex.UI.Droid;
using QuasaDex.Resources.Core;
using Xunit;

namespace ObriVex.Tests
{
    // The deals jobs (dashboard, coupons, rewards, top reward) and the dated campaigns, run as the host runs them.
    [Collection("Mvx")]
    public class DealsJobsTests
    {
        /// <summary>
        /// Single throws unless exactly one customer has the address.
        /// </summary>
        static Backend.Customer Customer(AppSession app, string email) => app.Store.Customers.Single(c => c.Email == email);

        // The customer's balance at the backend, after the till booked the points given, if any; the app picks them up when it comes back to the foreground.
        static int Points(AppSession app, string email, int given = 0)
        {
            // A non-zero amount is posted as a purchase, and the new balance comes back as the
            // response text.
            if (given != 0) return int.Parse(app.Post("purchase/" + email + "?points=" + given));
            // Locked because the backend serving the app reads and writes the same store.
            lock (app.Store) return app.Store.Balance(Customer(app, email));
        }

        static T Open<T>(AppSession app, string button) where T : AbstractDealsViewModel
        {
            app.Type("tap " + button);
            var deals = app.WaitFor<T>();
            // Pages load after the view model appears, so the wait is for more than one page, all
            // with titles.
            app.WaitUntil(() => deals.Pages.All(p => p.Title != null) && deals.Pages.Count > 1, typeof(T).Name + " pages");
            return deals;
        }

        [Fact]
        public async Task DashboardShowsPromotionImageAndCountsAndOpensEachCommandsScreen()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            var dashboard = app.WaitFor<DealsDashboardViewModel>();
            app.WaitUntil(() => dashboard.RewardImage != null && dashboard.CouponsCount > 0, "promotion image and counts");
            lock (app.Store)
            {
                // The image must name the store's promotion image under the images path.
                Assert.EndsWith("images/" + app.Store.PromotionImage, dashboard.RewardImage.ResourceName);
                // Prizes marked Coupon count as coupons and all other prizes as rewards.
                Assert.Equal(app.Store.Prizes.Count(p => p.Coupon), dashboard.CouponsCount);
                Assert.Equal(app.Store.Prizes.Count(p => !p.Coupon), dashboard.RewardsCount);
            }
            Assert.False(dashboard.ShowFallBackImage);
            // Each button must put exactly its screen on top; the coupons button first leads to
            // the push popup.
            foreach (var (button, screen) in new[] { ("Button_Card", typeof(CardViewModel)), ("Button_HelpOrCampaign", typeof(HelpViewModel)),
                ("Button_Rewards", typeof(RewardsViewModel)), ("Button_Coupons", typeof(PushNotificationMotivationViewModel)) })
            {
                app.Type("tap " + button);
                app.WaitUntil(() => app.Top?.GetType() == screen, screen.Name + " from " + button);
                app.Type("back");
                app.WaitFor<HomeRootViewModel>();
            }

            // The coupons' count follows the backend at the synchronization on return: a fourth coupon, then none.
            lock (app.Store)
            {
                // A new coupon prize and the customer's entitlement to it are added together, so
                // the next sync counts four.
                app.Store.Prizes.Add(new Backend.Prize { Coupon = true, Name = "Free ice cream", NameKey = "coupon_ice_cream", Description = "One ice cream.", Colour = "#FFFFFF", ValidTill = DateTime.UtcNow.AddDays(30) });
                Customer(app, email).Coupons.Add("coupon_ice_cream");
            }
            // Going to the background and back starts the synchronization the count depends on.
            app.Type("bg");
            app.Type("fg");
            app.WaitUntil(() => dashboard.CouponsCount == 4, "the fourth coupon");
            // Clearing the entitlements, not the prizes, takes the count to zero.
            lock (app.Store) Customer(app, email).Coupons.Clear();
            app.Type("bg");
            app.Type("fg");
            app.WaitUntil(() => dashboard.CouponsCount == 0, "no coupons");
        }

        [Fact]
        public async Task CouponsFirstShowThePushPopupThenPageThroughTheCustomersCoupons()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("tap Button_Coupons");
            app.WaitFor<PushNotificationMotivationViewModel>();
            // Activating leads on to the coupons with push notifications turned on.
            app.Type("tap Button_Activate");
            var coupons = app.WaitFor<CouponsViewModel>();
            app.WaitUntil(() => coupons.Pages.Count == 3 && coupons.PushNotificationEnabled, "the coupons");
            // Page titles must follow the store's coupon prizes in the same order.
            lock (app.Store) Assert.Equal(app.Store.Prizes.Where(p => p.Coupon).Select(p => p.Name), coupons.Pages.Select(p => p.Title));
            Assert.Equal(NMResources.GetString("DealsViewNoDealsAlertLabelText"), coupons.Alert);
            // A swipe shows the next coupon; its page's button opens the coupons' info, and it offers no top-reward info.
            app.Type("page 2");
            // The second coupon page shows no top-reward info button.
            Assert.DoesNotContain("Button_TopRewardsInfo", app.Printed("show"));
            app.Type("tap Button_Deal");
            app.WaitFor<HelpViewModel>();
            app.Type("back");
            app.WaitFor<CouponsViewModel>();
            // Back leaves the coupons for the dashboard; the popup is not shown a second time.
            app.Type("back");
            app.WaitFor<HomeRootViewModel>();
            // The second visit opens the coupons directly; Open would time out waiting for pages
            // if the popup returned.
            Open<CouponsViewModel>(app, "Button_Coupons");
        }

        [Fact]
        public async Task CancelOnThePushPopupStillOpensTheCoupons()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("tap Button_Coupons");
            app.WaitFor<PushNotificationMotivationViewModel>();
            app.Type("tap Button_Cancel");
            var coupons = app.WaitFor<CouponsViewModel>();
            app.WaitUntil(() => coupons.Pages.Count == 3, "the coupons");
        }

        [Fact]
        public async Task DealPageImageThatFailsShowsNoLoadingIndicator()
        {
            await using var app = await AppSession.StartAsync();
            app.WaitFor<IntroViewModel>();
            // The app's image widget of a coupon or reward page, given an image the backend does not have
            var image = new LoadingIndicatorViewPagerItemImageViewWidget(Application.Context) { ImageUrl = Backend.BackendServer.BaseUrl(app.Server) + "images/missing.png" };
            var indicator = image.FindViewById<ProgressBar>(Resource.Id.LoadingIndicatorViewPagerItemImageViewWidget_LoadingIndicator);
            // Once loading fails, the indicator must end up gone, not stuck spinning.
            app.WaitUntil(() => indicator.Visibility == ViewStates.Gone, "the indicator cleared");
            // The text view stays hidden as well after the failure.
            Assert.Equal(ViewStates.Gone, image.FindViewById<TextView>(Resource.Id.LoadingIndicatorViewPagerItemImageViewWidget_Text).Visibility);
        }

        [Fact]
        public async Task RewardsShowThePointsStillMissingForEach()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            var rewards = Open<RewardsViewModel>(app, "Button_Rewards");
            var balance = Points(app, email);
            Backend.Prize[] prizes;
            lock (app.Store) prizes = app.Store.Prizes.Where(p => !p.Coupon).ToArray();
            // Each reward shows its price minus the balance; for example, a 500-point reward with
            // a balance of 120 shows 380.
            Assert.Equal(prizes.Select(p => (p.Name, p.Points - balance)), rewards.Pages.Select(p => (p.Title, p.LoyalityPoints)));
            // Too few points for the top reward: the points missing, no checkout.
            var top = rewards.Pages.Single(p => p.IsPlaystationReward);
            app.WaitUntil(() => top.TopRewardsProductCount == 3, "the product count");
            // The top reward's text shows 1000 minus the balance as the points still needed.
            Assert.Equal(string.Format(NMResources.GetString("DealsViewItemTopRewardPointsNeededText"), 1000 - balance), top.Details);
            // With too few points, the top reward's page has no command to run.
            Assert.Null(top.Command);
            Assert.Equal(NMResources.GetString("DealsViewItemEnoughPointsText"), rewards.Pages[0].Details);
            // Only the top reward's page offers how top rewards work.
            Assert.DoesNotContain("Button_TopRewardsInfo", app.Printed("show"));
            // Paging to the top reward shows its info button, which the first page lacks.
            app.Type("page " + rewards.Pages.IndexOf(top));
            app.Type("tap Button_TopRewardsInfo");
            app.WaitFor<TopRewardsInfoViewModel>();
        }

        // The top reward with enough points: its checkout page opens with the transaction; or, when the backend refuses, its message;
        // sold out meanwhile, the page shows so once its count follows.
        [Theory]
        [InlineData("checkout", null)]
        [InlineData("limit", typeof(TopRewardLimitReachedException))]
        [InlineData("stock", typeof(TopRewardOutOfStockException))]
        public async Task TopRewardOpensItsCheckoutOrTellsWhyNot(string backend, Type refusal)
        {
            // In the limit case the backend starts with a top-reward limit of zero, so it refuses
            // the checkout.
            await using var app = await AppSession.StartAsync(backend == "limit" ? new[] { "--TopRewardLimit=0" } : new string[0]);
            var email = app.SignIn();
            // Stock 3 is set so a successful checkout can be seen to take it to 2.
            lock (app.Store) app.Store.Prizes.Single(p => p.Stock != null).Stock = 3;
            // Booking 1000 points covers the top reward's 1000-point price.
            var balance = Points(app, email, 1000);
            app.Type("bg");
            app.Type("fg");
            var customers = MvvmCross.Platform.Mvx.Resolve<ICustomerDataService>();
            // The checkout must see the new balance, so the test waits until the customer data
            // service holds it.
            app.WaitUntil(() => customers.Customer?.CustomerStatus.LoyaltyPoints == balance, "the points synchronized");
            var rewards = Open<RewardsViewModel>(app, "Button_Rewards");
            var top = rewards.Pages.Single(p => p.IsPlaystationReward);
            app.WaitUntil(() => top.TopRewardsProductCount == 3, "the product count");
            Assert.True(top.HasEnoughMSForPlayStationReward);
            // Selling out only at the backend leaves the page still offering the checkout, so the
            // backend refusal is what gets tested.
            if (backend == "stock") lock (app.Store) app.Store.Prizes.Single(p => p.Stock != null).Stock = 0;
            var screen = new StringWriter();
            var device = AndroidDevice.Out;
            // Device output is captured in a synchronized writer because it is written while the
            // test polls it.
            AndroidDevice.Out = TextWriter.Synchronized(screen);
            try
            {
                app.Type("page " + rewards.Pages.IndexOf(top));
                app.Type("tap Button_Deal");
                if (refusal == null)
                {
                    app.WaitUntil(() => screen.ToString().Contains("[browser] " + Backend.BackendServer.BaseUrl(app.Server) + "top-rewards/checkout/"), "the checkout page");
                    // A successful checkout books the 1000 points off the balance.
                    Assert.Equal(balance - 1000, Points(app, email));
                    // It also lowers the top reward's stock by one, from 3 to 2.
                    lock (app.Store) Assert.Equal(2, app.Store.Prizes.Single(p => p.Stock != null).Stock);
                    return;
                }
                app.WaitUntil(() => AndroidDevice.Dialogs.LastOrDefault() is AlertDialog, "the alert");
                var alert = (AlertDialog)AndroidDevice.Dialogs.Last();
                // A fresh instance of the expected exception supplies the alert title and message
                // to compare against.
                var expected = (LUReportableException)Activator.CreateInstance(refusal);
                // When the configuration asks for debug messages, the alert shows the exception's
                // debug message instead.
                var debug = MvvmCross.Platform.Mvx.Resolve<IConfigurationService>().UseDebugMessagesInExceptionAlerts;
                Assert.Equal((expected.AlertTitle, debug ? expected.DebugMessage : expected.AlertMessage), (alert.Title, alert.Message));
                Assert.DoesNotContain("/top-rewards/checkout/", screen.ToString());
                // A refused checkout leaves the balance untouched.
                Assert.Equal(balance, Points(app, email));
            }
            finally
            {
                AndroidDevice.Out = device;
            }
            // Only the sold-out case goes on to check the page after the next sync.
            if (backend != "stock") return;

            // Sold out: after the synchronization on return the page shows the sold-out image in place of the reward's, and neither
            // its points text nor More.
            app.Type("alert 1");
            app.Type("bg");
            app.Type("fg");
            app.WaitUntil(() => top.TopRewardsProductCount == 0, "the count sold out");
            // The sold-out image URL comes from a resource string.
            Assert.Equal(NMResources.GetString("DealsViewItemTopRewardSoldOutDevelopImageUrl"), top.ImageUrl.ToString());
            app.Type("page " + rewards.Pages.IndexOf(top));
            var page = app.Printed("show");
            Assert.Contains("\"" + top.Title + "\"", page);
            Assert.DoesNotContain("Button_Deal", page);
            Assert.DoesNotContain(top.Details, page);
        }

        [Fact]
        public async Task HomeCampainCommandOpensTheGameWithTheSessionToken()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            var home = app.WaitFor<HomeRootViewModel>();
            // Run directly through the command, not by tapping a view.
            home.CampainCommand.Execute(null);
            var game = app.WaitFor<FullScreenWebViewViewModel>();
            Assert.StartsWith(Backend.BackendServer.BaseUrl(app.Server) + "games/campain?token=", game.Url);
            // The token is whatever follows "token=" in the game URL.
            var token = game.Url.Split("token=")[1];
            // The token must be accepted by the backend as a bearer token for the customer's own
            // record.
            var me = app.Await(async () =>
            {
                using var http = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Get, Backend.BackendServer.BaseUrl(app.Server) + "customers/me");
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                return (await http.SendAsync(request)).StatusCode;
            });
            Assert.Equal(System.Net.HttpStatusCode.OK, me);
            // The page's bridge request closes it.
            app.Type("load x-myburgerapp://close");
            // Closing returns to the same home view model instance, not a new one.
            Assert.Same(home, app.WaitFor<HomeRootViewModel>());
        }

        // The campaign windows are dated 2017-2018: today the dashboard, home and news show none of them, and its campaign taps open nothing.
        [Fact]
        public async Task CampaignsAreClosedTodayOnDashboardHomeAndNews()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            var dashboard = app.WaitFor<DealsDashboardViewModel>();
            var home = (HomeRootViewModel)app.Top;
            // With every campaign window closed, all flags are false and the campaign title is
            // empty.
            Assert.Equal((false, false, false, false, ""), (dashboard.IsCampainTime, dashboard.IsContestTime, dashboard.IsSchirmespannenTime, dashboard.ShouldShowHelpItem, dashboard.CampainTitle));
            Assert.Equal((false, false), (home.IsCampainTime, home.ShouldShowHelpItem));
            // The campaign command has no view on Android's dashboard: it is run. The contest tile is not shown.
            dashboard.CampainCommand.Execute(null);
            Assert.DoesNotContain("Button_Contest", app.Printed("show"));
            // Running the command leaves home on top and shows no dialog.
            Assert.Same(home, app.Top);
            Assert.Empty(AndroidDevice.Dialogs);
            app.Type("tab 1");
            var news = app.WaitFor<NewsViewModel>();
            // News shows only the permanent entries.
            Assert.Equal(new[] { "NewsMcFirstTitle", "News1Title" }.Select(NMResources.GetString), news.Items.Select(i => i.Title));
        }

        // Home's campaign command: a game link the backend could not give (its outage) ends the call, so a later tap opens the game.
        [Fact]
        public async Task CampaignGameOpensOnATapAfterOneThatFailed()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            var home = (HomeRootViewModel)app.Top;
            // A non-zero outage makes the backend fail requests with that status while it is set.
            lock (app.Store) app.Store.Outage = 500;
            home.CampainCommand.Execute(null);
            // Waits a second so the failed call can finish before the outage ends.
            app.Await(async () => { await Task.Delay(1000); return 0; });
            lock (app.Store) app.Store.Outage = 0;

            // The second run must still open the game, so the failed call left the command able to
            // run again.
            home.CampainCommand.Execute(null);
            app.WaitFor<FullScreenWebViewViewModel>();
        }

        /// <summary>
        /// Both ends of the window are inclusive: its first moment and the last second of its final
        /// day are open, while one second before it and midnight after it are not.
        /// </summary>
        [Theory]
        [InlineData("2017-11-10T00:00:00", true)]
        [InlineData("2017-12-24T23:59:59", true)]
        [InlineData("2017-11-09T23:59:59", false)]
        [InlineData("2017-12-25T00:00:00", false)]
        public void ChristmasWindowStaysAsWritten(string date, bool open)
            => Assert.Equal(open, new CampainService().IsChristmasTime(DateTime.Parse(date, System.Globalization.CultureInfo.InvariantCulture)));
    }
}
