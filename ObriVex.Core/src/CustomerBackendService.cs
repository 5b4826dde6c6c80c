/*
 * Wraps the customer-account endpoints. Each method asks IBackendUrlService for a URL, sends the
 * request through IBackendService, usually with the caller's OAuth token, and turns the response
 * into a value or a typed exception. The three calls that return data decide by status code alone
 * and parse only a 200 body. Most calls that change data treat any 2xx as success and look at the
 * status or error body only after a failure. No state is kept between calls;
 * CustomerProcessService runs each method inside InvokeWithSessionToken, which hands in the token.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Newtonsoft.Json;
using QuasaDex.Resources.Core;
using QuasaDex.Network.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Data.Core;


namespace ObriVex.Core
{
    /// <summary>
    /// Maps customer-account HTTP responses to typed exceptions. 500 and 503 become
    /// ServiceNotAvailableException. Other failures are usually decoded from the
    /// BackendResponseError body by its error code.
    /// </summary>
    public class CustomerBackendService : AbstractBackendService, ICustomerBackendService
    {
        /// <summary>
        /// Sends the HTTP requests and returns the raw response. Every request in this class is
        /// awaited with ConfigureAwait(false), so continuations do not need the caller's context.
        /// </summary>
        private readonly IBackendService _backendService;
        /// <summary>
        /// Builds every endpoint URL used here, so this class holds no paths or hosts of its own.
        /// </summary>
        private readonly IBackendUrlService _backendUrlService;
        private readonly ITempPreferencesService _tempPreferencesService;


        /// <summary>
        /// Only stores the injected services. Nothing else is kept between calls, so each method
        /// depends only on its arguments and these services.
        /// </summary>
        public CustomerBackendService(IBackendService backendService, IBackendUrlService backendUrlService, ITempPreferencesService tempPreferencesService)
        {
            _backendService = backendService;
            _backendUrlService = backendUrlService;
            _tempPreferencesService = tempPreferencesService;
        }


        /// <summary>
        /// This uses the status code directly and never reads an error body. A 401 is treated as an
        /// expired session and a 404 as a missing customer.
        /// </summary>
        public async Task<Customer> GetUserAccountInfo(OAuthToken token)
        {
            // The token goes with the GET. The switch below runs on the status alone, so an error
            // body from the backend is never examined on this call.
            var request = await _backendService.GetAsync(_backendUrlService.GetCustomerDataUrl(), token).ConfigureAwait(false);
            switch (request.StatusCode)
            {
                case HttpStatusCode.OK:
                    // Only a 200 body is parsed. Any other 2xx response falls through to
                    // UnexpectedBackendException.
                    return await request.Content.FromJsonToObject<Customer>();
                // The token that was rejected is carried in the exception.
                case HttpStatusCode.Unauthorized:
                    throw new SessionExpiredException(token);
                case HttpStatusCode.NotFound:
                    // This reads token.AccessToken, so a null token fails here before the intended
                    // exception is built.
                    throw new CustomerNotFoundException(token.AccessToken);
                // Both server-side statuses are grouped, so callers cannot tell a crash from
                // planned downtime on this call.
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                // Any status not listed above lands here, for example 400, 403 or 409.
                default:
                    throw new UnexpectedBackendException();
            }
        }

        /// <summary>
        /// A PUT with a null body, sent with the token. The 200 response body is parsed as a JSON
        /// string.
        /// </summary>
        public async Task<string> GetVersionInfo(OAuthToken token)
        {
            // Although this call only reads a value, it is sent as a PUT, and the null body is
            // handed to PutJsonStringAsync as it is.
            var request = await _backendService.PutJsonStringAsync(_backendUrlService.GetVersionInfoUrl(), null, token).ConfigureAwait(false);

            switch (request.StatusCode)
            {
                case HttpStatusCode.OK:
                    // The 200 body must be a JSON string literal. For example, a body of "4.2" in
                    // quotes yields the string 4.2.
                    return await request.Content.FromJsonToObject<string>();
                case HttpStatusCode.Unauthorized:
                    throw new SessionExpiredException(token);
                case HttpStatusCode.NotFound:
                    // As in GetUserAccountInfo, the access token becomes the exception message, so
                    // it ends up in the debug text of CustomerNotFoundException.
                    throw new CustomerNotFoundException(token.AccessToken);
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    throw new UnexpectedBackendException();
            }
        }

        /// <summary>
        /// Same status mapping as GetUserAccountInfo. Only the 200 body is deserialized.
        /// </summary>
        public async Task<string> GetCurrentAppVersion(OAuthToken token)
        {
            // A plain GET with the token. Its mapping matches the two calls above it.
            var request = await _backendService.GetAsync(_backendUrlService.GetCurrentAppVersionUrl(), token).ConfigureAwait(false);

            switch (request.StatusCode)
            {
                case HttpStatusCode.OK:
                    return await request.Content.FromJsonToObject<string>();
                case HttpStatusCode.Unauthorized:
                    throw new SessionExpiredException(token);
                case HttpStatusCode.NotFound:
                    throw new CustomerNotFoundException(token.AccessToken);
                case HttpStatusCode.InternalServerError:
                case HttpStatusCode.ServiceUnavailable:
                    throw new ServiceNotAvailableException();
                default:
                    throw new UnexpectedBackendException();
            }
        }

        /// <summary>
        /// Reports the app version to the backend. It returns nothing, and any failure surfaces
        /// only as an exception.
        /// </summary>
        public async Task SendCurrentAppVersion(OAuthToken token, string appVersion)
        {
            // The anonymous object serializes to a single property named "appVersion", after the
            // parameter name. Renaming the parameter changes the JSON key.
            var appVersionObject = new { appVersion };
            var url = _backendUrlService.SendCurrentAppVersionUrl();

            // Example: appVersion "3.1" gives the body {"appVersion":"3.1"}, sent by PUT together
            // with the token.
            var request = await _backendService.PutJsonStringAsync(url, JsonConvert.SerializeObject(appVersionObject), token).ConfigureAwait(false);

            // Any 2xx counts as success and the body is ignored.
            if (!request.IsSuccessStatusCode)
            {
                // The status is examined only after a failure, so a 2xx status never reaches this
                // switch.
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        // Every non-2xx status except 500 and 503 is expected to carry an error
                        // body. ThrowIfErrorIsNull covers a body that does not deserialize to one.
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        // Only error codes named here get their own exception. Any other code,
                        // InternalError included, becomes UnexpectedBackendException on this call.
                        switch (error.ErrorCode)
                        {
                            case ErrorCode.InvalidRequest:
                                throw new InvalidRequestException();
                            case ErrorCode.AccessDenied:
                                // The backend reports an invalid session as the AccessDenied code
                                // rather than as a 401 status.
                                throw new SessionExpiredException(token);
                            // This one is built without an argument, so it carries no token text,
                            // unlike the status-based 404 in GetUserAccountInfo.
                            case ErrorCode.CustomerNotFound:
                                throw new CustomerNotFoundException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// Unlike the other updates, the PUT is sent without the token. The token is used only to
        /// build SessionExpiredException.
        /// </summary>
        public async Task UpdateBasicCustomerInfo(OAuthToken token, Customer customer)
        {
            // The whole Customer is serialized, so every property it carries is sent, not just the
            // basic fields.
            var objectAsString = await customer.ToJson().ConfigureAwait(false);
            var url = _backendUrlService.GetBasicCustomerInfoUpdateUrl();

            var request = await _backendService.PutJsonStringAsync(url, objectAsString).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                // The same order as the other updates: status first, and the body is decoded only
                // for statuses other than 500 and 503.
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            // The backend flags an invalid birth date as InvalidDate, and it is
                            // surfaced as an age problem.
                            case ErrorCode.InvalidDate:
                                throw new InvalidAgeException();
                            case ErrorCode.AccessDenied:
                                throw new SessionExpiredException(token);
                            // An internal error reported in the body is treated the same as a 500
                            // or 503 status.
                            case ErrorCode.InternalError:
                                throw new ServiceNotAvailableException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// Sends the serialized Customer with the token. CustomerProcessService passes a new
        /// Customer in which only the names are set. Here an InternalError code in the body is not
        /// listed, so it ends up as UnexpectedBackendException rather than
        /// ServiceNotAvailableException.
        /// </summary>
        public async Task UpdateCustomerName(OAuthToken token, Customer customer)
        {
            var objectAsString = await customer.ToJson().ConfigureAwait(false);
            var url = _backendUrlService.GetUpdateCustomerNameUrl();

            var request = await _backendService.PutJsonStringAsync(url, objectAsString, token).ConfigureAwait(false);
            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            // An InvalidDate code still becomes an age error here, even though the
                            // request is about the name.
                            case ErrorCode.InvalidDate:
                                throw new InvalidAgeException();
                            case ErrorCode.AccessDenied:
                                throw new SessionExpiredException(token);
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// It maps more error codes than any other update here: InvalidRequest, InvalidDate,
        /// AccessDenied and InternalError each get their own exception.
        /// </summary>
        public async Task UpdateCustomerAddress(OAuthToken token, Customer customer)
        {
            // CustomerProcessService passes a Customer with only Address set, so the other fields
            // go out at their defaults.
            var objectAsString = await customer.ToJson().ConfigureAwait(false);
            var url = _backendUrlService.GetUpdateCustomerAddressUrl();

            var request = await _backendService.PutJsonStringAsync(url, objectAsString, token).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            case ErrorCode.InvalidRequest:
                                throw new InvalidRequestException();
                            case ErrorCode.InvalidDate:
                                throw new InvalidAgeException();
                            case ErrorCode.AccessDenied:
                                throw new SessionExpiredException(token);
                            case ErrorCode.InternalError:
                                throw new ServiceNotAvailableException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        public async Task UpdatePassword(OAuthToken token, string oldPassword, string newPassword)
        {
            // Serializes to {"oldPassword":…,"newPassword":…}. The property names come from the
            // local names, so renaming them changes the wire format.
            var passwordObject = new { oldPassword, newPassword };
            var url = _backendUrlService.GetChangePasswordUrl();

            // Example: oldPassword "a1" and newPassword "b2" give
            // {"oldPassword":"a1","newPassword":"b2"}, sent by PUT with the token.
            var request = await _backendService.PutJsonStringAsync(url, JsonConvert.SerializeObject(passwordObject), token).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            // A wrong old password and a malformed request both surface as
                            // InvalidCredentialsException.
                            case ErrorCode.AccessDenied:
                            case ErrorCode.InvalidRequest:
                                throw new InvalidCredentialsException();
                            // Built without an argument, so no token or e-mail appears in its
                            // message.
                            case ErrorCode.CustomerNotFound:
                                throw new CustomerNotFoundException();
                            // CustomerProcessService checks the new password locally before
                            // calling this method, so this case is reached only when the backend
                            // rejects a password that passed that check.
                            case ErrorCode.PasswordPolicyViolated:
                                throw new PasswordPolicyViolationException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// The body is the serialized MailUpdateModel. CustomerProcessService fills it with the new
        /// address and the current password, and it logs in again after this returns.
        /// </summary>
        public async Task UpdateEmail(OAuthToken token, MailUpdateModel mailUpdaterObject)
        {
            // This await has no ConfigureAwait(false), so the continuation may resume on the
            // captured context.
            var json = await mailUpdaterObject.ToJson();
            var url = _backendUrlService.GetUpdateEmailUrl();

            var request = await _backendService.PutJsonStringAsync(url, json, token).ConfigureAwait(false);
            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            case ErrorCode.InvalidRequest:
                                throw new InvalidRequestException();
                            case ErrorCode.InvalidEmail:
                                // NewEmail is the address passed to the exceptions, including
                                // CustomerNotFoundException.
                                throw new InvalidEmailAddressException(mailUpdaterObject.NewEmail);
                            case ErrorCode.CustomerNotFound:
                                throw new CustomerNotFoundException(mailUpdaterObject.NewEmail);
                            // The new address is already registered to another account.
                            case ErrorCode.AlreadyRegisteredEmail:
                                throw new EmailInUseException(mailUpdaterObject.NewEmail);
                            case ErrorCode.AccessDenied:
                                // Unlike the other calls here, AccessDenied becomes
                                // AccessDeniedException rather than a session expiry.
                                throw new AccessDeniedException();
                            // Unlike the other address errors, this exception gets no e-mail.
                            case ErrorCode.BannedEmail:
                                throw new BannedEmailException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// All three consents are sent together on every call. The caller must pass the current
        /// value of each flag, not just the one that changed.
        /// </summary>
        public async Task UpdateOptIns(OAuthToken token, bool generalOptIn, bool promotionOptIn, bool pushOptIn)
        {
            var url = _backendUrlService.GetUpdateOptInsUrl();

            // Example: UpdateOptIns(token, true, false, false) sends an update with GeneralOptin
            // true and both PromotionOptin and PushOptin false. A consent the caller leaves false
            // is stored as withdrawn.
            var update = new CustomerOptInUpdate()
            {
                GeneralOptin = generalOptIn,
                PromotionOptin = promotionOptIn,
                PushOptin = pushOptIn
            };

            // The wire field names come from how CustomerOptInUpdate serializes itself, not from
            // the parameter names.
            var json = await update.ToJson().ConfigureAwait(false);

            var request = await _backendService.PutJsonStringAsync(url, json, token).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            case ErrorCode.InvalidRequest:
                                throw new InvalidRequestException();
                            case ErrorCode.AccessDenied:
                                throw new SessionExpiredException(token);
                            case ErrorCode.CustomerNotFound:
                                throw new CustomerNotFoundException();
                            case ErrorCode.InternalError:
                                throw new ServiceNotAvailableException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// Every failure becomes UnexpectedBackendException with no body parsing, so 500 and 503
        /// are not told apart here.
        /// </summary>
        public async Task UpdatePushIdentifier(OAuthToken token, string pushIdentifier)
        {
            // The device push identifier is wrapped as PushToken, and that object is what goes
            // over the wire.
            var registration = new PushNotificationRegistration
            {
                PushToken = pushIdentifier
            };

            var objectAsString = await registration.ToJson().ConfigureAwait(false);
            var url = _backendUrlService.PutPushNotificationTokenUrl();

            var request = await _backendService.PutJsonStringAsync(url, objectAsString, token).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                // Neither the status nor the body is read, so callers get the same exception for
                // every failure.
                throw new UnexpectedBackendException();
            }
        }

        /// <summary>
        /// aid and hash go into the URL. The POST body is an empty string.
        /// </summary>
        public async Task ConfirmNotification(OAuthToken token, string aid, string hash)
        {
            // The confirmation values travel only in the URL built by ConfirmNotificationUrl,
            // never in the body.
            var url = _backendUrlService.ConfirmNotificationUrl(aid, hash);

            // A POST with the token and an empty string as its body.
            var request = await _backendService.PostJsonStringAsync(url, "", token).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            // This uses the same error-code mapping as UpdatePassword, so an
                            // AccessDenied code here also surfaces as InvalidCredentialsException.
                            case ErrorCode.AccessDenied:
                            case ErrorCode.InvalidRequest:
                                throw new InvalidCredentialsException();
                            case ErrorCode.CustomerNotFound:
                                throw new CustomerNotFoundException();
                            case ErrorCode.PasswordPolicyViolated:
                                throw new PasswordPolicyViolationException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }
        }

        /// <summary>
        /// password is posted as the raw body string without JSON wrapping.
        /// </summary>
        public async Task<bool> Delete(OAuthToken token, string password)
        {
            // The account is deleted by a POST to this URL, authorised by the token and the user's
            // password.
            var url = _backendUrlService.GetDeleteCustomerUrl();

            // Example: a password of abc is sent as the three characters abc, with no quotes and
            // no JSON object around them.
            var request = await _backendService.PostJsonStringAsync(url, password, token).ConfigureAwait(false);

            if (!request.IsSuccessStatusCode)
            {
                switch (request.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                    case HttpStatusCode.ServiceUnavailable:
                        throw new ServiceNotAvailableException();
                    default:
                        // As in the updates, the body is decoded only for statuses other than 500
                        // and 503.
                        var error = await request.Content.FromJsonToObject<BackendResponseError>().ConfigureAwait(false);
                        ThrowIfErrorIsNull(error);
                        switch (error.ErrorCode)
                        {
                            case ErrorCode.InvalidRequest:
                                throw new InvalidRequestException();
                            case ErrorCode.AccessDenied:
                                // On this call, AccessDenied means the password was rejected.
                                throw new WrongPasswordException();
                            case ErrorCode.CustomerNotFound:
                                throw new CustomerNotFoundException();
                            // An InternalError code in the body is treated like a 500 or 503
                            // status, so callers see the same exception for both.
                            case ErrorCode.InternalError:
                                throw new ServiceNotAvailableException();
                            default:
                                throw new UnexpectedBackendException();
                        }
                }
            }

            // Every failure path throws first, so the only value ever returned is true.
            return request.IsSuccessStatusCode;

        }
    }
}
