/*
 * Simulated login backend that answers without a server. Each call waits a while, may fail at
 * random, and answers from MockUtil or fixed rules instead of HTTP.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// <summary>
    /// Mock of the login backend service
    /// </summary>
    public class MockLoginBackendService : ILoginBackendService
    {
        const int DefaultMockBackendDelay = 250;
        const int AdditionalMockBackendDelay = 500;

        /// <summary>
        /// Gets or sets a value indicating whether the mock simulates backend delays
        /// </summary>
        public bool UseDelays { get; set; } = true;

        public async Task<OAuthToken> Login(string email, string password)
        {
            return await Task.Run(async () =>
            {
                if (UseDelays)
                {
                    await Task.Delay(DefaultMockBackendDelay).ConfigureAwait(false);
                }

                // Next(100) gives 0 to 99, and 20 of those values (0, 5, ..., 95) are divisible by
                // 5, so about one login in five fails before the credentials are looked at.
                if (new Random().Next(100) % 5 == 0)
                {
                    throw new UnexpectedBackendException();
                }

                if (string.IsNullOrEmpty(password) || password.Length < 3 ||
                    password.ToUpper().StartsWith("I", StringComparison.CurrentCultureIgnoreCase))
                {
                    throw new InvalidCredentialsException();
                }

                // A password ending in "long", e.g. "pwlong", adds 500 ms on top of the first 250
                // ms, but only while UseDelays is on.
                if (UseDelays && password.EndsWith("long", StringComparison.OrdinalIgnoreCase))
                {
                    await Task.Delay(AdditionalMockBackendDelay).ConfigureAwait(false);
                }

                var sessionData = MockUtil.GetSessionForUser(email, password);
                if (sessionData == null)
                {
                    throw new InvalidCredentialsException();
                }
                return sessionData;
            }).ConfigureAwait(false);
        }

        // Gives a new session for the token's account; an unknown token is rejected.
        public async Task<OAuthToken> RefreshLogin(OAuthToken token)
        {
            // Unlike Login, this delay ignores UseDelays.
            await Task.Delay(DefaultMockBackendDelay).ConfigureAwait(false);
            MockUtil.TryToRandomlyThrowException<UnexpectedBackendException>();
            var account = MockUtil.FindForSession(token);
            if (account == null)
            {
                throw new InvalidCredentialsException();
            }
            return MockUtil.GetSessionForUser(account.Email, null);
        }

        public async Task NotifySuccessfulLogin(Token token, string applicationId)
        {
            // Waits one second and never fails, whatever the token or id.
            await Task.Delay(1000).ConfigureAwait(false);
        }
    }
}
