using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using MvvmCross.Platform;
using ObriVex.Core;
using QuasaDex.Resources.Core;
using Xunit;

namespace ObriVex.Tests
{
    // The session jobs: login from the intro screen, token refresh and expiry, registration, e-mail confirmation, password reset.
    [Collection("Mvx")]
    public class LoginJobsTests
    {
        static Backend.Customer Me(AppSession app, string email)
        {
            lock (app.Store) return app.Store.Customers.SingleOrDefault(c => c.Email == email);
        }

        /// <summary>
        /// Eight hex characters of a new Guid keep the addresses of separately made customers
        /// apart.
        /// </summary>
        static string NewEmail() => "customer" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@shop.example";

        // A customer registered and confirmed at the backend, not logged in
        static string NewCustomer(AppSession app, bool confirmed = true)
        {
            var email = NewEmail();
            var registration = Mvx.Resolve<IRegistrationBackendService>();
            app.Await(() => registration.Register(new UnregisteredUserAccount { Email = email, Password = "Secret123", FirstName = "Anna", LastName = "Muster", DateOfBirth = DateTime.Today.AddYears(-30), TermsOfUseAccepted = true }));
            // The confirmation token is the last path segment of the mailed link.
            if (confirmed) app.Await(() => registration.ConfirmEmailAddress(app.MailLink(email).Split('/').Last(), "app-1"));
            return email;
        }

        static void Pause(AppSession app, int ms) => app.Await(async () => { await Task.Delay(ms); return 0; });

        // The message of the alert shown, which is then dismissed
        static string Alert(AppSession app)
        {
            app.WaitUntil(() => AndroidDevice.Dialogs.Count > 0, "an alert");
            // The newest dialog is the one read, then dismissed with "alert 1".
            var message = ((AlertDialog)AndroidDevice.Dialogs.Last()).Message;
            app.Type("alert 1");
            return message;
        }

        static void Type(AppSession app, params string[] lines)
        {
            foreach (var line in lines) app.Type(line);
        }

        static void RegisterSteps(AppSession app, string email)
        {
            app.WaitFor<IntroViewModel>();
            app.Type("tap Button_Register");
            app.WaitFor<RegisterStep1ViewModel>();
            // Enter in the e-mail field submits step 1.
            Type(app, "type RegisterStep1View_EmailField " + email, "type EditText_ConfirmEmail " + email, "enter RegisterStep1View_EmailField");
            app.WaitFor<RegisterStep2ViewModel>();
            Type(app, "type EditText_FirstName Anna", "type EditText_LastName Muster", "tap Button_Female", "tap Button_Proceed");
            app.WaitFor<RegisterStep3ViewModel>();
            // "alert 1" confirms the date dialog.
            Type(app, "tap EditText_Birthday", "date 1990-05-01", "alert 1", "tap Button_Proceed");
            app.WaitFor<RegisterStep4ViewModel>();
            Type(app, "type EditText_Password Secret123", "type EditText_EmployeeId Secret123", "enter EditText_EmployeeId");
            app.WaitFor<RegisterStep5ViewModel>();
            Type(app, "tap CheckBox_TermsOfUse", "tap Button_CompleteRegistration");
            app.WaitFor<RegisterConfirmationViewModel>();
        }

        [Fact]
        public async Task LoginFromIntroGoesHomeAndTellsTheBackendTheApp()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();

            Assert.True(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());
            var appId = Mvx.Resolve<IAppInstallationDataService>().AppIdentifier;
            // The installation is stored under the app identifier.
            Assert.Contains(appId, Me(app, email).Installations.Keys);
            Assert.Equal("1.11.0", Me(app, email).AppVersion);
            // This build is past 1.10.1: its push settings are migrated after a synchronization.
            app.WaitUntil(() => Mvx.Resolve<IUserPreferencesService>().MigratedPushSettingsVersion == "1.11.0", "the push-settings migration");
        }

