/*
 * Runs the signed-in app through its content screens: news, help, the account menu's web pages and
 * the registration step that sends mails and opens the mail app. Each test starts its own
 * AppSession and drives it with command lines passed to Type, then waits for the expected view
 * model on top. Started swaps in a device handler that records intents bound for other apps, so
 * mails can be checked without leaving the test host. AssertMail then unpacks the chooser intent
 * that wraps each mail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Platform;
using ObriVex.Core;
using QuasaDex.Resources.Core;
using Xunit;

namespace ObriVex.Tests
{
    // News, help, the web pages, the mails and the mail app, as a user reaches them in the host.
    [Collection("Mvx")]
    public class ContentJobsTests
    {
        /// <summary>
        /// Resolved on every use, so it reads whatever container the current session set up.
        /// </summary>
        static IBackendUrlService Urls => Mvx.Resolve<IBackendUrlService>();

        // The intents of other apps (mail chooser, mail app) the app asks the device to start for the line, once it is done
        static List<Intent> Started(AppSession app, string line, Func<bool> done = null)
        {
            // Filled from the device handler while Type and the wait run, and returned afterwards.
            var started = new List<Intent>();
            AndroidDevice.StartActivityHandler = (_, intent) =>
            {
                // Only intents with no component type are recorded, so the app's own screen
                // changes do not count.
                if (intent.ComponentType == null) started.Add(intent);
                return false;
            };
            try
            {
                app.Type(line);
                // By default the wait ends as soon as one intent is recorded; a caller expecting
                // none passes its own end condition.
                app.WaitUntil(done ?? (() => started.Count > 0), "the device");
            }
            finally
            {
                // Reset in finally so a timed-out wait does not leave later steps or tests
                // intercepted.
                AndroidDevice.StartActivityHandler = null;
            }
            return started;
        }

        /// <summary>
        /// The chooser must wrap a mail intent with exactly one recipient, the given subject and an
        /// empty body text.
        /// </summary>
        static void AssertMail(Intent chooser, string to, string subject)
        {
            Assert.Equal(Intent.ActionChooser, chooser.Action);
            var mail = (Intent)chooser.Extras.GetParcelable(Intent.ExtraIntent);
            Assert.Equal(new[] { to }, mail.GetStringArrayExtra(Intent.ExtraEmail));
            Assert.Equal(subject, mail.GetStringExtra(Intent.ExtraSubject));
            Assert.Equal("", mail.Extras.GetString(Intent.ExtraText));
        }

        [Fact]
        public async Task NewsListsThePermanentEntriesAndOpensAnEntrysPage()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("tab 1");
            var news = app.WaitFor<NewsViewModel>();

            // Today the dated campaign entries are closed; the McFirst entry (open since 2018) and the points entry show.
            Assert.Equal(new[] { NMResources.GetString("NewsMcFirstTitle"), NMResources.GetString("News1Title") }, news.Items.Select(i => i.Title));
            // Index 1 is the second entry, the points entry, whose details page is the points
            // overview.
            app.Type("tap RecyclerView_News.1.Button_NewsDetails");
            Assert.Equal(Urls.PointsOverviewUrl, app.WaitFor<NewsDetailsViewModel>().Url);
        }

        [Fact]
        public async Task HelpListsItsRowsWithAndWithoutDealInfo()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("tap Button_HelpOrCampaign");
            // The help rows, with the top reward row
            var help = app.WaitFor<HelpViewModel>();
            Assert.Equal(new[] { 1, 2, 3, 4, 6 }.Select(n => NMResources.GetString($"HelpViewList1HeaderLine{n}Instruction")), help.Items.OfType<AndroidHelpViewItem>().Select(i => i.Details));
            Assert.Equal(NMResources.GetString("HelpViewList1HeaderLine5Legal"), help.Items.OfType<AndroidHelpViewLegalItem>().Single().Details);
            app.Type("up");
            app.WaitFor<HomeRootViewModel>();

            // The coupons' info from a coupon's page: the deal-info rows
            app.Type("tap Button_Coupons");
            // The push popup may come before the coupons, so either screen is accepted here.
            app.WaitUntil(() => app.Top is AbstractDealsViewModel || app.Top is PushNotificationMotivationViewModel, "the coupons");
            // Cancel on the popup still leads on to the coupons.
            if (app.Top is PushNotificationMotivationViewModel) app.Type("tap Button_Cancel");
            app.WaitUntil(() => app.Top is AbstractDealsViewModel, "the coupons");
            app.Type("tap Button_Deal");
            help = app.WaitFor<HelpViewModel>();
            Assert.Equal(new[] { 1, 2, 3, 4 }.Select(n => NMResources.GetString($"HelpViewList2HeaderLine{n}Instruction")), help.Items.OfType<AndroidHelpViewItem>().Select(i => i.Details));
        }

        [Fact]
        public async Task AccountMenuOpensTheWebPagesAndTheContactMail()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            app.Type("tab 2");
            app.WaitFor<AccountViewModel>();
            // Each entry pairs an account-menu row with the page type and URL it must open.
            var pages = new (int Row, Type Page, string Url)[]
            {
                (3, typeof(FaqViewModel), Urls.FaqUrl), (5, typeof(TermsOfServiceViewModel), Urls.TermsOfUseUrl),
                (6, typeof(ImprintViewModel), Urls.ImprintUrl), (7, typeof(PrivacyViewModel), Urls.PrivacyPolicyUrl)
            };
            foreach (var (row, type, url) in pages)
            {
                // The tapped child index is the row plus one; for example, row 3 taps child 4 and
                // opens the FAQ.
                app.Type("tap account__content_container." + (row + 1));
                app.WaitUntil(() => type.IsInstanceOfType(app.Top), type.Name);
                Assert.Equal(url, ((AbstractWebViewModel)app.Top).Url);
                // The printed screen must show the page's own title in its toolbar.
                Assert.Contains("toolbar \"" + ((AbstractWebViewModel)app.Top).Title + "\"", app.Printed("show"));
                // A link of the page loads; the bridge's close request is taken by the bridge, which these pages leave alone.
                Assert.Contains("[web] " + url + "/more", app.Printed("load " + url + "/more"));
                Assert.DoesNotContain("[web]", app.Printed("load x-myburgerapp://close"));
                // The close request must leave the same page type on top.
                Assert.IsType(type, app.Top);
                app.Type("up");
                app.WaitFor<AccountViewModel>();
            }

            // Child 5 is not in the page table; tapping it starts the contact mail instead of a
            // page.
            AssertMail(Started(app, "tap account__content_container.5").Single(), "service@example.com", "Contact");
            // The device leaves the mail app (it would stay on top for the next test).
            app.Type("back");
        }

        [Fact]
        public async Task RegistrationStep5OpensItsPagesSendsThePrivacyMailAndOpensTheMailApp()
        {
            await using var app = await AppSession.StartAsync();
            app.WaitFor<IntroViewModel>();
            // Eight hex characters from a new GUID give each run a fresh address for registration.
            var email = "anna" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@shop.example";
            app.Type("tap Button_Register");
            app.WaitFor<RegisterStep1ViewModel>();
            foreach (var line in new[] { "type RegisterStep1View_EmailField " + email, "type EditText_ConfirmEmail " + email, "enter RegisterStep1View_EmailField" }) app.Type(line);
            app.WaitFor<RegisterStep2ViewModel>();
            foreach (var line in new[] { "type EditText_FirstName Anna", "type EditText_LastName Muster", "tap Button_Proceed" }) app.Type(line);
            app.WaitFor<RegisterStep3ViewModel>();
            // The birthday is set through the date picker, and the dialog is answered before
            // moving on.
            foreach (var line in new[] { "tap EditText_Birthday", "date 1990-05-01", "alert 1", "tap Button_Proceed" }) app.Type(line);
            app.WaitFor<RegisterStep4ViewModel>();
            foreach (var line in new[] { "type EditText_Password Secret123", "type EditText_EmployeeId Secret123", "enter EditText_EmployeeId" }) app.Type(line);
            app.WaitFor<RegisterStep5ViewModel>();

            // Each legal button opens a detail page that must carry both its URL and its localized
            // title.
            foreach (var (button, url, title) in new[] { ("Button_TermsOfUse", Urls.TermsOfUseUrl, "TermsOfAgreementViewTitleLabelText"), ("Button_PrivacyPolicy", Urls.PrivacyPolicyUrl, "PrivacyViewTitleLabelText") })
            {
                app.Type("tap " + button);
                var page = app.WaitFor<RegisterStep5DetailViewModel>();
                Assert.Equal((url, NMResources.GetString(title)), (page.Url, page.Title));
                app.Type("back");
                app.WaitFor<RegisterStep5ViewModel>();
            }

            // The privacy mail; leaving the mail app answers through the activity result, so the next mail opens again.
            AssertMail(Started(app, "tap Button_DataProtectionPolicyContact").Single(), "datenschutz@privacy.example", "");
            app.Type("back");
            AssertMail(Started(app, "tap Button_SecondDataProtectionPolicyContact").Single(), "datenschutz@privacy.example", "");
            app.Type("back");

            app.Type("net off");
            // With the network off, no mail intent may start; the wait ends once a dialog shows
            // instead.
            Assert.Empty(Started(app, "tap Button_DataProtectionPolicyContact", () => AndroidDevice.Dialogs.Count > 0));
            // The last dialog shown must be the registration step's no-connection alert.
            Assert.Equal(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), ((AlertDialog)AndroidDevice.Dialogs.Last()).Title);
            app.Type("alert 1");
            app.Type("net on");

            // The terms box is ticked before completing registration.
            app.Type("tap CheckBox_TermsOfUse");
            app.Type("tap Button_CompleteRegistration");
            app.WaitFor<RegisterConfirmationViewModel>();
            var mailApp = Started(app, "tap Button_ShowMailBox").Single();
            // The mail app is opened through a selector in the email-app category, started as a
            // new task.
            Assert.Contains(Intent.CategoryAppEmail, mailApp.Selector.Categories);
            Assert.True(mailApp.Flags.HasFlag(ActivityFlags.NewTask));
            // Back leaves the mail app for the confirmation screen.
            app.Type("back");
            Assert.IsType<RegisterConfirmationViewModel>(app.Page);
        }
    }
}
