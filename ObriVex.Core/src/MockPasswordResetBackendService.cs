/*
 * Simulated password reset. Requesting a reset succeeds only for addresses ending in .de, and
 * resetting returns a fixed sample account after a delay and a possible random failure.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// Mock of the password reset backend service
    /// </summary>
    public class MockPasswordResetBackendService : IPasswordResetBackendService
    {
        public async Task RequestPasswordReset(string email)
        {
            await Task.Delay(300);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            if (!email.EndsWith(".de", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new CustomerNotFoundException(email);
            }
        }

        public async Task<UserAccount> ResetPassword(string token, string password)
        {
            await Task.Delay(1000);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            // Token and password are ignored. The account's birth date is 16 years before now, and
            // it accepts the terms only when NextDouble exceeds 0.8, about one time in five.
            return new UserAccount
            {
                DateOfBirth = DateTime.Now.AddYears(-16),
                Email = "first@user.example",
                EmailVerified = true,
                FirstName = "First Name",
                LastName = "Last name",
                Gender = Gender.Sir,
                TermsOfUseAccepted = new Random().NextDouble() > 0.8,
                UserPreferences = new UserPreferences
                {
                    PromotionsOptin = false,
                    GeneralOptin = false
                }
            };
        }
    }
}
