using System;
using System.Threading.Tasks;
using QuasaDex.Network.Core.Reachability;

namespace ObriVex.Core
{
	/// <summary>
	/// Registration steps that need the backend, plus the age gate of step 3.
	/// </summary>
	public class RegistrationProcessService : IRegistrationProcessService
	{
		/// <summary>
		/// Minimum age in full years on the day of registration.
		/// </summary>
		public const int MinimumAge = 16;

		private readonly IRegistrationBackendService _registrationBackendService;
		private readonly IAppInstallationDataService _appInstallationDataService;
		private readonly IUnregisteredUserDataService _unregisteredUserDataService;
		private readonly INMReachabilityService _reachabilityService;

		public RegistrationProcessService(IRegistrationBackendService registrationBackendService,
		                                  IAppInstallationDataService appInstallationDataService,
		                                  IUnregisteredUserDataService unregisteredUserDataService,
		                                  INMReachabilityService reachabilityService)
		{
			_registrationBackendService = registrationBackendService;
			_appInstallationDataService = appInstallationDataService;
			_unregisteredUserDataService = unregisteredUserDataService;
			_reachabilityService = reachabilityService;
		}

		public async Task<bool> IsEmailInUse(string email)
		{
			if (!await _reachabilityService.IsInternetConnectionAvailableAsync().ConfigureAwait(false))
			{
				throw new MissingInternetConnectionException();
			}

			return await _registrationBackendService.IsEmailInUse(email).ConfigureAwait(false);
		}

		/// <summary>
		/// The entered account, password included, is kept in memory so TryToLogin can log in once
		/// the email address is confirmed.
		/// </summary>
		public async Task<UserAccount> Register(UnregisteredUserAccount userAccount)
		{
			if (!IsAtAllowedAge(userAccount.DateOfBirth))
			{
				throw new InvalidAgeException();
			}

			UserAccount account = await _registrationBackendService.Register(userAccount).ConfigureAwait(false);
			_unregisteredUserDataService.UnregisteredUserAccount = userAccount;
			return account;
		}

		public bool IsAtAllowedAge(DateTime dateOfBirth)
		{
			DateTime today = DateTime.Today;
			int age = today.Year - dateOfBirth.Year;
			// One year less while this year's birthday is still ahead.
			if (dateOfBirth.Date > today.AddYears(-age))
			{
				age--;
			}
			return age >= MinimumAge;
		}

		public Task<Customer> ConfirmEmailAddress(string confirmationToken)
		{
			return _registrationBackendService.ConfirmEmailAddress(confirmationToken, _appInstallationDataService.AppIdentifier);
		}
	}
}
