using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	/// <summary>
	/// Requests the reset mail and sets the new password from the mailed token.
	/// </summary>
	public class PasswordResetProcessService : IPasswordResetProcessService
	{
		private readonly IPasswordResetBackendService _passwordResetBackendService;
		private readonly IUnregisteredUserDataService _unregisteredUserDataService;
		private readonly IExceptionReportingService _exceptionReportingService;

		public PasswordResetProcessService(IPasswordResetBackendService passwordResetBackendService,
		                                   IUnregisteredUserDataService unregisteredUserDataService,
		                                   IExceptionReportingService exceptionReportingService)
		{
			_passwordResetBackendService = passwordResetBackendService;
			_unregisteredUserDataService = unregisteredUserDataService;
			_exceptionReportingService = exceptionReportingService;
		}

		public async Task<bool> RequestPasswordReset(string email)
		{
			await _passwordResetBackendService.RequestPasswordReset(email).ConfigureAwait(false);
			return true;
		}

		/// <summary>
		/// Failures are reported with an alert and give false. On success the account's email and
		/// the new password are kept for TryToLogin.
		/// </summary>
		public async Task<bool> ResetPassword(string token, string password)
		{
			try
			{
				UserAccount account = await _passwordResetBackendService.ResetPassword(token, password).ConfigureAwait(false);
				if (account == null)
				{
					return false;
				}

				_unregisteredUserDataService.UnregisteredUserAccount = new UnregisteredUserAccount
				{
					Email = account.Email,
					Password = password
				};
				return true;
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex);
				return false;
			}
		}
	}
}
