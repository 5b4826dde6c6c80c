/*
 * Drives the app in the in-process Android host by typing scripted lines (taps, text into fields,
 * back, deep links, network and camera commands) and waiting for the view model each step leads
 * to, then checks what the screen shows and what the fake backend store holds. The helpers build
 * on each other: Type feeds lines to the session, Go also waits for the screen they lead to, Open
 * goes through the account tab's menu, and EditProfile opens the profile in edit mode. Every read
 * or change of the backend store takes a lock on it, since the running app may be serving requests
 * from the same store. The class sits in the Mvx collection because each test resolves and
 * registers services through the static Mvx container.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ObriVex.Core;
using ObriVex.UI.Droid;
using QuasaDex.Resources.Core;
using Xunit;
using ZXing.Mobile;

namespace ObriVex.Tests
{
    // Account menu, profile, account edits, deletion, points history, card and card management, as a user reaches them in the host.
    [Collection("Mvx")]
    public class AccountJobsTests
    {
        /// <summary>
        /// The card number the card tests add or scan as the plastic card, then look for in the
        /// store and on screen.
        /// </summary>
        const string Plastic = "4006381333931";

        /// <summary>
        /// Finds the customer by email in the backend store; null once the customer is removed or
        /// deleted, which the deletion and logout tests check. SingleOrDefault throws if two
        /// customers share the address.
        /// </summary>
        static Backend.Customer Me(AppSession app, string email)
        {
            lock (app.Store) return app.Store.Customers.SingleOrDefault(c => c.Email == email);
        }

        /// <summary>
        /// The access token of the credentials the app holds now, or null when it holds none;
        /// comparing it before and after a change shows whether a new session began.
        /// </summary>
        static string Token => Mvx.Resolve<ISessionDataService>().GetCredentials()?.AccessToken;

        // The message of the alert shown, which is then dismissed
        static string Alert(AppSession app)
        {
            // Reads the last dialog in the device's list; the cast throws if that dialog is not an
            // AlertDialog.
            app.WaitUntil(() => AndroidDevice.Dialogs.Count > 0, "an alert");
            var message = ((AlertDialog)AndroidDevice.Dialogs.Last()).Message;
            app.Type("alert 1");
            return message;
        }

        // The message the app's exception reporting shows for the exception
        static string Shown(LUReportableException e)
            => Mvx.Resolve<IConfigurationService>().UseDebugMessagesInExceptionAlerts && !string.IsNullOrEmpty(e.DebugMessage) ? e.DebugMessage : e.AlertMessage;

        /// <summary>
        /// Feeds the lines to the session one after another, in the order given.
        /// </summary>
        static void Type(AppSession app, params string[] lines) => Array.ForEach(lines, app.Type);

        // The lines typed, then the screen they lead to
        static T Go<T>(AppSession app, params string[] lines) where T : class, IMvxViewModel
        {
            Type(app, lines);
            // Only the screen reached after the last line is awaited; screens the earlier lines
            // pass through are not checked.
            return app.WaitFor<T>();
        }

        // Account tab, then the menu row of item N (the list's row 0 is its header)
        static void Open(AppSession app, int row)
        {
            // Waits for the account menu first, so that the tap below lands on a list that is
            // already shown.
            Go<AccountViewModel>(app, "tab 2");
            // The header shifts every index by one: Open(app, 1) taps
            // account__content_container.2, the card management row.
            app.Type("tap account__content_container." + (row + 1));
        }

        static ProfileViewModel EditProfile(AppSession app)
        {
            Open(app, 0);
            // Row 0 of the menu is the profile; its rows load after the screen, and the edit tests
            // type into them by index, hence the wait.
            var profile = app.WaitFor<ProfileViewModel>();
            app.WaitUntil(() => profile.AndroidItems != null, "the profile rows");
            // Returns with the profile in edit mode, the state the address, name, email and
            // password tests start from.
            app.Type("tap profile_edit_button");
            return profile;
        }

        // The code as a camera close to the screen sees it (eight pixels a pixel)
        static string Decode(Bitmap code)
        {
            // Each code pixel becomes an 8 by 8 block, so a 25 by 25 code gives a 200 by 200
            // frame.
            int w = code.Width * 8, h = code.Height * 8;
            var frame = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
            // Frame pixel i sits at column i % w and row i / w; dividing both by 8 picks the code
            // pixel it enlarges, e.g. i = 1605 with w = 200 is (5, 8) and reads code pixel (0, 1).
            frame.SetPixels(Enumerable.Range(0, w * h).Select(i => code.GetPixel(i % w / 8, i / w / 8)).ToArray(), 0, w, 0, 0, w, h);
            string text = null;
            var scanner = new ZXingScannerFragment();
            // The handler keeps the decoded text; it stays null when the frame holds no readable
            // code, which then fails the comparison.
            scanner.StartScanning(r => text = r.Text);
            scanner.ScanFrame(frame);
            return text;
        }

        [Fact]
        public async Task AccountMenuOpensProfileCardsAndSettingsAndShowsTheVersion()
        {
            // Each test starts its own session, and await using disposes it when the test ends.
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            // Each menu row with the screen it opens and the toolbar title expected; settings has
            // none, and a null title concatenates to the text toolbar "".
            foreach (var (row, screen, title) in new[] { (0, typeof(ProfileViewModel), NMResources.GetString("ProfileViewTitleTextDroid")), (1, typeof(CardManagementViewModel), "Deine Aktivität"), (2, typeof(SettingsViewModel), null) })
            {
                Open(app, row);
                // Waits on the screen's type, which differs per row; its name goes into the wait's
                // description.
                app.WaitUntil(() => screen.IsInstanceOfType(app.Top), screen.Name);
                // the title the screen's toolbar shows
                Assert.Contains("toolbar \"" + title + "\"", app.Printed("show"));
                // Back returns to the menu before the next row is opened.
                app.Type("back");
            }
            var menu = app.WaitFor<AccountViewModel>();
            // The version row shows the resource label, a space and 1.11.0.
            Assert.Equal(NMResources.GetString("AccountVersionViewItem") + " 1.11.0", menu.Items.OfType<AccountVersionViewItem>().Single().AppVersionDisplayString);
        }

        [Fact]
        public async Task ProfileSavesTheAddressToTheBackendAndCancelOrAFailedSaveBringsBackTheOldOne()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            var profile = EditProfile(app);
            // Profile rows 10 to 13 hold street, street number, zip and city, as the checks on the
            // saved address below confirm.
            Type(app, "type recylerView.10.EditText_ProfileAddressValue Hauptstrasse", "type recylerView.11.EditText_ProfileAddressValue 12",
                "type recylerView.12.EditText_ProfileAddressValue 10115", "type recylerView.13.EditText_ProfileAddressValue Berlin", "tap profile_save_button");
            // Waits on the store, not the screen, and only for the city; the other three fields
            // are then checked at once as a tuple.
            app.WaitUntil(() => Me(app, email).Address.City == "Berlin", "the saved address");
            var saved = Me(app, email).Address;
            Assert.Equal(("Hauptstrasse", "12", "10115"), (saved.Street, saved.StreetNumber, saved.Zip));
            // After the save the profile shows the new city and has left edit mode.
            Assert.Equal(("Berlin", false), (profile.Address.City, profile.IsEditMode));

            // Cancel drops the typed Hamburg: the profile and the store both keep Berlin.
            Type(app, "tap profile_edit_button", "type recylerView.13.EditText_ProfileAddressValue Hamburg", "tap Button_Cancel");
            Assert.Equal(("Berlin", false), (profile.Address.City, profile.IsEditMode));
            Assert.Equal("Berlin", Me(app, email).Address.City);

            // A save the backend fails brings back the old address too.
            lock (app.Store) app.Store.Outage = 500;
            Type(app, "tap profile_edit_button", "type recylerView.13.EditText_ProfileAddressValue Hamburg", "tap profile_save_button");
            // Waits on the profile's city, since the store never took the failed Hamburg.
            app.WaitUntil(() => profile.Address.City == "Berlin", "the old address back");
            Assert.False(profile.IsEditMode);
        }

        [Fact]
        public async Task EditNameRefusesAnEmptyNameAndSavesTheNewOne()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            var profile = EditProfile(app);
            // Profile row 2 in edit mode opens the name editor on the surname.
            Assert.True(Go<EditAccountNameViewModel>(app, "tap recylerView.2").EditSurname);
            // Nothing follows the field name, so the last name is left empty and the app refuses
            // it with its own alert.
            Type(app, "type EditText_LastName", "tap Button_Save");
            Assert.Equal(NMResources.GetString("EditAccountNameViewAlertMessage"), Alert(app));
            // Muster is the signed-in customer's last name, unchanged after the refusal.
            Assert.Equal("Muster", Me(app, email).LastName);
            // A name the backend refuses: the alert, and the screen stays.
            Type(app, "type EditText_LastName Schm1dt", "tap Button_Save");
            // Only that an alert appears is checked here, not its text.
            Alert(app);
            Assert.IsType<EditAccountNameViewModel>(app.Top);
            Assert.Equal("Muster", Me(app, email).LastName);

            // The backend rejects the session's token: the change is sent again after a refresh.
            Mvx.Resolve<ISessionDataService>().GetCredentials().AccessToken = "rejected";
            Type(app, "type EditText_LastName Schmidt", "tap Button_Save");
            Assert.Equal(LUMSuccessType.NameEdit, app.WaitFor<SuccessViewModel>().SuccessType);
            Assert.Equal("Schmidt", Me(app, email).LastName);
            app.Type("tap Button_Close");
            // Closing the success screen returns to the same profile instance, which now shows the
            // new name.
            app.WaitUntil(() => app.Top == profile && profile.LastName == "Schmidt", "the new name on the profile");
        }

        [Fact]
        public async Task EditEmailChecksTheAddressesAndThePasswordThenStartsANewSession()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // A second customer whose address the last case tries, so that the backend reports it
            // as taken.
            var taken = "taken" + email;
            app.Await(() => Mvx.Resolve<IRegistrationBackendService>().Register(new UnregisteredUserAccount { Email = taken, Password = "Secret123", FirstName = "Tom", LastName = "Tak", DateOfBirth = new DateTime(1990, 1, 1) }));
            EditProfile(app);
            app.Type("tap recylerView.5");
            // The email screen opens with the current address filled in.
            Assert.Equal(email, app.WaitFor<EditAccountEmailViewModel>().Email);
            var token = Token;
            var changed = "new" + email;
            // Each case gives new address, retype, password and expected alert; the last two
            // expect the text Shown builds from an exception, so they follow the debug-message
            // setting.
            foreach (var (address, retype, password, shown) in new[]
            {
                ("new@", "new@", "Secret123", NMResources.GetString("InvalidEmailExceptionMessage")),
                (changed, "other" + email, "Secret123", NMResources.GetString("NotMatchEmailExceptionMessage")),
                (changed, changed, "Wrong1234", Shown(new AccessDeniedException())),
                (taken, taken, "Secret123", Shown(new EmailInUseException(taken)))
            })
            {
                Type(app, "type EditText_Email " + address, "type EditText_RetypeEmail " + retype, "type EditText_Password " + password, "tap Button_Save");
                Assert.Equal(shown, Alert(app));
            }
            // None of the refused attempts changed the account: it is still found under the old
            // address.
            Assert.NotNull(Me(app, email));

            Type(app, "type EditText_Email " + changed, "type EditText_RetypeEmail " + changed, "type EditText_Password Secret123", "tap Button_Save");
            Assert.Equal(LUMSuccessType.EmailEdit, app.WaitFor<SuccessViewModel>().SuccessType);
            Assert.NotNull(Me(app, changed));
            // A token other than the one before the change shows the app now holds new
            // credentials.
            Assert.NotEqual(token, Token);
        }

        [Fact]
        public async Task EditPasswordChecksTheOldAndTheNewPasswordThenStartsANewSession()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            EditProfile(app);
            // Profile row 6 in edit mode opens the password editor.
            Go<EditAccountPasswordViewModel>(app, "tap recylerView.6");
            var token = Token;
            foreach (var (old, password, retype, shown) in new[]
            {
                ("Wrong1234", "Better456", "Better456", Shown(new InvalidCredentialsException())),
                ("Secret123", "abc", "abc", Shown(new PasswordNotValidException())),
                ("Secret123", "Better456", "Better457", Shown(new PasswordsDoesNotMatchException("Better456", "Better457")))
            })
            {
                Type(app, "type EditText_OldPassword " + old, "type EditText_NewPassword " + password, "type EditText_RetypeNewPassword " + retype, "tap Button_Save");
                Assert.Equal(shown, Alert(app));
            }
            // None of the refused attempts changed the stored password.
            Assert.Equal("Secret123", Me(app, email).Password);

            // Only the retype field is typed again; the old and new password fields keep Secret123
            // and Better456 from the last case.
            Type(app, "type EditText_RetypeNewPassword Better456", "tap Button_Save");
            Assert.Equal(LUMSuccessType.PasswordEdit, app.WaitFor<SuccessViewModel>().SuccessType);
            Assert.Equal("Better456", Me(app, email).Password);
            // A different token after the change shows the app now holds new credentials.
            Assert.NotEqual(token, Token);
        }

        [Fact]
        public async Task DeleteAccountAsksForThePasswordThenDeletesAndLogsOut()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            Open(app, 0);
            app.WaitFor<ProfileViewModel>();
            // Profile row 14 opens the deletion, without entering edit mode first.
            Go<DeleteAccountConfirmationViewModel>(app, "tap recylerView.14");
            Go<DeleteAccountVerificationViewModel>(app, "tap Button_Confirm");
            // Confirming with no password typed gives the empty-password alert.
            app.Type("tap Button_Confirm");
            Assert.Equal(Shown(new PasswordEmptyException()), Alert(app));
            Type(app, "type EditText_Password Wrong1234", "tap Button_Confirm");
            Assert.Equal(Shown(new WrongPasswordException()), Alert(app));
            // The wrong password leaves the customer in the store.
            Assert.NotNull(Me(app, email));

            Type(app, "type EditText_Password Secret123", "tap Button_Confirm");
            app.WaitFor<DeleteAccountSuccessViewModel>();
            app.AssertShown("DeleteAccountSuccessViewHeaderTextDroid", "DeleteAccountSuccessViewText");
            Assert.Null(Me(app, email));
            // Besides the deletion in the store, the app's own session counts as logged out.
            Assert.False(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());
            // Back from the success screen leads to the intro, the signed-out start.
            Go<IntroViewModel>(app, "back");
        }

        [Fact]
        public async Task PointsHistoryShowsTheBackendsActivitiesAndTheExpiringPoints()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // Noon UTC two days back; the expiry text below is this moment plus 365 days in dot
            // notation.
            var at = DateTime.UtcNow.Date.AddDays(-2).AddHours(12);
            lock (app.Store) Me(app, email).Activities.Add(new Backend.Activity { At = at, Points = 35, Store = new Backend.Address { Street = "Ring", StreetNumber = "1", Zip = "1010", City = "Wien" } });
            // The deep link opens the points history directly, without going through the menu.
            var history = Go<AccountActivityViewModel>(app, "open https://stage.loyalty.example/loyaltypoints");
            // Three items: the expiring-points row, then the two activities.
            app.WaitUntil(() => history.Items?.Count == 3, "the activities");

            // The oldest points expire first: the 35 collected in the shop, a year after.
            var expiring = Assert.IsType<ExpiringPointsAccountActivityViewItem>(history.Items[0]);
            Assert.Equal(string.Format(NMResources.GetString("ExpiringPointsAccountActivityViewItem"), 35, at.AddDays(365).ToDotNotation()), expiring.Details);
            // Its row shows that text with the date, and none without it.
            var screen = app.Printed("show");
            Assert.Contains("\"" + expiring.Details + "\"", screen);
            Assert.DoesNotContain("\"" + string.Format(NMResources.GetString("ExpiringPointsAccountActivityViewItem"), 35, "") + "\"", screen);
            // The 200 points were already in the store after sign-in; the 35 added above come
            // second.
            Assert.Equal(new[] { 200, 35 }, history.Items.Skip(1).Select(i => i.Points));
            // The first activity has no details; the shop's shows street, number, zip and city.
            Assert.Equal((null, "Ring 1, 1010 Wien"), (history.Items[1].Details, history.Items[2].Details));
        }

        // A customer the backend no longer knows is logged out; the next customer to log in on the device sees their own card.
        [Fact]
        public async Task CardAfterALogoutIsTheNextCustomersOwn()
        {
            await using var app = await AppSession.StartAsync();
            var first = app.SignIn();
            // Removing the customer from the store makes the app fall back to the intro.
            lock (app.Store) app.Store.Customers.Remove(Me(app, first));
            app.WaitFor<IntroViewModel>();
            var email = app.SignIn();
            string number;
            // Single throws unless the new customer has exactly one virtual card.
            lock (app.Store) number = app.Store.Cards.Single(k => k.CustomerId == Me(app, email).Id && k.Virtual).Number;

            var card = Go<CardViewModel>(app, "tap Button_Card");
            app.WaitUntil(() => card.DigitalCardNumber != null, "the card number");
            // The QR image view of the activity on top; its bitmap is enlarged and decoded like a
            // camera frame.
            var image = (BitmapDrawable)AndroidHost.Host.Top.FindViewById<ImageView>(Resource.Id.QRCodeView_ImageView).Drawable;
            Assert.Equal(number, Decode(image.Bitmap));
        }

        [Fact]
        public async Task CardDrawsTheDigitalCardNumberAndTheOfflineScreenKeepsIt()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            string number;
            lock (app.Store) number = app.Store.Cards.Single(k => k.CustomerId == Me(app, email).Id && k.Virtual).Number;
            var card = Go<CardViewModel>(app, "tap Button_Card");
            // Waits for this exact number, not just any number, before the image is read.
            app.WaitUntil(() => card.DigitalCardNumber == number, "the card number");
            // The app's CardView on screen draws the number as a QR code.
            var image = (BitmapDrawable)AndroidHost.Host.Top.FindViewById<ImageView>(Resource.Id.QRCodeView_ImageView).Drawable;
            Assert.Equal(number, Decode(image.Bitmap));

            app.Type("back");
            // Turning the network off takes the app to the offline screen.
            var offline = Go<OfflineViewModel>(app, "net off");
            app.WaitUntil(() => offline.DigitalCardNumber == number, "the card number offline");
            // Since the new app's time (2018-09-13) the offline screen hides the code.
            Assert.True(offline.IsNewAppTime);
        }

        [Fact]
        public async Task NewCardRefusesAnInvalidAndATakenNumberAddsTheCardAndStopsAtTheLimit()
        {
            // --MaxCards=2 sets the card limit for this session only.
            await using var app = await AppSession.StartAsync("--MaxCards=2");
            var email = app.SignIn();
            // A card of another customer makes this number taken.
            lock (app.Store) app.Store.Cards.Add(new Backend.Card { Id = 900, CustomerId = "other", Number = "5901234123457", Active = true });
            Open(app, 1);
            app.WaitFor<CardManagementViewModel>();
            var add = Go<NewCardViewModel>(app, "tap Button_AddOrReplaceCard");
            // 1234 is refused as invalid, with the new-card error alert.
            Type(app, "type card_number 1234", "enter card_number");
            Assert.Equal(NMResources.GetString("NewCardViewErrorMessage"), Alert(app));
            // The form is locked for 4 s after an invalid number.
            app.WaitUntil(() => add.SubmitCardNumberCommand.CanExecute(null), "the lock's end");
            Type(app, "type card_number 5901234123457", "enter card_number");
            app.WaitFor<CardAlreadyInUseViewModel>();
            app.AssertShown("CardAlreadyInUseViewHeaderText", "CardAlreadyInUseViewInfoText");
            // Back from the taken-card screen returns to the same form.
            Go<NewCardViewModel>(app, "back");
            Type(app, "type card_number 4006381333931", "enter card_number");
            Assert.Equal(NMResources.GetString("SuccessViewModelTitleAddPlasticCard"), app.WaitFor<SuccessViewModelAndroid>().Title);
            // The store now holds the plastic card for this customer, active and not virtual.
            lock (app.Store) Assert.Contains(app.Store.Cards, k => k.CustomerId == Me(app, email).Id && k.Number == Plastic && k.Active && !k.Virtual);
            var cards = Go<CardManagementViewModel>(app, "tap Button_Close");
            // The management screen reloads after Close; the wait covers that reload.
            app.WaitUntil(() => cards.HasPlasticCard && cards.PlasticCardNumber == Plastic, "the plastic card");

            // With two cards the limit set is reached (the screen offers only the replacement then: the add command is run).
            cards.AddCardCommand.Execute(null);
            app.WaitFor<NewCardViewModel>();
            Type(app, "type card_number 3012345678902", "enter card_number");
            Assert.Equal(Shown(new CardsLimitReachedException()), Alert(app));
            // Still two cards, the limit, after the refused third.
            lock (app.Store) Assert.Equal(2, app.Store.Cards.Count(k => k.CustomerId == Me(app, email).Id));
        }

        [Fact]
        public async Task ReplacingThePlasticCardWorksOnceAYear()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // Put into the store directly, so the app learns of the card only by synchronizing.
            lock (app.Store) app.Store.Cards.Add(new Backend.Card { Id = 900, CustomerId = Me(app, email).Id, Number = Plastic, Active = true });
            // The app stores the plastic card at the synchronization on return.
            Type(app, "bg", "fg");
            app.WaitUntil(() => Mvx.Resolve<ICustomerDataService>().Customer.PlasticCard != null, "the synchronization");
            Open(app, 1);
            var cards = app.WaitFor<CardManagementViewModel>();
            app.WaitUntil(() => cards.PlasticCardNumber == Plastic, "the plastic card");
            // Two replacements in a row: the first succeeds, the second must be refused within the
            // year.
            foreach (var number in new[] { "5901234123457", "3012345678902" })
            {
                app.WaitUntil(() => cards.HasPlasticCard, "the plastic card");
                Go<ReplaceCardConfirmationViewModel>(app, "tap Button_AddOrReplaceCard");
                // The form opened from the replacement confirmation knows the customer already has
                // a plastic card.
                Assert.True(Go<NewCardViewModel>(app, "tap Button_Confirm").HasPlasticCard);
                Type(app, "type card_number " + number, "tap Button_NewCard");
                if (number == "5901234123457")
                {
                    Assert.Equal(NMResources.GetString("SuccessViewModelTitleReplacePlasticCard"), app.WaitFor<SuccessViewModelAndroid>().Title);
                    cards = Go<CardManagementViewModel>(app, "tap Button_Close");
                    app.WaitUntil(() => cards.PlasticCardNumber == number, "the new plastic card");
                }
            }
            // After the second number the app shows the not-allowed screen instead of a success.
            app.WaitFor<CardReplacementNotAllowedViewModel>();
            app.AssertShown("CardReplacementNotAllowedViewHeaderLabelText", "CardReplacementNotAllowedViewBodyLabelText");
            lock (app.Store)
                Assert.Equal(new[] { "5901234123457" }, app.Store.Cards.Where(k => k.CustomerId == Me(app, email).Id && k.Active && !k.Virtual).Select(k => k.Number));
        }

        // The cards stored on the device: a card given with a stored card's Id (as the backend sends it) replaces it, and
        // is deleted by it.
        [Fact]
        public async Task StoredCardIsUpdatedAndDeletedByItsId()
        {
            await using var app = await AppSession.StartAsync();
            // Waiting for the intro lets the app's setup finish before the card service is
            // resolved.
            app.WaitFor<IntroViewModel>();
            var cards = Mvx.Resolve<ILoyalityCardDataService>();
            // Await takes a task with a result, so the operations that return a plain Task hand
            // back 0.
            app.Await(async () => { await cards.Add(new LoyalityCard { Id = 7, UniqueName = Plastic, Active = true }); return 0; });

            app.Await(async () => { await cards.Update(new LoyalityCard { Id = 7, UniqueName = Plastic, Active = false }); return 0; });
            Assert.False(Assert.Single(app.Await(() => cards.All())).Active);

            // The Active value passed differs from the stored card's, so the delete can only match
            // by Id.
            app.Await(async () => { await cards.Delete(new LoyalityCard { Id = 7, UniqueName = Plastic, Active = true }); return 0; });
            Assert.Empty(app.Await(() => cards.All()));
        }

        // The cards stored on the device cannot be read: card management reports it and stays open.
        [Fact]
        public async Task CardManagementReportsCardsThatCannotBeRead()
        {
            await using var app = await AppSession.StartAsync();
            app.SignIn();
            // Registered after sign-in, so card management, opened next, resolves this service.
            Mvx.RegisterSingleton<ILoyalityCardDataService>(new UnreadableCards());
            Open(app, 1);
            app.WaitFor<CardManagementViewModel>();

            // The expected alert depends on the debug setting, as in Shown.
            var expected = Mvx.Resolve<IConfigurationService>().UseDebugMessagesInExceptionAlerts
                ? string.Format(NMResources.GetString("GenericExceptionDebugMessage"), UnreadableCards.Message)
                : NMResources.GetString("GenericExceptionMessage");
            Assert.Equal(expected, Alert(app));
            Assert.IsType<CardManagementViewModel>(app.Top);
        }

        [Fact]
        public async Task ScanningACardHandsItsNumberToTheAddingFlow()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            Open(app, 1);
            app.WaitFor<CardManagementViewModel>();
            Go<NewCardViewModel>(app, "tap Button_AddOrReplaceCard");
            Go<ScanCardViewModel>(app, "tap Button_ScanCard");
            // The app's ScanCardView on screen; the camera sees the card's code.
            app.Type("camera " + Plastic);

            Assert.Equal(NMResources.GetString("SuccessViewModelTitleAddPlasticCard"), app.WaitFor<SuccessViewModelAndroid>().Title);
            // The scanned number went through the same adding flow as a typed one.
            lock (app.Store) Assert.Contains(app.Store.Cards, k => k.CustomerId == Me(app, email).Id && k.Number == Plastic && k.Active);
        }

        /// <summary>
        /// A card service whose writes do nothing and whose All fails with an IOException carrying
        /// Message, so every read of the stored cards fails.
        /// </summary>
        sealed class UnreadableCards : ILoyalityCardDataService
        {
            public const string Message = "The stored cards cannot be read";

            public Task Add(LoyalityCard item) => Task.CompletedTask;
            public Task AddAll(System.Collections.Generic.IEnumerable<LoyalityCard> item) => Task.CompletedTask;
            public Task Update(LoyalityCard item) => Task.CompletedTask;
            public Task Delete(LoyalityCard item) => Task.CompletedTask;
            public Task<System.Collections.Generic.IEnumerable<LoyalityCard>> All() => Task.FromException<System.Collections.Generic.IEnumerable<LoyalityCard>>(new System.IO.IOException(Message));
            public void DeleteAll() { }
        }
    }
}
