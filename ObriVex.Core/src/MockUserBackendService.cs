/*
 * Simulates the customer backend in memory: each call waits a fixed delay, most then may fail at
 * random through MockUtil, and reads and updates find the account through MockUtil.FindForSession.
 * Updates write into the UserAccount object that lookup returns rather than into a copy. The app
 * version is the only state this class keeps, and it is null until SendCurrentAppVersion stores a
 * value. Methods that change nothing still call FindAccount, so an unknown session makes them
 * throw CustomerNotFoundException.
 */
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// Mock of the customer backend service
    /// </summary>
    public class MockUserBackendService : ICustomerBackendService
    {
        /// <summary>
        /// Copies the matching mock account into a Customer after a one-second delay.
        /// </summary>
        public async Task<Customer> GetUserAccountInfo(OAuthToken sessionData)
        {
            await Task.Delay(1000);
            var account = MockUtil.FindForSession(sessionData);
            var customer = new Customer();
            // Fails when no mock account matches the session, since account is then used without a
            // null check.
            customer.Email = account.Email;
            customer.FirstName = account.FirstName;
            customer.LastName = account.LastName;
            customer.DateOfBirth = account.DateOfBirth;
            customer.Gender = account.Gender;
            return customer;
        }

        // The mock keeps the last sent app version per instance.
        private string _appVersion;

        /// <summary>
        /// Returns the same stored value as GetCurrentAppVersion, but this one can also fail at
        /// random first.
        /// </summary>
        public async Task<string> GetVersionInfo(OAuthToken sessionData)
        {
            await Task.Delay(300);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            return _appVersion;
        }

        public async Task<string> GetCurrentAppVersion(OAuthToken sessionData)
        {
            await Task.Delay(300);
            return _appVersion;
        }

        /// <summary>
        /// No random failure here, so sending a version and then calling GetCurrentAppVersion on
        /// the same instance returns it.
        /// </summary>
        public async Task SendCurrentAppVersion(OAuthToken sessionData, string appVersion)
        {
            await Task.Delay(300);
            _appVersion = appVersion;
        }

        public async Task UpdateCustomerName(OAuthToken token, Customer customer)
        {
            await Task.Delay(500);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            var account = FindAccount(token);
            account.FirstName = customer.FirstName;
            account.LastName = customer.LastName;
        }

        public async Task UpdateBasicCustomerInfo(OAuthToken token, Customer customer)
        {
            // UpdateCustomerName runs first, so this call takes its 500 ms delay and its random
            // failure. If that fails, the date of birth and gender stay unchanged. The account is
            // then looked up a second time for the remaining fields.
            await UpdateCustomerName(token, customer);
            var account = FindAccount(token);
            account.DateOfBirth = customer.DateOfBirth;
            account.Gender = customer.Gender;
        }

        public async Task UpdateCustomerAddress(OAuthToken token, Customer customer)
        {
            await Task.Delay(500);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            // The address is not stored; the lookup only checks that the session maps to an
            // account.
            FindAccount(token);
        }

        public async Task UpdatePassword(OAuthToken token, string oldPassword, string newPassword)
        {
            await Task.Delay(500);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            FindAccount(token);
        }

        public async Task UpdateEmail(OAuthToken token, MailUpdateModel mailUpdaterObject)
        {
            await Task.Delay(500);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            FindAccount(token).Email = mailUpdaterObject.NewEmail;
        }

        public async Task UpdateOptIns(OAuthToken token, bool generalOptIn, bool promotionOptIn, bool pushOptIn)
        {
            await Task.Delay(500);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            var account = FindAccount(token);
            account.UserPreferences.GeneralOptin = generalOptIn;
            account.UserPreferences.PromotionsOptin = promotionOptIn;
        }

        public async Task UpdatePushIdentifier(OAuthToken token, string pushIdentifier)
        {
            await Task.Delay(300);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            FindAccount(token);
        }

        public async Task ConfirmNotification(OAuthToken token, string aid, string hash)
        {
            await Task.Delay(300);
            FindAccount(token);
        }

        public async Task<bool> Delete(OAuthToken token, string password)
        {
            // Returns true whenever no exception is thrown; the account is not removed.
            await Task.Delay(1000);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            FindAccount(token);
            return true;
        }

        /// <summary>
        /// Shared by all update methods. The exception carries the token's access token, or null
        /// when the token itself is null.
        /// </summary>
        private static UserAccount FindAccount(OAuthToken token)
        {
            var account = MockUtil.FindForSession(token);
            if (account == null)
            {
                throw new CustomerNotFoundException(token?.AccessToken);
            }
            return account;
        }
    }
}
