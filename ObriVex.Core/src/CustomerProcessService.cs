/*
 * Keeps the logged-in customer's data in step with the backend and carries out account changes
 * through it. FetchCustomerData is the hub. It returns the cached customer unless a refresh is
 * requested; otherwise it loads the account under a session token, stores it, and reconciles the
 * stored loyalty cards. Each update method sends its change under a session token, and most then
 * force a refresh; password and email changes also log in again with the new credentials. A timer
 * restarted after every fetch drives PerformSynchronization, which fetches again and routes
 * failures to the backend-unavailable screen, the offline check or exception processing.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Timer;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class CustomerProcessService : MvxNavigatingObject, ICustomerProcessService
	{
		/// <summary>
		/// Interval passed to NMTimer between background syncs.
		/// </summary>
		private const int SynchronizationInterval = 10000;

		private readonly ISessionProcessService _sessionProcessService;
		private readonly ICustomerBackendService _customerBackendService;
		private readonly IEmailValidationService _emailValidationService;
		private readonly ILoyalityCardDataService _loyalityCardDataService;
		private readonly ILoginProcessService _loginProcessService;
		private readonly ICustomerDataService _customerDataService;
		private readonly IPasswordValidationService _passwordValidationService;
		private readonly IServiceAvailabilityProcessService _serviceAvailabilityProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly INetworkConnectionMonitorService _networkConnectionMonitorService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private ICampainService _campainService;
		/// <summary>
		/// At most one timer lives here. It is replaced on schedule and nulled on cancel, and only
		/// inside the synchronized methods.
		/// </summary>
		private NMTimer _customerSynchronizationTimer;

		public CustomerProcessService(ISessionProcessService sessionProcessService, ICustomerBackendService customerBackendService, IEmailValidationService emailValidationService, ILoyalityCardDataService loyalityCardDataService, ILoginProcessService loginProcessService, ICustomerDataService customerDataService, IPasswordValidationService passwordValidationService, IServiceAvailabilityProcessService serviceAvailabilityProcessService, INetworkConnectionMonitorService networkConnectionMonitorService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, ICampainService campainService)
		{
			_sessionProcessService = sessionProcessService;
			_customerBackendService = customerBackendService;
			_emailValidationService = emailValidationService;
			_loyalityCardDataService = loyalityCardDataService;
			_loginProcessService = loginProcessService;
			_customerDataService = customerDataService;
			_passwordValidationService = passwordValidationService;
			_serviceAvailabilityProcessService = serviceAvailabilityProcessService;
			_exceptionReportingService = exceptionReportingService;
			_networkConnectionMonitorService = networkConnectionMonitorService;
			_deviceInfoService = deviceInfoService;
			_campainService = campainService;
		}

		public async Task<Customer> FetchCustomerData(bool refreshFromSource = false)
		{
			// The cache path returns without touching the timer, because it sits before the try
			// whose finally reschedules.
			if (!refreshFromSource && _customerDataService.Customer != null)
			{
				return _customerDataService.Customer;
			}

			try
			{
				// First of all cancel the synchronization so we will not have multiple running sync
				CancelSynchronization();

				// When no one is logged in, the cached value is returned, possibly null, and the
				// finally still restarts the timer.
				if (!_sessionProcessService.IsLoggedIn())
				{
					return _customerDataService.Customer;
				}

				return await _sessionProcessService.InvokeWithSessionToken(async (token) =>
				{

					Customer customer = await _customerBackendService.GetUserAccountInfo(token).ConfigureAwait(false);

					// Stored before the card reconciliation, so readers see the new customer even
					// if a later card step throws.
					_customerDataService.Customer = customer;

					// Snapshot taken before AddAll so the loop below can find stored cards the
					// backend no longer lists. Example: stored cards are A and B and the backend
					// returns B and C; C is added, and A is deleted because no returned card has
					// its Id.
					var oldCards = await _loyalityCardDataService.All().ConfigureAwait(false);

					await _loyalityCardDataService.AddAll(customer.LoyaltyCards).ConfigureAwait(false);

					foreach (LoyalityCard card in oldCards)
					{
						if (!customer.LoyaltyCards.Any(c => c.Id == card.Id))
						{
							await _loyalityCardDataService.Delete(card).ConfigureAwait(false);
						}
					}

					return customer;
				}, false).ConfigureAwait(false);
			}
			finally
			{
				// Always schedule the synchronization, why should we show offline viewmodel if customer fetch took too long because
				// poor connection
				ScheduleSynchronization();
			}
		}

		public async Task<string> GetCustomerVersion()
		{
			return await _sessionProcessService.InvokeWithSessionToken(async (token) =>
				{
					return await _customerBackendService.GetVersionInfo(token).ConfigureAwait(false);
				}, false).ConfigureAwait(false);
		}

		public async Task<string> GetCurrentAppVersion()
		{
			return await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			 {
				 return await _customerBackendService.GetCurrentAppVersion(token).ConfigureAwait(false);
			 }, false).ConfigureAwait(false);
		}
		public async Task SendCurrentAppVersion(string appVersion)
		{
			// Unlike the other senders, this one does nothing when no one is logged in.
			if (_sessionProcessService.IsLoggedIn())
			{
				await _sessionProcessService.InvokeWithSessionToken(async (token) =>
				{
					await _customerBackendService.SendCurrentAppVersion(token, appVersion).ConfigureAwait(false);
				}, false).ConfigureAwait(false);
			}
		}
		public async Task UpdateBasicCustomerInfo(Customer customer)
		{
			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdateBasicCustomerInfo(token, customer).ConfigureAwait(false);
			}, false).ConfigureAwait(false);

			// Forces a refresh so the cached customer matches the server after the update.
			await FetchCustomerData(true).ConfigureAwait(false);
		}

		public async Task UpdateCustomerName(string firstName, string lastName)
		{
			Customer newCustomer = new Customer();
			newCustomer.FirstName = firstName;
			newCustomer.LastName = lastName;

			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdateCustomerName(token, newCustomer).ConfigureAwait(false);
			}, false).ConfigureAwait(false);

			await FetchCustomerData(true).ConfigureAwait(false);
		}

		public async Task UpdateCustomerAddress(Address address)
		{
			Customer newCustomer = new Customer();
			newCustomer.Address = address;

			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdateCustomerAddress(token, newCustomer).ConfigureAwait(false);
			}, false).ConfigureAwait(false);

			await FetchCustomerData(true).ConfigureAwait(false);
		}

		public async Task UpdatePassword(string oldPassword, string newPassword, string passwordRetype)
		{
			// Loaded before validation because the re-login after the change needs the email; the
			// cached customer is used if present.
			Customer customer = await FetchCustomerData();

			// Validation runs locally before any backend call, so a rejected password throws and
			// nothing is sent.
			if (!_passwordValidationService.PasswordValid(newPassword))
			{
				throw new PasswordNotValidException();
			}
			if (!_passwordValidationService.PasswordsMatch(newPassword, passwordRetype))
			{
				throw new PasswordsDoesNotMatchException(newPassword, passwordRetype);
			}

			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdatePassword(token, oldPassword, newPassword).ConfigureAwait(false);
			}, false).ConfigureAwait(false);

			// create new session
			await _loginProcessService.Login(customer.Email, newPassword).ConfigureAwait(false);
		}

		public async Task UpdateEmail(string password, string newEmail)
		{
			// Both checks run before the request, so an invalid address or an empty password never
			// reaches the backend.
			if (!_emailValidationService.IsEmailValid(newEmail))
			{
				throw new InvalidEmailAddressException(newEmail);
			}

			if (string.IsNullOrEmpty(password))
			{
				throw new PasswordEmptyException();
			}

			var mailUpdateObject = new MailUpdateModel
			{
				NewEmail = newEmail,
				OldPassword = password
			};

			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdateEmail(token, mailUpdateObject).ConfigureAwait(false);
			}, false).ConfigureAwait(false);

			// create new session
			await _loginProcessService.Login(newEmail, password).ConfigureAwait(false);
			// The refetch comes after the new login, so it runs under the session for the new
			// address.
			await FetchCustomerData(true).ConfigureAwait(false);
		}

		public async Task UpdateOptIns(bool generalOptIn, bool promotionOptIn, bool pushOptIn)
		{
			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdateOptIns(token, generalOptIn, promotionOptIn, pushOptIn).ConfigureAwait(false);
			}, false).ConfigureAwait(false);
		}

		public async Task UpdatePushIdentifier(string pushIdentifier)
		{
			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.UpdatePushIdentifier(token, pushIdentifier).ConfigureAwait(false);
			}, false).ConfigureAwait(false);
		}

		public async Task ConfirmNotification(string aid, string hash)
		{
			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _customerBackendService.ConfirmNotification(token, aid, hash).ConfigureAwait(false);
			}, false).ConfigureAwait(false);
		}

		public async Task<bool> DeleteCustomer(Customer customer, string password)
		{
			if (string.IsNullOrEmpty(password))
			{
				throw new PasswordEmptyException();
			}

			bool isDeleted =
				await _sessionProcessService.InvokeWithSessionToken(async (token) =>
				{
					return await _customerBackendService.Delete(token, password).ConfigureAwait(false);
				}, false).ConfigureAwait(false);
			// The local session and cached customer are cleared only when the backend confirms the
			// deletion. A false result leaves both in place.
			if (isDeleted)
			{
				_sessionProcessService.Logout();
				_customerDataService.Customer = null;
			}
			return isDeleted;
		}

		/// <summary>
		/// Either creates the timer or cancels the running one, then starts it. At most one timer
		/// exists, and every call pushes the next sync a full interval out. It and
		/// CancelSynchronization run one caller at a time, as the timer and fetches call from other
		/// threads.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void ScheduleSynchronization()
		{
			if (_customerSynchronizationTimer == null)
			{
				// The callback awaits PerformSynchronization, whose catch-all handler covers
				// failures from the fetch.
				_customerSynchronizationTimer =
					new NMTimer(SynchronizationInterval, async () => await PerformSynchronization());
			}
			else if (_customerSynchronizationTimer != null)
			{
				_customerSynchronizationTimer.Cancel();
			}

			_customerSynchronizationTimer.Start();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void CancelSynchronization()
		{
			if (_customerSynchronizationTimer != null)
			{
				_customerSynchronizationTimer.Cancel();
				// Nulling the field makes the next ScheduleSynchronization build a new timer
				// instead of restarting this one.
				_customerSynchronizationTimer = null;
			}
		}

		public async Task PerformSynchronization()
		{
			try
			{
				await FetchCustomerData(true);
				// The fetch's finally has already restarted the timer, whether the fetch succeeded
				// or threw. This call restarts it once more after a success.
				ScheduleSynchronization();
				_serviceAvailabilityProcessService.SynchronizationCompleted();
			}
			catch (ServiceNotAvailableException)
			{
				// The timer keeps running after this failure because the fetch's finally restarted
				// it. On iOS the backend-unavailable screen is held back while the campaign
				// service reports an app-unavailable time or a new-app time.
				if (_deviceInfoService.Platform == NMPlatform.iOS)
				{
					if (!_campainService.IsAppUnavailableTime() && !_campainService.IsNewAppTime())
					{
						ShowViewModel<BackendUnavailableViewModel>();
					}
				}
				else
				{
					ShowViewModel<BackendUnavailableViewModel>();
				}
			}
			catch (InvalidOperationException)
			{
				// An InvalidOperationException is treated as a connectivity problem. It goes to
				// the offline check, which queries reachability itself and may show the screen
				// even from the background.
				_networkConnectionMonitorService.ShowOfflineViewModelIfNecessary();
			}
			catch (Exception e)
			{
				// Every other exception type lands here, so such fetch failures do not escape to
				// the timer callback.
				_serviceAvailabilityProcessService.ProcessException(e);
				// Schedule synchronization again or fatal breakdown (depends on your serivce quality!!!)
				ScheduleSynchronization();
			}
		}
	}
}
