/*
 * Wraps the registration calls to the backend: checking whether an email is taken, creating an
 * account and confirming an email address. Each method builds its URL through the URL service,
 * calls the backend service and returns a parsed result on a success status. Failures follow one
 * shared pattern. Status 500 and 503 become ServiceNotAvailableException. Any other failing status
 * is parsed as a BackendResponseError whose ErrorCode selects a specific exception, and unlisted
 * codes become UnexpectedBackendException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MvvmCross.Core;
using MvvmCross.Platform;
using QuasaDex.Data.Core;
using Newtonsoft.Json;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;
using QuasaDex.Notifications.Core;
using QuasaDex.Network.Core;
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
    public class RegistrationBackendService : AbstractBackendService, IRegistrationBackendService
    {
        /// <summary>
        /// Compared against the raw response text of the email-exists check. The match is exact and
        /// case-sensitive, so a body of "True", or of true wrapped in quotes or whitespace, counts
        /// as not in use.
        /// </summary>
        private const string ValueTrue = "true";
        private const string ValueFalse = "false";

        private readonly IBackendService _backendService;
        private readonly IBackendUrlService _backendUrlService;

        public RegistrationBackendService(IBackendService backendService, IBackendUrlService backendUrlService)
        {
            _backendService = backendService;
            _backendUrlService = backendUrlService;
        }

        /// <summary>
        /// Issues a GET and reads the answer from the plain-text body rather than from JSON.
        /// BannedEmail is the only error code mapped to a specific exception here.
        /// </summary>
        public async Task<bool> IsEmailInUse(string email)
        {
            var url = _backendUrlService.GetEmailExistsUrl(email);
            var request = await _backendService.GetAsync(url).ConfigureAwait(false);

            if (request.IsSuccessStatusCode)
            {
                var response = await request.Content.ReadAsStringAsync();
                // A null body on a success status skips the return and falls through to the status
                // switch. A success code is neither 500 nor 503, so it reaches the default branch
                // and the body is parsed as an error.
                if (response != null)
                {
                    return response.Equals(ValueTrue);
                }
            }

            switch (request.StatusCode)
            {
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    var error = await request.Content.FromJsonToObject<BackendResponseError>();
                    ThrowIfErrorIsNull(error);
                    switch (error.ErrorCode)
                    {
                        case ErrorCode.BannedEmail:
                            throw new BannedEmailException();
                        default:
                            throw new UnexpectedBackendException();
                    }
            }
        }

        /// <summary>
        /// Posts the account as JSON and returns the created account on success. Its error mapping
        /// covers the most codes of the three methods.
        /// </summary>
        public async Task<UserAccount> Register(UnregisteredUserAccount userAccount)
        {
            // The account is serialized before the URL is fetched, and the resulting JSON string
            // is posted as the request body.
            var json = await userAccount.ToJson().ConfigureAwait(false);
            var url = _backendUrlService.GetRegistrationUrl();

            var request = await _backendService.PostJsonStringAsync(url, json);

            if (request.IsSuccessStatusCode)
            {
                return await request.Content.FromJsonToObject<UserAccount>();
            }

            switch (request.StatusCode)
            {
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    var error = await request.Content.FromJsonToObject<BackendResponseError>();
                    ThrowIfErrorIsNull(error);
                    switch (error.ErrorCode)
                    {
                        // InvalidRequest and InvalidDate both become InvalidRequestException. The
                        // email-related codes carry the submitted address for the caller.
                        case ErrorCode.InvalidRequest:
                            throw new InvalidRequestException();
                        case ErrorCode.InvalidEmail:
                            throw new InvalidEmailAddressException(userAccount.Email);
                        case ErrorCode.InvalidDate:
                            throw new InvalidRequestException();
                        case ErrorCode.AlreadyRegisteredEmail:
                            throw new EmailInUseException(userAccount.Email);

                        case ErrorCode.PasswordPolicyViolated:
                            throw new PasswordPolicyViolationException();
                        case ErrorCode.InternalError:
                            throw new ServiceNotAvailableException();
                        case ErrorCode.InvalidCharacter:
                            throw new InvalidCharacterException();
                        case ErrorCode.BannedEmail:
                            throw new BannedEmailException();
                        default:
                            throw new UnexpectedBackendException();
                    }
            }
        }

        /// <summary>
        /// Posts an empty body to a URL that carries both the token and the app identifier, and
        /// returns the confirmed customer on success.
        /// </summary>
        public async Task<Customer> ConfirmEmailAddress(string token, string appIdentifier)
        {
            var url = _backendUrlService.GetEmailConfirmUri(token, appIdentifier);

            var request = await _backendService.PostJsonStringAsync(url, "");
            if (request.IsSuccessStatusCode)
            {
                return await request.Content.FromJsonToObject<Customer>();
            }

            switch (request.StatusCode)
            {
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    var error = await request.Content.FromJsonToObject<BackendResponseError>();
                    ThrowIfErrorIsNull(error);
                    switch (error.ErrorCode)
                    {
                        // NoActionPending is read as the address already being verified.
                        // InvalidRequest and Expired both raise InvalidRequestException with the
                        // token attached.
                        case ErrorCode.NoActionPending:
                            throw new EmailAddressAlreadyVerifiedException(token);
                        case ErrorCode.InvalidRequest:
                        case ErrorCode.Expired:
                            throw new InvalidRequestException(token);
                        case ErrorCode.InternalError:
                            throw new ServiceNotAvailableException();
                        default:
                            throw new UnexpectedBackendException();
                    }
            }
        }

    }
}
