/*
 * Tests the core services directly, outside an app session: input validation, the allowed age,
 * exception alerts, the HTTP backend client and JSON reading. Each test gets a fresh static Mvx
 * container. It holds KeyResources, which returns every resource key as its own text, and
 * RecordingAlertService, which writes each alert as pipe-joined texts, so alert assertions compare
 * resource keys. The backend tests answer real requests from a local HttpListener with 409 and
 * check the authorization header, URL and body that arrive.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.UI;
using ObriVex.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using Xunit;

namespace ObriVex.Tests
{
    // The Mvx container is static, so every test class using it shares this collection.
    [Collection("Mvx")]
    public class CoreServicesTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with an empty
        /// list.
        /// </summary>
        private readonly RecordingAlertService _alerts = new RecordingAlertService();

        public CoreServicesTests()
        {
            // Re-initializing resets the static container before the test's singletons are
            // registered.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<INMResourcesService>(new KeyResources());
            Mvx.RegisterSingleton<INMAlertService>(_alerts);
        }

        #region Validation

        /// <summary>
        /// Only a full address passes: leading text, a trailing newline, a domain with no dot, an
        /// empty string and null all fail.
        /// </summary>
        [Theory]
        [InlineData("anna@shop.example", true)]
        [InlineData("a.b+c@mail.sub.example", true)]
        [InlineData("see anna@shop.example", false)]
        [InlineData("anna@shop.example\n", false)]
        [InlineData("anna@shop", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void Email_IsValidOnlyWhenTheWholeInputIsAnAddress(string email, bool valid)
        {
            Assert.Equal(valid, new EmailValidationService().IsEmailValid(email));
        }

        /// <summary>
        /// The repeat matches regardless of case, but two empty strings are not a match.
        /// </summary>
        [Theory]
        [InlineData("Anna@Shop.example", "anna@shop.example", true)]
        [InlineData("anna@shop.example", "ann@shop.example", false)]
        [InlineData("", "", false)]
        public void Email_RepeatMatchesIgnoringCase(string email, string repeat, bool match)
        {
            Assert.Equal(match, new EmailValidationService().EmailMatch(email, repeat));
        }

        /// <summary>
        /// "Secre12" fails on length alone, with seven characters; the others fail on a missing
        /// lowercase letter, uppercase letter or digit.
        /// </summary>
        [Theory]
        [InlineData("Secret12", true)]
        [InlineData("Secre12", false)]
        [InlineData("secret12", false)]
        [InlineData("SECRET12", false)]
        [InlineData("Secretxy", false)]
        [InlineData(null, false)]
        public void Password_NeedsEightCharactersWithUpperLowerAndDigit(string password, bool valid)
        {
            Assert.Equal(valid, new PasswordValidationService().PasswordValid(password));
        }

        /// <summary>
        /// Passwords are compared case-sensitively, and two nulls are not a match.
        /// </summary>
        [Theory]
        [InlineData("Secret12", "Secret12", true)]
        [InlineData("Secret12", "secret12", false)]
        [InlineData(null, null, false)]
        public void Password_RepeatMustBeEqualAndNotEmpty(string password, string repeat, bool match)
        {
            Assert.Equal(match, new PasswordValidationService().PasswordsMatch(password, repeat));
        }

        #endregion

        #region Allowed age

        /// <summary>
        /// The boundary is the sixteenth birthday itself: a birth date 16 years before today
        /// passes, and the same date plus one day is one day short and fails.
        /// </summary>
        [Theory]
        [InlineData(-16, 0, true)]
        [InlineData(-16, 1, false)]
        [InlineData(-40, 0, true)]
        public void Age_SixteenFullYearsAreAllowed(int years, int days, bool allowed)
        {
            // All four dependencies are null; the age check must get by without them.
            var service = new RegistrationProcessService(null, null, null, null);
            Assert.Equal(allowed, service.IsAtAllowedAge(DateTime.Today.AddYears(years).AddDays(days)));
        }

        [Fact]
        public async Task Age_RegisteringTooYoungThrowsBeforeTheBackendIsCalled()
        {
            var backend = new CountingRegistrationBackend();
            // Only the registration backend is given, so any call it receives is counted.
            var service = new RegistrationProcessService(backend, null, null, null);
            var account = new UnregisteredUserAccount { Email = "kid@shop.example", DateOfBirth = DateTime.Today.AddYears(-12) };

            await Assert.ThrowsAsync<InvalidAgeException>(() => service.Register(account));
            // Zero calls shows the age is checked before any backend method, including the
            // email-in-use check.
            Assert.Equal(0, backend.Calls);
        }

        #endregion

        #region Exception reporting

        [Fact]
        public void Reporting_ReportableExceptionShowsItsOwnTexts()
        {
            new ExceptionReportingService().ReportException(new PasswordNotValidException());

            var alert = Assert.Single(_alerts.Shown);
            // A reportable exception shows an info alert with its own title and message keys and
            // the OK key; the empty last part means there was no second button.
            Assert.Equal("PasswordNotValidExceptionTitle|PasswordNotValidExceptionMessage|GenericExceptionOkButton|", alert);
        }

        [Fact]
        public void Reporting_OtherExceptionShowsGenericTextsWithHelpButton()
        {
            new ExceptionReportingService().ReportException(new InvalidOperationException("x"));

            var alert = Assert.Single(_alerts.Shown);
            // Any other exception shows the generic texts as a confirmation alert whose second
            // button is the help key.
            Assert.Equal("GenericExceptionTitle|GenericExceptionMessage|GenericExceptionOkButton|GenericExceptionHelpButton", alert);
        }

        [Fact]
        public void Reporting_NoAlertWhenNotAskedOrWhenTheExceptionHidesIt()
        {
            var service = new ExceptionReportingService();
            // Passing false suppresses the alert even for a reportable exception.
            service.ReportException(new PasswordNotValidException(), false);
            // This exception shows no alert even with the default argument.
            service.ReportException(new ServiceNotAvailableException());

            Assert.Empty(_alerts.Shown);
        }

        #endregion

        #region BackendService

        [Fact]
        public async Task Backend_SendsTheTokenOrBasicCredentialsAsAuthorization_AndReturnsTheRawResponse()
        {
            var port = FreePort();
            // The trailing slash is required for an HttpListener prefix.
            var baseUrl = "http://localhost:" + port + "/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(baseUrl);
                listener.Start();
                var service = new BackendService(new TestConfiguration());
                var url = new Uri(baseUrl + "customers/me");

                // The answer is started before the request, so the listener is already waiting
                // when it arrives.
                var bearer = Answer(listener);
                var response = await service.GetAsync(url, new OAuthToken { AccessToken = "abc" });
                Assert.Equal("Bearer abc", (await bearer).Authorization);
                // A 409 comes back as a response with Conflict status, not as an exception.
                Assert.Equal(HttpStatusCode.Conflict, response.StatusCode);

                var client = Answer(listener);
                // The basic token's value is sent unchanged after "Basic".
                await service.PostJsonStringAsync(url, "", new BasicAuthToken("Y2omKI43ZpFnQ3UtnX=="));
                Assert.Equal("Basic Y2omKI43ZpFnQ3UtnX==", (await client).Authorization);

                var user = Answer(listener);
                await service.PostJsonStringAsync(url, "{}", null, "user", "pass");
                // A username and password are joined with a colon, UTF-8 encoded and Base64
                // encoded.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user:pass")), (await user).Authorization);

                var none = Answer(listener);
                await service.PutJsonStringAsync(url, null);
                // With no token and no credentials, no Authorization header is sent.
                Assert.Null((await none).Authorization);
            }
        }

        [Fact]
        public async Task Backend_LoginAndRefreshSendTheCredentialsInTheBodyAndNotInTheUrl()
        {
            var baseUrl = "http://localhost:" + FreePort() + "/";
            var oldBaseUrl = Environment.GetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable);
            // The configuration reads the base URL from this variable; the old value is put back
            // in finally so later tests see it.
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, baseUrl);
            try
            {
                using (var listener = new HttpListener())
                {
                    listener.Prefixes.Add(baseUrl);
                    listener.Start();
                    var configuration = new TestConfiguration();
                    var service = new LoginBackendService(new BackendService(configuration), new BackendUrlService(configuration));

                    var login = Answer(listener);
                    // A 409 on login surfaces as an UnexpectedBackendException, but the request
                    // has already been captured.
                    await Assert.ThrowsAsync<UnexpectedBackendException>(() => service.Login("anna@shop.example", "Secret123"));
                    var (_, url, body) = await login;
                    // The credentials travel in the form body, so the raw URL must not contain
                    // them.
                    Assert.DoesNotContain("Secret123", url);
                    Assert.Contains("password=Secret123", body);

                    var refresh = Answer(listener);
                    // A 409 on refresh surfaces as a SessionExpiredException instead.
                    await Assert.ThrowsAsync<SessionExpiredException>(() => service.RefreshLogin(new OAuthToken { RefreshToken = "refresh-1" }));
                    (_, url, body) = await refresh;
                    Assert.DoesNotContain("refresh-1", url);
                    Assert.Contains("refresh_token=refresh-1", body);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, oldBaseUrl);
            }
        }

        // The authorization, URL and body of the next request, answered with 409
        private static async Task<(string Authorization, string Url, string Body)> Answer(HttpListener listener)
        {
            // Waits for the next request the listener receives.
            var context = await listener.GetContextAsync();
            // The body is read before responding, while the request stream is still open.
            var body = await new System.IO.StreamReader(context.Request.InputStream).ReadToEndAsync();
            // Every request gets a 409, which the tests above map to their expected responses or
            // exceptions.
            context.Response.StatusCode = 409;
            context.Response.Close();
            // The header indexer gives null when no Authorization header was sent.
            return (context.Request.Headers["Authorization"], context.Request.RawUrl, body);
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port; stopping the probe releases it
            // for the HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        #endregion

        #region JSON

        [Fact]
        public async Task Json_MalformedBodyThrowsJsonParseExceptionWithTheRawText()
        {
            // Truncated JSON raises a JsonParseException whose message is the unparsed text.
            var ex = await Assert.ThrowsAsync<JsonParseException>(
                () => new StringContent("{\"access_token\":").FromJsonToObject<OAuthToken>());
            Assert.Equal("{\"access_token\":", ex.Message);
        }

        [Theory]
        [InlineData("")]
        [InlineData("<html>503</html>")]
        [InlineData("{\"errorCode\":\"NoSuchCode\"}")]
        public async Task Json_EmptyOrUnreadableErrorBodyGivesNull(string body)
        {
            // An empty body, HTML, or an errorCode the type does not know all give null instead of
            // throwing.
            Assert.Null(await new StringContent(body).FromJsonToObject<BackendResponseError>());
        }

        #endregion

        #region Doubles

        /// <summary>
        /// Returns each key as its own text, so expected alert texts are the keys themselves; every
        /// colour is opaque black.
        /// </summary>
        private class KeyResources : INMResourcesService
        {
            public string GetString(string key) => key;
            public MvxColor GetColor(string name) => new MvxColor(0, 0, 0, 255);
        }

        /// <summary>
        /// Records each alert as title, message, confirm text and decline text joined by pipes;
        /// info alerts leave the last part empty.
        /// </summary>
        private class RecordingAlertService : INMAlertService
        {
            public readonly List<string> Shown = new List<string>();

            public void ShowInfoAlert(string title, string message, string buttonText = "OK", Action onConfirm = null, Action onDismissedWithConfirm = null)
                => Shown.Add(title + "|" + message + "|" + buttonText + "|");

            public void ShowConfirmationAlert(string title, string message, string buttonTextConfirm, string buttonTextDecline, Action onConfirm, Action onDecline, Action onDismissedWithConfirm = null, Action onDismissedWithDecline = null)
                => Shown.Add(title + "|" + message + "|" + buttonTextConfirm + "|" + buttonTextDecline);

            /// <summary>
            /// Throws so that any multi-option alert makes the test fail.
            /// </summary>
            public void ShowMultiOptionAlert(string title, string[] buttonTexts, string buttonTextDecline, Action<int> onConfirm, Action onDecline, Action<int> onDismissedWithConfirm = null, Action onDismissedWithDecline = null)
                => throw new NotSupportedException();

            public void ShowMultiOptionAlert(string title, string message, string[] buttonTexts, string buttonTextDecline, Action<int> onConfirm, Action onDecline, Action<int> onDismissedWithConfirm = null, Action onDismissedWithDecline = null, string continueButtonText = "OK", string choiceDialogTitle = null)
                => throw new NotSupportedException();
        }

        /// <summary>
        /// A concrete subclass that keeps every setting from the base class.
        /// </summary>
        private class TestConfiguration : AbstractConfigurationService
        {
        }

        /// <summary>
        /// Each method counts its call and returns a harmless result without any network.
        /// </summary>
        private class CountingRegistrationBackend : IRegistrationBackendService
        {
            public int Calls;

            public Task<bool> IsEmailInUse(string email) { Calls++; return Task.FromResult(false); }
            public Task<UserAccount> Register(UnregisteredUserAccount userAccount) { Calls++; return Task.FromResult(new UserAccount()); }
            public Task<Customer> ConfirmEmailAddress(string token, string applicationId) { Calls++; return Task.FromResult<Customer>(null); }
        }

        #endregion
    }
}