        [Fact]
        public async Task LoginOnIntroTellsWhyNot_EmptyFieldWrongCredentialsOffline()
        {
            await using var app = await AppSession.StartAsync();
            var intro = app.WaitFor<IntroViewModel>();
            var email = NewCustomer(app);

            // E-mail only, with the password still empty.
            Type(app, "type EditText_Email " + email, "tap Button_Login");
            app.WaitUntil(() => intro.HasError, "the empty-field message");
            Assert.Equal(NMResources.GetString("LoginViewModelLoginEmptyErrorIOS"), intro.ErrorMessage);

            Type(app, "type EditText_Password Wrong1234", "tap Button_Login");
            app.WaitUntil(() => intro.ErrorMessage == NMResources.GetString("LoginViewModelInvalidUsernameOrPassword"), "the wrong-credentials message");

            Type(app, "net off", "type EditText_Password Secret123", "tap Button_Login");
            // Offline, the reason comes as an alert rather than as the intro's error text.
            Assert.Equal(NMResources.GetString("MissingInternetConnectionException"), Alert(app));
            Assert.IsType<IntroViewModel>(app.Top);
            Assert.False(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());
        }

        [Fact]
        public async Task RejectedTokenIsRefreshedAndTheCallRetried()
        {
            // A two-second access token that the 2.5-second pause below lets lapse at the server.
            await using var app = await AppSession.StartAsync("--AccessTokenLifetime=2");
            var email = app.SignIn();
            var session = Mvx.Resolve<ISessionProcessService>();
            var token = session.GetSessionData();
            // The device still takes the token as valid (its clock behind the server's): the backend rejects it on use.
            token.ExpiresIn = 3600;
            Pause(app, 2500);
            lock (app.Store) Me(app, email).FirstName = "Berta";

            Type(app, "bg", "fg");
            app.WaitUntil(() => Mvx.Resolve<ICustomerDataService>().Customer.FirstName == "Berta", "the retried fetch");
            // Only the access token is renewed; the refresh token stays the same.
            Assert.NotEqual(token.AccessToken, session.GetSessionData().AccessToken);
            Assert.Equal(token.RefreshToken, session.GetSessionData().RefreshToken);
            Assert.IsType<HomeRootViewModel>(app.Top);
        }

        [Fact]
        public async Task RefusedRefreshLogsOutToTheIntroScreen()
        {
            // The 4.5-second pause outlasts both tokens, so the refresh itself is refused.
            await using var app = await AppSession.StartAsync("--AccessTokenLifetime=1", "--RefreshTokenLifetime=4");
            app.SignIn();
            Assert.NotEmpty(app.Await(() => Mvx.Resolve<ILoyalityCardDataService>().All()));
            Pause(app, 4500);

            Type(app, "bg", "fg");
            app.WaitFor<IntroViewModel>();
            Assert.False(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());
            // Logout also empties the stored cards.
            Assert.Empty(app.Await(() => Mvx.Resolve<ILoyalityCardDataService>().All()));
        }

        [Fact]
        public async Task CustomerTheBackendNoLongerKnowsIsLoggedOutToTheIntroScreen()
        {
            await using var app = await AppSession.StartAsync();
            var email = app.SignIn();
            // The account was deleted elsewhere: the next synchronization finds no customer.
            lock (app.Store) app.Store.Customers.Remove(Me(app, email));

            // No bg/fg is needed: the next synchronization alone ends the session.
            app.WaitFor<IntroViewModel>();
            Assert.False(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());
        }

        [Fact]
        public async Task RegistrationStepsEndOnTheConfirmationScreen_ItsLinkLogsIn_AReusedLinkShowsExpired()
        {
            await using var app = await AppSession.StartAsync();
            var email = NewEmail();
            RegisterSteps(app, email);
            var customer = Me(app, email);
            // Gender "FEMALE" comes from Button_Female.
            Assert.Equal(("Anna", "Muster", "FEMALE", new DateTime(1990, 5, 1)), (customer.FirstName, customer.LastName, customer.Gender, customer.DateOfBirth));
            Assert.True(customer.TermsOfUseAccepted);
            Assert.False(customer.EmailVerified);

            var link = app.MailLink(email);
            app.Type("open " + link);
            app.WaitFor<HomeRootViewModel>();
            Assert.True(Me(app, email).EmailVerified);
            Assert.True(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());

            // The same link a second time shows the expired screen.
            app.Type("open " + link);
            app.WaitFor<RegisterEmailVerificationExpiredViewModel>();
        }

