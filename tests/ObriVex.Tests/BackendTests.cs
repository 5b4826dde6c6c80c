using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using ObriVex.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using Xunit;

namespace ObriVex.Tests
{
    // The app's backend services, registered as App registers them and pointed at the backend stand-in
    // (a fresh one per test on a free loopback port) through OBRIVEX_BASE_URL.
    [Collection("Mvx")]
    public class BackendTests : IAsyncLifetime
    {
        private const string Password = "Secret12";
        /// <summary>
        /// An access token the backend never issued; most calls made with it are expected to throw
        /// SessionExpiredException, though UpdatePushIdentifier is expected to throw
        /// UnexpectedBackendException.
        /// </summary>
        private static readonly OAuthToken Bogus = new OAuthToken { AccessToken = "bogus" };
        private WebApplication _server;
        private Backend.Store _store;
        private Backend.Settings _settings;
        private string _oldBaseUrl;
        /// <summary>
        /// Counter for NewEmail; xUnit builds a new instance for each test, so it restarts at zero,
        /// which is harmless because each test also has its own server and store.
        /// </summary>
        private int _seq;

        public async Task InitializeAsync()
        {
            // Port 0 lets the system pick a free port, so the base URL is read only after
            // StartAsync, once the server has bound it.
            _server = Backend.BackendServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            await _server.StartAsync();
            _store = Backend.BackendServer.State(_server);
            _settings = _server.Services.GetRequiredService<Backend.Settings>();
            // The variable is process-wide, so its earlier value is kept here and put back in
            // DisposeAsync.
            _oldBaseUrl = Environment.GetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable);
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, Backend.BackendServer.BaseUrl(_server));

