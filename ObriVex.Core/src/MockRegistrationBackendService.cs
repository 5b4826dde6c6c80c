/*
 * Simulated registration backend that stores nothing. It checks email format through the injected
 * validation service, treats .de addresses as free, fakes random backend failures and builds
 * accounts from the input.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// Mock of the registration backend service
    /// </summary>
    public class MockRegistrationBackendService : IRegistrationBackendService
    {
        readonly IEmailValidationService _emailValidationService;

        public MockRegistrationBackendService(IEmailValidationService emailValidationService)
        {
            _emailValidationService = emailValidationService;
        }

        public async Task<bool> IsEmailInUse(string email)
        {
            await Task.Delay(300);
            // About one call in five (Next(100) values 0, 5, ..., 95) throws before the address is
            // even validated.
            if (new Random().Next(100) % 5 == 0)
            {
                throw new UnexpectedBackendException();
            }
            if (!_emailValidationService.IsEmailValid(email))
            {
                throw new InvalidEmailAddressException(email);
            }
            if (email.EndsWith(".de", StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }
            return true;
        }

        public async Task<UserAccount> Register(UnregisteredUserAccount userAccount)
        {
            await Task.Delay(500);
            // Here validation runs before the random failure, so an invalid address always yields
            // InvalidEmailAddressException.
            if (!_emailValidationService.IsEmailValid(userAccount.Email))
            {
                throw new InvalidEmailAddressException(userAccount.Email);
            }
            if (new Random().Next(100) % 5 == 0)
            {
                throw new UnexpectedBackendException();
            }
            // New accounts start unverified and without accepted terms; only the names and the
            // email are copied from the input.
            return new UserAccount
            {
                FirstName = userAccount.FirstName,
                LastName = userAccount.LastName,
                TermsOfUseAccepted = false,
                Email = userAccount.Email,
                EmailVerified = false
            };
        }

        // Every token confirms; the returned customer is verified.
        public async Task<Customer> ConfirmEmailAddress(string token, string applicationId)
        {
            // Neither the token nor the application id is read.
            await Task.Delay(300);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            return new Customer
            {
                EmailVerified = true
            };
        }
    }
}
