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
    }
}
