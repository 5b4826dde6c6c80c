using System;
using System.Threading.Tasks;
using QuasaDex.Network.Core.Reachability;

namespace ObriVex.Core
{
	/// <summary>
	/// Logs the user in and keeps the session. The credentials entered during registration or a
	/// password reset are kept by IUnregisteredUserDataService for TryToLogin.
	/// </summary>
	public class LoginProcessService : ILoginProcessService
	{
		private readonly ILoginBackendService _loginBackendService;
		private readonly ISessionProcessService _sessionProcessService;
		private readonly IAppInstallationDataService _appInstallationDataService;
		private readonly IUnregisteredUserDataService _unregisteredUserDataService;
		private readonly INMReachabilityService _reachabilityService;
		private readonly IExceptionReportingService _exceptionReportingService;

		public LoginProcessService(ILoginBackendService loginBackendService,
		                           ISessionProcessService sessionProcessService,
		                           IAppInstallationDataService appInstallationDataService,
		                           IUnregisteredUserDataService unregisteredUserDataService,
		                           INMReachabilityService reachabilityService,
		                           IExceptionReportingService exceptionReportingService)
		{
			_loginBackendService = loginBackendService;
			_sessionProcessService = sessionProcessService;
			_appInstallationDataService = appInstallationDataService;
			_unregisteredUserDataService = unregisteredUserDataService;
			_reachabilityService = reachabilityService;
			_exceptionReportingService = exceptionReportingService;
		}

		/// <summary>
		/// The token is saved before the backend is told about the login, so a failed notification
		/// leaves a session the caller has to log out.
		/// </summary>
		public async Task<bool> Login(string username, string password)
		{
			if (!await _reachabilityService.IsInternetConnectionAvailableAsync().ConfigureAwait(false))
			{
				throw new MissingInternetConnectionException();
			}

			OAuthToken token = await _loginBackendService.Login(username, password).ConfigureAwait(false);
			_sessionProcessService.SaveCredentials(token);

			await _loginBackendService.NotifySuccessfulLogin(token, _appInstallationDataService.AppIdentifier).ConfigureAwait(false);
			return true;
		}

		/// <summary>
		/// Without stored credentials the result is whether a session already exists. Failures are
		/// reported without an alert and give false.
		/// </summary>
		public async Task<bool> TryToLogin()
		{
			UnregisteredUserAccount account = _unregisteredUserDataService.UnregisteredUserAccount;

			if (account == null || string.IsNullOrEmpty(account.Email) || string.IsNullOrEmpty(account.Password))
			{
				return _sessionProcessService.IsLoggedIn();
			}

			try
			{
				await Login(account.Email, account.Password).ConfigureAwait(false);
				_unregisteredUserDataService.Clear();
				return true;
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex, false);
				return false;
			}
		}
	}
}