            // Resets the static container, so singletons resolved by an earlier test are not
            // reused with another test's server.
            MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IConfigurationService>(new Configuration());
            Mvx.LazyConstructAndRegisterSingleton<ITempPreferencesService, TempPreferencesService>();
            Mvx.RegisterSingleton<INMDeviceInfoService>(new Device());
            Mvx.RegisterSingleton<ITimeZoneConverterService>(new Device());
            // Runs App's own private registration, so the services under test are wired as the app
            // wires them; if the method is renamed, GetMethod returns null and Invoke throws,
            // failing every test in InitializeAsync.
            typeof(App).GetMethod("RegisterBackendServiceImplementations", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new App(), null);
        }

        public async Task DisposeAsync()
        {
            // The environment is restored before the server is disposed.
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, _oldBaseUrl);
            await _server.DisposeAsync();
        }

        #region Helpers

        private static ILoginBackendService Login => Mvx.Resolve<ILoginBackendService>();
        private static IRegistrationBackendService Registration => Mvx.Resolve<IRegistrationBackendService>();
        private static IPasswordResetBackendService Reset => Mvx.Resolve<IPasswordResetBackendService>();
        private static ICustomerBackendService Customers => Mvx.Resolve<ICustomerBackendService>();
        private static ILoyalityAccountBackendService Cards => Mvx.Resolve<ILoyalityAccountBackendService>();
        private static ITopRewardBackendService TopRewards => Mvx.Resolve<ITopRewardBackendService>();

        private string NewEmail() => "user" + ++_seq + "@shop.example";

        /// <summary>
        /// The birth date is today minus the age, so the default age of 30 passes the checks and
        /// age 10 is refused in Registration_HandledErrors.
        /// </summary>
        private static UnregisteredUserAccount Account(string email, string password = Password, string firstName = "Anna", int age = 30)
            => new UnregisteredUserAccount { Email = email, Password = password, FirstName = firstName, LastName = "Muster", DateOfBirth = DateTime.Today.AddYears(-age), TermsOfUseAccepted = true };

        // The token of the last mail the stand-in sent to the address: the last segment of its link.
        private string MailToken(string email)
        {
            // The store is always locked in this class before it is read or changed, since the
            // server works on it from its own request threads.
            lock (_store)
            {
                // Last throws when no mail went to the address; with several mails it takes the
                // newest, so after a reset request it gives the reset token, not the confirmation
                // token. A link ending in "/abc" gives "abc".
                return _store.Outbox.Last(m => m.To == email).Link.Split('/').Last();
            }
        }

        private async Task<Customer> Confirmed(string email)
        {
            await Registration.Register(Account(email));
            // Confirmation returns the confirmed customer, which carries its Id and its digital
            // card.
            return await Registration.ConfirmEmailAddress(MailToken(email), "app-1");
        }

        private async Task<(Customer Customer, OAuthToken Token)> Member()
        {
            var email = NewEmail();
            var customer = await Confirmed(email);
            // The member logs in with the shared Password, which the update tests use as the
            // current password.
            return (customer, await Login.Login(email, Password));
        }

        // A member whose account is deleted while the access token stays valid.
        private async Task<OAuthToken> DeletedMember()
        {
            // Delete needs the password, so it runs before any password change; the token is
            // returned for calls on an account that no longer exists.
            var token = (await Member()).Token;
            await Customers.Delete(token, Password);
            return token;
        }

        /// <summary>
        /// Adds nothing to the base class, so the app's configuration logic is used unchanged,
        /// including reading the base URL from the environment.
        /// </summary>
        private class Configuration : AbstractConfigurationService
        {
        }

        // The platform services the models' JSON reading needs (Droid part's TimeZoneConverterService: times kept as read).
        private class Device : INMDeviceInfoService, ITimeZoneConverterService
        {
            public DateTime ConvertUnspecifiedDateTimeToUtcByApplyingGermanTimeZoneInfo(DateTime dateTime) => dateTime;
            public NMPlatform Platform => NMPlatform.Droid;
            public NMFormFactor FormFactor => NMFormFactor.Phone;
            public string Model => "test";
            public string OS => "test";
        }

        #endregion

        #region Login

        [Fact]
        public async Task Login_GivesATokenThatRefreshesAndNotifiesTheLogin()
        {
            var email = NewEmail();
            await Confirmed(email);

            var token = await Login.Login(email, Password);
            // Refreshing gives a new access token but keeps the refresh token, as the assertions
            // below check; the email check shows the refreshed token is accepted.
            var refreshed = await Login.RefreshLogin(token);
            await Login.NotifySuccessfulLogin(refreshed, "app-2");

            Assert.NotEqual(token.AccessToken, refreshed.AccessToken);
            Assert.Equal(token.RefreshToken, refreshed.RefreshToken);
            Assert.Equal(email, (await Customers.GetUserAccountInfo(refreshed)).Email);
        }

        [Fact]
        public async Task Login_HandledErrors()
        {
            var (customer, token) = await Member();
            var gone = await DeletedMember();

            await Assert.ThrowsAsync<InvalidCredentialsException>(() => Login.Login(customer.Email, "Wrong123"));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Login.RefreshLogin(new OAuthToken { RefreshToken = "unknown" }));
            // NotifySuccessfulLogin on a deleted account throws NotFoundException rather than the
            // CustomerNotFoundException of the customer calls.
            await Assert.ThrowsAsync<NotFoundException>(() => Login.NotifySuccessfulLogin(gone, "app-2"));
            // With a limit of one install per year, a login notified from "app-2" after the member
            // was confirmed from "app-1" is refused.
            _settings.AppInstallsPerYear = 1;
            await Assert.ThrowsAsync<YearlyLimitReachedException>(() => Login.NotifySuccessfulLogin(token, "app-2"));
            // 401 with an OAuth body: the server refuses the app's client credentials.
            _settings.BasicAuthCredentials = "other";
            var ex = await Assert.ThrowsAsync<InvalidCredentialsException>(() => Login.Login(customer.Email, Password));
            Assert.Equal("Bad client credentials", ex.Message);
        }

        #endregion

        #region Registration

        [Fact]
        public async Task Registration_RegistersAndConfirmsWithTheMailedToken_GivingTheDigitalCard()
        {
            var email = NewEmail();
            // IsEmailInUse turns true already at registration, before the address is confirmed.
            Assert.False(await Registration.IsEmailInUse(email));

            var account = await Registration.Register(Account(email));
            Assert.False(account.EmailVerified);
            Assert.True(await Registration.IsEmailInUse(email));

            var customer = await Registration.ConfirmEmailAddress(MailToken(email), "app-1");
            Assert.True(customer.EmailVerified);
            Assert.True(customer.DigitalCard.Active);
            // A newly confirmed customer is expected to hold 200 loyalty points, the same 200 that
            // Cards_AddsAPlasticCard sees as the only activity.
            Assert.Equal(200, customer.CustomerStatus.LoyaltyPoints);
        }

        [Fact]
        public async Task Registration_HandledErrors()
        {
            var taken = (await Member()).Customer.Email;

            // For a banned address even the in-use check throws, not only Register.
            await Assert.ThrowsAsync<BannedEmailException>(() => Registration.IsEmailInUse("anna@banned.example"));
            await Assert.ThrowsAsync<InvalidRequestException>(() => Registration.Register(Account(NewEmail(), password: null)));
            await Assert.ThrowsAsync<InvalidEmailAddressException>(() => Registration.Register(Account("no-address")));
            await Assert.ThrowsAsync<BannedEmailException>(() => Registration.Register(Account("anna@banned.example")));
            await Assert.ThrowsAsync<EmailInUseException>(() => Registration.Register(Account(taken)));
            await Assert.ThrowsAsync<InvalidCharacterException>(() => Registration.Register(Account(NewEmail(), firstName: "Anna1")));
            await Assert.ThrowsAsync<InvalidRequestException>(() => Registration.Register(Account(NewEmail(), age: 10)));
            await Assert.ThrowsAsync<PasswordPolicyViolationException>(() => Registration.Register(Account(NewEmail(), password: "Short1")));

            // An unknown confirmation token gives InvalidRequestException, while a token whose
            // account is already confirmed gives its own exception.
            await Assert.ThrowsAsync<InvalidRequestException>(() => Registration.ConfirmEmailAddress("unknown", "app-1"));
            await Assert.ThrowsAsync<EmailAddressAlreadyVerifiedException>(() => Registration.ConfirmEmailAddress(MailToken(taken), "app-1"));
            // Must be set before the registration below, so the token mailed to the new address is
            // issued already expired.
            _settings.ConfirmationTokenLifetime = -1;
            var late = NewEmail();
            await Registration.Register(Account(late));
            await Assert.ThrowsAsync<InvalidRequestException>(() => Registration.ConfirmEmailAddress(MailToken(late), "app-1"));
        }

        #endregion

        #region Password reset

        [Fact]
        public async Task PasswordReset_RequestedAndConfirmedWithTheMailedToken()
        {
            var email = NewEmail();
            await Confirmed(email);

            // The reset token is the last mail to the address, sent after the confirmation mail.
            await Reset.RequestPasswordReset(email);
            var account = await Reset.ResetPassword(MailToken(email), "Changed34");

            Assert.Equal(email, account.Email);
            Assert.NotNull(await Login.Login(email, "Changed34"));
        }

        [Fact]
        public async Task PasswordReset_HandledErrors()
        {
            var email = NewEmail();
            await Registration.Register(Account(email));

            // A malformed address and an unknown one both give CustomerNotFoundException; an
            // account registered but not confirmed gives UserNotActivatedException.
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Reset.RequestPasswordReset("no-address"));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Reset.RequestPasswordReset(NewEmail()));
            await Assert.ThrowsAsync<UserNotActivatedException>(() => Reset.RequestPasswordReset(email));

            var member = (await Member()).Customer.Email;
            await Reset.RequestPasswordReset(member);
            await Assert.ThrowsAsync<PasswordResetTokenExpiredException>(() => Reset.ResetPassword("unknown", "Changed34"));
            // A refused new password does not use up the token: the same token succeeds on the
            // next line and is refused as expired after that, so a token resets a password once.
            await Assert.ThrowsAsync<PasswordPolicyViolationException>(() => Reset.ResetPassword(MailToken(member), "Short1"));
            await Reset.ResetPassword(MailToken(member), "Changed34");
            await Assert.ThrowsAsync<PasswordResetTokenExpiredException>(() => Reset.ResetPassword(MailToken(member), "Changed56"));
        }

        #endregion

        #region Customer

        [Fact]
        public async Task Customer_ReadsVersionsAndTakesEveryUpdate()
        {
            var (customer, token) = await Member();
            var me = await Customers.GetUserAccountInfo(token);
            var revision = await Customers.GetVersionInfo(token);
            Assert.Equal(customer.DigitalCard.UniqueName, me.DigitalCard.UniqueName);
            // A new member is expected to report app version "1.0.0" until SendCurrentAppVersion
            // changes it.
            Assert.Equal("1.0.0", await Customers.GetCurrentAppVersion(token));

            await Customers.SendCurrentAppVersion(token, "2.1.0");
            me.FirstName = "Berta";
            await Customers.UpdateCustomerName(token, me);
            me.Address = new Address { Street = "Main", StreetNumber = "5", City = "Town", Zip = "12345", Phone = "0171" };
            await Customers.UpdateCustomerAddress(token, me);
            me.LastName = "Basic";
            await Customers.UpdateBasicCustomerInfo(token, me);
            await Customers.UpdateOptIns(token, true, false, true);
            await Customers.UpdatePushIdentifier(token, "push-1");
            // UpdateEmail below must be given the new password, because this line changes it
            // first; Login at the end tries the new email and password after Delete.
            await Customers.UpdatePassword(token, Password, "Changed34");
            var email = NewEmail();
            await Customers.UpdateEmail(token, new MailUpdateModel { OldPassword = "Changed34", NewEmail = email });
            Backend.Notification push;
            lock (_store)
            {
                // The store sends a push to the customer; its Aid and Hash confirm it through the
                // app's service, and ConfirmedAt is then set.
                push = _store.SendNotification(customer.Id);
            }
            await Customers.ConfirmNotification(token, push.Aid, push.Hash);

            var after = await Customers.GetUserAccountInfo(token);
            Assert.Equal(("Berta", "Basic", email, "0171"), (after.FirstName, after.LastName, after.Email, after.Address.Phone));
            Assert.Equal((true, false), (after.GeneralOptin, after.PromotionOptin));
            // The version info read before the updates must differ from the one read after them.
            Assert.NotEqual(revision, await Customers.GetVersionInfo(token));
            lock (_store)
            {
                var stored = _store.Customers.Single(c => c.Id == customer.Id);
                // Read straight from the store, since app version, push token and operating system
                // are not checked through the customer info.
                Assert.Equal(("2.1.0", "push-1", "ANDROID", true), (stored.AppVersion, stored.PushToken, stored.OperationSystem, push.ConfirmedAt != null));
            }
            Assert.True(await Customers.Delete(token, "Changed34"));
            await Assert.ThrowsAsync<InvalidCredentialsException>(() => Login.Login(email, "Changed34"));
        }

        [Fact]
        public async Task Customer_UnknownSessionOrDeletedCustomer()
        {
            var me = (await Member()).Customer;
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.GetUserAccountInfo(Bogus));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.GetVersionInfo(Bogus));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.GetCurrentAppVersion(Bogus));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.SendCurrentAppVersion(Bogus, "2.1.0"));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.UpdateCustomerAddress(Bogus, me));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.UpdateOptIns(Bogus, true, true, true));
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.UpdateCustomerName(Bogus, me));
            await Assert.ThrowsAsync<UnexpectedBackendException>(() => Customers.UpdatePushIdentifier(Bogus, "push-1"));
            // With the Bogus token, an unknown customer Id still gives SessionExpiredException.
            me.Id = "unknown";
            await Assert.ThrowsAsync<SessionExpiredException>(() => Customers.UpdateBasicCustomerInfo(Bogus, me));

            var gone = await DeletedMember();
            // A deleted member's token still works, so every customer call reports the missing
            // account with CustomerNotFoundException instead.
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.GetUserAccountInfo(gone));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.GetVersionInfo(gone));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.GetCurrentAppVersion(gone));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.SendCurrentAppVersion(gone, "2.1.0"));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.UpdatePassword(gone, Password, "Changed34"));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.UpdateEmail(gone, new MailUpdateModel { OldPassword = Password, NewEmail = NewEmail() }));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.UpdateOptIns(gone, true, true, true));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.ConfirmNotification(gone, "aid", "hash"));
            await Assert.ThrowsAsync<CustomerNotFoundException>(() => Customers.Delete(gone, Password));
        }

        [Fact]
        public async Task Customer_UpdateRulesAndWrongPasswords()
        {
            // A second member whose email and notification are used as another customer's data.
            var taken = (await Member()).Customer;
            var (customer, token) = await Member();
            var me = await Customers.GetUserAccountInfo(token);

            // An empty version string is refused.
            await Assert.ThrowsAsync<InvalidRequestException>(() => Customers.SendCurrentAppVersion(token, ""));
            me.Address = null;
            await Assert.ThrowsAsync<InvalidRequestException>(() => Customers.UpdateCustomerAddress(token, me));
            me.Address = new Address { Street = "Main" };
            // With a birth date ten years back, all three updates give InvalidAgeException, while
            // Register with the same age gives InvalidRequestException.
            me.DateOfBirth = DateTime.Today.AddYears(-10);
            await Assert.ThrowsAsync<InvalidAgeException>(() => Customers.UpdateBasicCustomerInfo(token, me));
            await Assert.ThrowsAsync<InvalidAgeException>(() => Customers.UpdateCustomerName(token, me));
            await Assert.ThrowsAsync<InvalidAgeException>(() => Customers.UpdateCustomerAddress(token, me));

            await Assert.ThrowsAsync<InvalidCredentialsException>(() => Customers.UpdatePassword(token, "Wrong123", "Changed34"));
            // A null current password is treated like a wrong one.
            await Assert.ThrowsAsync<InvalidCredentialsException>(() => Customers.UpdatePassword(token, null, "Changed34"));
            await Assert.ThrowsAsync<PasswordPolicyViolationException>(() => Customers.UpdatePassword(token, Password, "Short1"));

            Task Email(string password, string email) => Customers.UpdateEmail(token, new MailUpdateModel { OldPassword = password, NewEmail = email });
            // A wrong password on an email change gives AccessDeniedException, unlike
            // InvalidCredentialsException for UpdatePassword and WrongPasswordException for
            // Delete.
            await Assert.ThrowsAsync<AccessDeniedException>(() => Email("Wrong123", NewEmail()));
            await Assert.ThrowsAsync<InvalidRequestException>(() => Email(Password, ""));
            await Assert.ThrowsAsync<InvalidEmailAddressException>(() => Email(Password, "no-address"));
            await Assert.ThrowsAsync<EmailInUseException>(() => Email(Password, taken.Email));
            await Assert.ThrowsAsync<BannedEmailException>(() => Email(Password, "anna@banned.example"));

            Backend.Notification other;
            lock (_store)
            {
                other = _store.SendNotification(taken.Id);
            }
            // A notification sent to the other member cannot be confirmed with this member's
            // token, even with its correct hash.
            await Assert.ThrowsAsync<InvalidCredentialsException>(() => Customers.ConfirmNotification(token, other.Aid, "wrong"));
            await Assert.ThrowsAsync<InvalidCredentialsException>(() => Customers.ConfirmNotification(token, other.Aid, other.Hash));

            // An empty password on Delete is InvalidRequestException, a wrong one
            // WrongPasswordException.
            await Assert.ThrowsAsync<InvalidRequestException>(() => Customers.Delete(token, ""));
            await Assert.ThrowsAsync<WrongPasswordException>(() => Customers.Delete(token, "Wrong123"));
        }

        #endregion

        #region Loyalty cards and promotion

        [Fact]
        public async Task Cards_AddsAPlasticCard_AndReadsTheActivities()
        {
            var token = (await Member()).Token;

            await Cards.AddCard(token, new LoyalityCard { UniqueName = "4006381333931" });
            var history = await Cards.GetLoyalityPointsHistory(token);

            // The added number shows up as the customer's PlasticCard.
            Assert.Equal("4006381333931", (await Customers.GetUserAccountInfo(token)).PlasticCard.UniqueName);
            Assert.Equal(200, history.LoyaltyPointActivities.Single().Points);
            Assert.Equal(200, history.ExpiryPoints);
        }

        [Fact]
        public async Task Cards_HandledErrors()
        {
            var token = (await Member()).Token;
            Task Add(string number) => Cards.AddCard(token, new LoyalityCard { UniqueName = number });

            await Assert.ThrowsAsync<InvalidLoyaltyCardNumberException>(() => Add(""));
            // A number that differs from the accepted one only in its last digit is refused, as is
            // an empty one.
            await Assert.ThrowsAsync<InvalidLoyaltyCardNumberException>(() => Add("4006381333932"));
            await Add("4006381333931");
            await Assert.ThrowsAsync<LoyalityCardAlreadyRegisteredException>(() => Add("4006381333931"));
            // With no replacements allowed per year, adding a second plastic card is refused.
            _settings.CardReplacementsPerYear = 0;
            await Assert.ThrowsAsync<YearlyLimitReachedException>(() => Add("5901234123457"));
            // With both limits in force, CardsLimitReachedException is expected; the member
            // already has the digital card and one plastic card, two in all.
            _settings.MaxCards = 2;
            await Assert.ThrowsAsync<CardsLimitReachedException>(() => Add("5901234123457"));
            // DeletedMember is awaited inside the lambda, so the deleted account is created as
            // part of the asserted call.
            await Assert.ThrowsAsync<CustomerNotFoundException>(async () => await Cards.GetLoyalityPointsHistory(await DeletedMember()));
        }

        [Fact]
        public async Task Promotion_GivesTheImageUrl()
        {
            var token = (await Member()).Token;

            var image = await Mvx.Resolve<IPromotionBackendService>().GetPromotionImage(token);

            // The promotion image is expected at the server's base URL joined with
            // "images/promotion.png".
            Assert.Equal(Backend.BackendServer.BaseUrl(_server) + "images/promotion.png", image.ResourceName);
        }

        #endregion

        #region Top rewards

        [Fact]
        public async Task TopReward_RedeemsAndChecksOut_AndCountsTheStock()
        {
            var (customer, token) = await Member();

            // The transaction Id from the first call is used in the checkout call and ends the
            // checkout URL.
            var transaction = await TopRewards.GetTransactionId(token, "reward_small_fries");
            var checkout = await TopRewards.GetRewardCheckoutUrl(transaction, customer.Id, customer.Email, "reward_small_fries");
            // The product count is asked for by "playstation", while rewards are named with keys
            // such as "reward_playstation".
            var count = await TopRewards.GetTopRewardProductCount("playstation");

            Assert.True(checkout.Success);
            Assert.EndsWith("top-rewards/checkout/" + transaction, checkout.Url.AbsoluteUri);
            Assert.Equal((true, 3), (count.Success, count.Count));
        }

        [Fact]
        public async Task TopReward_HandledErrors()
        {
            var (customer, token) = await Member();
            // The first redemption of this reward succeeds, so the next one on the following line
            // reaches the limit.
            await TopRewards.GetTransactionId(token, "reward_small_fries");

            await Assert.ThrowsAsync<TopRewardLimitReachedException>(() => TopRewards.GetTransactionId(token, "reward_small_fries"));
            lock (_store)
            {
                // The stock is set to zero under the store's lock, so the next redemption of this
                // prize is refused as out of stock.
                _store.Prizes.Single(p => p.NameKey == "reward_playstation").Stock = 0;
            }
            await Assert.ThrowsAsync<TopRewardOutOfStockException>(() => TopRewards.GetTransactionId(token, "reward_playstation"));
            // An unknown reward key gives the general TopRewardException.
            await Assert.ThrowsAsync<TopRewardException>(() => TopRewards.GetTransactionId(token, "unknown"));
            // An unknown transaction Id and an empty product name come back as
            // UnexpectedBackendException.
            await Assert.ThrowsAsync<UnexpectedBackendException>(() => TopRewards.GetRewardCheckoutUrl("unknown", customer.Id, customer.Email, "reward_small_fries"));
            await Assert.ThrowsAsync<UnexpectedBackendException>(() => TopRewards.GetTopRewardProductCount(""));
        }

        #endregion
    }
}
