using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using QuasaDex.Data.Core.Caching;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
    /// <summary>
    /// Service that handles the session
    /// </summary>
    public class SessionProcessService : MvxNavigatingObject, ISessionProcessService
    {
        /// <summary>
        /// Time window in seconds after a failed backend call during which the refresh of an
        /// expired token is skipped.
        /// </summary>
        const int _syncTimeAfterUnexpectedBackendExceptionWasThrown = 10; //10 sec
        readonly ISessionDataService _sessionDataService;
        readonly ILoginBackendService _loginBackendService;
        readonly IExceptionReportingService _exceptionReportingService;
        readonly INMDeviceInfoService _deviceInfoService;
        readonly INMFileCacheService _fileCacheService;
        readonly ILoyalityCardDataService _loyalityCardDataService;
        readonly ICustomerDataService _customerDataService;
        readonly IUserPreferencesService _userPreferencesService;
        /// <summary>
        /// Keyed by access token, so concurrent refreshes of the same token share one backend
        /// request.
        /// </summary>
        readonly NMTaskCollapser<OAuthToken> _refreshTokenCollapser = new NMTaskCollapser<OAuthToken>();

        DateTime _timeUnexpectedBackendExceptionWasThrownAt;

        IMvxMessenger _messenger;

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionProcessService"/> class.
        /// </summary>
        /// <param name="sessionDataService">Session data service.</param>
        /// <param name="loginBackendService">Login backend service.</param>
        /// <param name="exceptionReportingService">Exception reporting service.</param>
        /// <param name="deviceInfoService">Device information service.</param>
        /// <param name="fileCacheService">File cache service for clearing the content cache.</param>
        /// <param name="loyalityCardDataService">Loyality card data service.</param>
        /// <param name="messenger">Messenger.</param>
        /// <param name="userPreferencesService">User preferences service</param>
        /// <param name="customerDataService">Customer data service holding the cached customer.</param>
        public SessionProcessService(ISessionDataService sessionDataService,
                                     ILoginBackendService loginBackendService,
                                     IExceptionReportingService exceptionReportingService,
                                     INMDeviceInfoService deviceInfoService,
                                     INMFileCacheService fileCacheService,
                                     ILoyalityCardDataService loyalityCardDataService,
                                     IMvxMessenger messenger,
                                     IUserPreferencesService userPreferencesService,
                                     ICustomerDataService customerDataService)
        {
            _sessionDataService = sessionDataService;
            _loginBackendService = loginBackendService;
            _exceptionReportingService = exceptionReportingService;
            _deviceInfoService = deviceInfoService;
            _loyalityCardDataService = loyalityCardDataService;
            _customerDataService = customerDataService;
            _fileCacheService = fileCacheService;

            _messenger = messenger;
            _userPreferencesService = userPreferencesService;
        }

        /// <summary>
        /// Logs out the current user
        /// </summary>
        public void Logout()
        {
            // The cache clear is started but not awaited, so Logout returns before the files are
            // gone.
            _sessionDataService.ClearSession();
            _loyalityCardDataService.DeleteAll();
            _customerDataService.Customer = null;
			_fileCacheService.ClearAsync();
            _userPreferencesService.HasSyncPushAfterLogin = false;
        }

        /// <summary>
        /// Returns a value indicating if there is a persisted user with its logged-in session 
        /// </summary>
        /// <returns>True, if there is a persisted user, otherwise false</returns>
        public bool IsLoggedIn()
        {
            return _sessionDataService.GetCredentials() != null;
        }

        /// <summary>
        /// Persists the given session data
        /// </summary>
        /// <param name="sessionData">Session data to persist</param>
        public void SaveCredentials(OAuthToken sessionData)
        {
            _sessionDataService.Save(sessionData);
        }

        /// <summary>
        /// Returns the session data for the logged-in user
        /// </summary>
        /// <returns>Session data</returns>
        public OAuthToken GetSessionData()
        {
            return _sessionDataService.GetCredentials();
        }

        /// <summary>
        /// Wrapper method that invokes an action performed with backend and a valid user session
        /// If necessary refreshes the session before or after performing the action.
        /// If the refreshing still produces an invalid session the method throws an exception.
        /// </summary>
        /// <param name="action">Action to be performed with the current/refreshed session</param>
        /// <param name="forceTokenRefresh">make sure that a new token is requested instead of reusing the old one</param>
        public async Task InvokeWithSessionToken(Func<OAuthToken, Task> action, bool forceTokenRefresh = false)
        {
            await InvokeWithSessionToken(async (token) =>
            {
                await action(token);
                return true;
            }, forceTokenRefresh);
        }

        /// <summary>
        /// Wrapper method that invokes an action performed with backend and a valid user session
        /// If necessary refreshes the session before or after performing the action.
        /// If the refreshing still produces an invalid session the method throws an exception.
        /// </summary>
        /// <returns>The value returned by the action performed</returns>
        /// <param name="action">Action to be performed with the current/refreshed session</param>
        /// <param name="forceTokenRefresh">make sure that a new token is requested instead of reusing the old one</param>
        /// <typeparam name="TResult">The generic type returned by the performed action</typeparam>
        public async Task<TResult> InvokeWithSessionToken<TResult>(Func<OAuthToken, Task<TResult>> action, bool forceTokenRefresh = false)
        {
            try
            {
                return await TryInvokeWithSessionToken(action, forceTokenRefresh);
            }
            catch (CustomerNotFoundException e)
            {
                _exceptionReportingService.ReportException(e);
				Logout();
                _messenger.Publish(new LogoutMessage(this));
                // "throw e" resets the stack trace to this line.
                throw e;
            }
            catch (SessionExpiredException e)
            {
                _exceptionReportingService.ReportException(e);
				Logout();
                _messenger.Publish(new LogoutMessage(this));
                throw e;
            }
        }

        async Task<TResult> TryInvokeWithSessionToken<TResult>(Func<OAuthToken, Task<TResult>> action, bool forceTokenRefresh)
        {
            var token = _sessionDataService.GetCredentials();

            if (token != null)
            {
                if (token.Expired || forceTokenRefresh)
                {
                    // A recent backend failure skips the refresh and fails fast for up to 10
                    // seconds; a forced refresh always goes through.
                    if (!forceTokenRefresh && ShouldSkipTokenRefresh)
                    {
                        Mvx.Trace("Skipping refreshing token");
                        throw new UnexpectedBackendException();
                    }
                    else
                    {
                        Mvx.Trace("Refreshing token");
                        token = await RefreshToken(token);
                    }
                }

                try
                {
                    // If action throws SessionExpiredException, the token is refreshed once and
                    // action is retried; a second expiry propagates to the caller.
                    return await action(token);
                }
                catch (SessionExpiredException)
                {
                    //maybe the session token which was used has not expired yet but was invalidated for some other reason. 
                    //In this case we want to refresh the token.
                    //Note: This may continously trigger a token refresh if the new tokens are accepted but also rejected and 
                    //      invalidated immediately by the backend.
                    token = _sessionDataService.GetCredentials();
                    // Reloads the token from storage because another caller may already have
                    // refreshed it.
                    token = await RefreshToken(token);
                    return await action(token);
                }
                catch (Exception e)
                {
                    // Every other failure starts the 10-second window in which expired tokens are
                    // not refreshed.
                    _timeUnexpectedBackendExceptionWasThrownAt = DateTime.UtcNow;
                    throw e;
                }
            }
            // No stored credentials count as an expired session, so the caller signs out.
            throw new SessionExpiredException(token);
        }

        bool ShouldSkipTokenRefresh
        {
            get
            {
                // DateTime's default value means no failure has been recorded yet.
                if (_timeUnexpectedBackendExceptionWasThrownAt == default(DateTime))
                {
                    return false;
                }
                var secondsSince = DateTime.UtcNow.Subtract(_timeUnexpectedBackendExceptionWasThrownAt).TotalSeconds;
                return (secondsSince < _syncTimeAfterUnexpectedBackendExceptionWasThrown);
            }
        }

        /// <summary>
        /// The new token is saved before it is returned, so later callers read it from storage.
        /// </summary>
        async Task<OAuthToken> RefreshToken(OAuthToken token)
        {
            try
            {
                return await _refreshTokenCollapser.RunCollapsed(token.AccessToken,
                                                                 async () =>
                {
                    var newToken = await _loginBackendService.RefreshLogin(token);
                    SaveCredentials(newToken);
                    return newToken;
                });
            }
            catch (AggregateException ae)
            {
                // Unwraps the exception so callers can catch SessionExpiredException and the
                // others by type.
                var flattenedException = ae.Flatten();
                throw flattenedException.InnerException;
            }
        }
    }
}