        [Fact]
        public async Task ExpiredConfirmationLinkShowsTheExpiredScreen()
        {
            // A lifetime of 0 makes the link expired as soon as it is mailed.
            await using var app = await AppSession.StartAsync("--ConfirmationTokenLifetime=0");
            app.WaitFor<IntroViewModel>();
            var email = NewCustomer(app, confirmed: false);

            app.Type("open " + app.MailLink(email));
            app.WaitFor<RegisterEmailVerificationExpiredViewModel>();
            Assert.False(Me(app, email).EmailVerified);
        }

        [Fact]
        public async Task RegistrationStepsRefuseWhatTheyCheck()
        {
            await using var app = await AppSession.StartAsync();
            app.WaitFor<IntroViewModel>();
            var taken = NewCustomer(app);
            var email = NewEmail();
            app.Type("tap Button_Register");
            app.WaitFor<RegisterStep1ViewModel>();

            Type(app, "type RegisterStep1View_EmailField anna@shop", "type EditText_ConfirmEmail anna@shop", "enter RegisterStep1View_EmailField");
            Assert.Equal(NMResources.GetString("InvalidEmailExceptionMessage"), Alert(app));
            // The confirmation differs only by the "other" prefix.
            Type(app, "type RegisterStep1View_EmailField " + email, "type EditText_ConfirmEmail other" + email, "enter RegisterStep1View_EmailField");
            Assert.Equal(NMResources.GetString("RegisterStep1ViewModelEmailVerficationAlertMessage"), Alert(app));
            Type(app, "type RegisterStep1View_EmailField " + taken, "type EditText_ConfirmEmail " + taken, "enter RegisterStep1View_EmailField");
            app.WaitFor<RegisterEmailAlreadyExistViewModel>();
            app.AssertShown("RegisterEmailAdressAlreadyInUseViewModelHeaderText", "RegisterEmailAddressAlreadyInUseViewmModelBody");
            app.Type("back");
            app.WaitFor<RegisterStep1ViewModel>();
            Type(app, "type RegisterStep1View_EmailField " + email, "type EditText_ConfirmEmail " + email, "enter RegisterStep1View_EmailField");

            var step2 = app.WaitFor<RegisterStep2ViewModel>();
            // "type" with no text empties the first name.
            Type(app, "type EditText_FirstName", "type EditText_LastName Muster", "tap Button_Proceed");
            Assert.Equal(NMResources.GetString("RegisterStep2ViewModelFirstOrLastNameMissingError"), Alert(app));
            // A digit is refused, and a single letter is refused as too short.
            Type(app, "type EditText_FirstName Ann4", "tap Button_Proceed");
            Assert.Equal(NMResources.GetString("NameInvalidCharacterMessage"), Alert(app));
            Type(app, "type EditText_FirstName A", "tap Button_Proceed");
            Assert.Equal(NMResources.GetString("NameInvalidLengthInputMessage"), Alert(app));
            app.Type("type EditText_FirstName Tom");
            // Tom enables the button before the tap.
            Assert.True(step2.ProceedButtonEnabled);
            app.Type("tap Button_Proceed");

            app.WaitFor<RegisterStep3ViewModel>();
            // A birth date one day short of 16 years is refused with its own screen.
            Type(app, "tap EditText_Birthday", "date " + DateTime.Today.AddYears(-16).AddDays(1).ToString("yyyy-MM-dd"), "alert 1", "tap Button_Proceed");
            app.WaitFor<RegisterInvalidAgeViewModel>();
            app.AssertShown("ReigstrationInvalidAgeViewModelHeader", "RegisterInvalidAgeViewModelBody");
            app.Type("back");
            app.WaitFor<RegisterStep3ViewModel>();
            Type(app, "tap EditText_Birthday", "date 1990-05-01", "alert 1", "tap Button_Proceed");

            app.WaitFor<RegisterStep4ViewModel>();
            // "secret" fails the password rule.
            Type(app, "type EditText_Password secret", "type EditText_EmployeeId secret", "enter EditText_EmployeeId");
            Assert.Equal(NMResources.GetString("RegisterStep4ViewModelPasswordNotificationMessage"), Alert(app));
            Type(app, "type EditText_Password Secret123", "type EditText_EmployeeId Secret124", "enter EditText_EmployeeId");
            Assert.Equal(NMResources.GetString("RegisterStep4ViewModelPasswordsNotMatch"), Alert(app));
            Type(app, "type EditText_EmployeeId Secret123", "enter EditText_EmployeeId");

            app.WaitFor<RegisterStep5ViewModel>();
            app.Type("tap Button_CompleteRegistration");
            // Without the terms accepted, the step stays on screen and no customer is created.
            Assert.Equal(NMResources.GetString("RegisterStep5ViewModelToSNotAcceptedMessageDialogBody"), Alert(app));
            Assert.IsType<RegisterStep5ViewModel>(app.Page);
            Assert.Null(Me(app, email));
        }

        [Fact]
        public async Task PasswordResetFromIntroOrLoginScreenMailsTheLinkWhichSetsTheNewPasswordAndLogsIn()
        {
            await using var app = await AppSession.StartAsync();
            app.WaitFor<IntroViewModel>();
            var email = NewCustomer(app);

            // The invalid address typed on the intro is carried to the reset form and refused on
            // send.
            Type(app, "type EditText_Email anna@shop", "tap Button_ForgotPassword");
            app.WaitFor<PasswordResetEmailViewModel>();
            app.Type("tap Button_SendEmail");
            Assert.Equal(NMResources.GetString("InvalidEmailExceptionMessage"), Alert(app));
            Type(app, "type EditText_Email " + email, "tap Button_SendEmail");
            app.WaitFor<PasswordResetConfirmationViewModel>();
            // Back leaves the confirmation for the intro, not for the e-mail form.
            app.Type("back");
            // Only the intro is left, so the e-mail form is gone too.
            Assert.Equal(new[] { typeof(IntroViewModel) }, AndroidHost.Host.ShownViewModels().Select(v => v.GetType()));

            // From the login screen (Log in on the e-mail-taken screen) the form and its confirmation show on top of it.
            app.Type("tap Button_Register");
            app.WaitFor<RegisterStep1ViewModel>();
            Type(app, "type RegisterStep1View_EmailField " + email, "type EditText_ConfirmEmail " + email, "enter RegisterStep1View_EmailField");
            app.WaitFor<RegisterEmailAlreadyExistViewModel>();
            app.Type("tap Button_Login");
            app.WaitFor<LoginViewModel>();
            Type(app, "type EditText_Email " + email, "tap Button_ForgotPassword");
            app.WaitFor<PasswordResetEmailViewModel>();
            app.Type("tap Button_SendEmail");
            app.WaitFor<PasswordResetConfirmationViewModel>();
            app.Type("back");
            app.WaitUntil(() => app.Top is LoginViewModel, "the login screen");

            app.Type("open " + app.MailLink(email));
            app.WaitFor<PasswordResetViewModel>();
            // The reset form applies the same password rule as registration.
            Type(app, "type EditText_Password secret12", "type EditText_PasswordRepeat secret12", "tap Button_SavePassword");
            Assert.Equal(NMResources.GetString("RegisterStep4ViewModelPasswordNotificationMessage"), Alert(app));
            Type(app, "type EditText_Password NewSecret1", "type EditText_PasswordRepeat NewSecret2", "tap Button_SavePassword");
            Assert.Equal(NMResources.GetString("RegisterStep4ViewModelPasswordsNotMatch"), Alert(app));
            // Both refusals leave the old password at the backend.
            Assert.Equal("Secret123", Me(app, email).Password);

            Type(app, "type EditText_PasswordRepeat NewSecret1", "tap Button_SavePassword");
            app.WaitFor<SuccessViewModel>();
            Assert.Equal("NewSecret1", Me(app, email).Password);
            Assert.True(Mvx.Resolve<ISessionProcessService>().IsLoggedIn());
            // Home is among the activities, under the success screen.
            Assert.Contains(AndroidDevice.Activities, a => (a as MvvmCross.Core.Views.IMvxView)?.ViewModel is HomeRootViewModel);
        }
    }
}
