/*
 * Backs the settings screen for three opt-ins. Promotion and general opt-ins live on the Customer
 * fetched from the customer service, while the push opt-in is read and written straight through
 * the notification settings service. On appearance the customer is loaded once and the three
 * current values are snapshotted, and the toggle commands then edit the values.
 * ApplyUpdatedSettings compares the values with the snapshot and with push registration, then
 * registers or unregisters push, sends the opt-ins and reloads the customer. CloseCommand applies
 * before closing.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class SettingsViewModel : LUViewModel
	{
		private readonly IPushNotificationService _pushNotificationService;
		private readonly INotificationSettingsService _notificationSettingsService;
		private readonly ICustomerProcessService _customerProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;

		private Customer _customer;
		/// <summary>
		/// Snapshot of the opt-ins, taken on appearance and after each apply; HasAnySettingChanged
		/// compares the live values against it.
		/// </summary>
		private bool _initialPromotionOptInStatus;
		private bool _initialPushOptInStatus;
		private bool _initialGeneralOptInStatus;

		public SettingsViewModel(IPushNotificationService pushNotificationService,
		                         INotificationSettingsService notificationSettingsService,
		                         ICustomerProcessService customerProcessService,
		                         IExceptionReportingService exceptionReportingService)
		{
			_pushNotificationService = pushNotificationService;
			_notificationSettingsService = notificationSettingsService;
			_customerProcessService = customerProcessService;
			_exceptionReportingService = exceptionReportingService;
		}

		private Customer Customer
		{
			get { return _customer; }
			set
			{
				_customer = value;
				// Raises every property, since all bound opt-in values derive from the customer.
				RaiseAllPropertiesChanged();
			}
		}


		public bool IsPromotionOptinEnabled
		{
			// Reads false and keeps no change until a customer has loaded, including when loading
			// failed and was only reported.
			get { return _customer != null && _customer.PromotionOptin; }
			set
			{
				_customer?.PromotionOptin = value;
				RaisePropertyChanged(() => IsPromotionOptinEnabled);
			}
		}

		public bool IsPushNotificationOptinEnabled
		{
			// Not tied to the customer: a toggle writes the service at once, before any apply, and
			// still works when the customer failed to load.
			get { return _notificationSettingsService.NotificationsEnabled; }
			set
			{
				_notificationSettingsService.NotificationsEnabled = value;
				RaisePropertyChanged(() => IsPushNotificationOptinEnabled);
			}
		}

		public bool HasBeenOrCanBeGrantedPlatformPermission
		{
			get
			{
				return _pushNotificationService.HasBeenOrCanBeGrantedPlatformPermission;
			}
		}

		public bool IsGeneralOptinEnabled
		{
			get { return _customer != null && _customer.GeneralOptin; }
			set
			{
				_customer?.GeneralOptin = value;
				RaisePropertyChanged(() => IsGeneralOptinEnabled);
			}
		}

		private bool HasAnySettingChanged
		{
			get
			{
				return _initialPromotionOptInStatus != IsPromotionOptinEnabled ||
				  _initialPushOptInStatus != IsPushNotificationOptinEnabled ||
				  _initialGeneralOptInStatus != IsGeneralOptinEnabled;
			}
		}

		/// <summary>
		/// Also true when the push opt-in is unchanged but registration disagrees with it. For
		/// example, opt-in true while IsRegistered is false makes the next apply restart the
		/// registration flow.
		/// </summary>
		private bool MustUpdateNotificationSettings
		{
			get
			{
				return _initialPushOptInStatus != IsPushNotificationOptinEnabled ||
				  (IsPushNotificationOptinEnabled && !_pushNotificationService.IsRegistered) ||
				  (!IsPushNotificationOptinEnabled && _pushNotificationService.IsRegistered);
			}
		}

		public IMvxCommand ToggleIsPromotionOptinEnabledCommand
		{
			get
			{
				return new MvxCommand<bool>(
					(isPromotionOptinEnabled) =>
					{
						IsPromotionOptinEnabled = isPromotionOptinEnabled;
					});
			}
		}

		public IMvxCommand ToggleIsPushNotificationOptinEnabledCommand
		{
			get
			{
				return new MvxCommand<bool>(
					(isPushNotificationOptinEnabled) =>
					{
						IsPushNotificationOptinEnabled = isPushNotificationOptinEnabled;
					});
			}
		}

		public IMvxCommand ToggleIsGeneralOptinEnabledCommand
		{
			get
			{
				return new MvxCommand<bool>(
					(isGeneralOptinEnabled) =>
					{
						IsGeneralOptinEnabled = isGeneralOptinEnabled;
					});
			}
		}

		public IMvxCommand ApplyUpdatedSettingsCommand
		{
			get
			{
				// The async lambda makes the command return at its first await, before the apply
				// finishes.
				return new MvxCommand(
					async () =>
                           {
                              await ApplyUpdatedSettings();
                           });
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(
					async () =>
					{
						// Close runs only after the apply finishes; when nothing changed, the
						// apply returns at once.
						await ApplyUpdatedSettings();

						base.Close(this);
					});
			}
		}


		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// The customer is fetched only on the first appearance. Later appearances reuse it,
			// and a customer that failed to load is tried again.
			if (Customer == null)
			{
				await UpdateCustomer();
			}

			// Taken after the load, so the snapshot matches what is shown; with no customer, the
			// promotion and general values snapshot as false.
			_initialPromotionOptInStatus = IsPromotionOptinEnabled;
			_initialPushOptInStatus = IsPushNotificationOptinEnabled;
			_initialGeneralOptInStatus = IsGeneralOptinEnabled;

			// Nothing else announces this value, so the view rereads the platform permission on
			// each appearance.
			RaisePropertyChanged(() => HasBeenOrCanBeGrantedPlatformPermission);
		}

		private async Task ApplyUpdatedSettings()
		{
			// Skipped entirely when nothing differs, so closing an unchanged screen sends no
			// requests.
			if (HasAnySettingChanged || MustUpdateNotificationSettings)
			{
				IsLoading = true;
				// Registration runs before the opt-ins are sent so the push opt-in reflects the
				// attempted state; each step reports its own failure and the next still runs. The
				// opt-ins are sent only for a loaded customer, whose values they are.
				await UpdatePushNotificationsSettings(IsPushNotificationOptinEnabled);
				if (Customer != null)
				{
					await UpdateOptIns(IsGeneralOptinEnabled, IsPromotionOptinEnabled, IsPushNotificationOptinEnabled);
				}
				// The forced refresh reloads the customer, and the Customer setter re-raises every
				// opt-in so the switches show the returned values.
				await UpdateCustomer(true);

				// With the snapshot reset, a second apply without a new toggle does nothing unless
				// registration still disagrees with the push opt-in.
				_initialPromotionOptInStatus = IsPromotionOptinEnabled;
				_initialPushOptInStatus = IsPushNotificationOptinEnabled;
				_initialGeneralOptInStatus = IsGeneralOptinEnabled;
				IsLoading = false;
			}
		}

		/// <summary>
		/// On failure the error is reported and Customer keeps its previous value.
		/// </summary>
		private async Task UpdateCustomer(bool forceRefresh = false)
		{
			try
			{
				Customer = await _customerProcessService.FetchCustomerData(forceRefresh);
			}
			catch (System.Exception ex)
			{
				_exceptionReportingService.ReportException(ex, true);
			}
		}

		private async Task UpdateOptIns(bool generalOptIn, bool promotionOptIn, bool pushOptIn)
		{
			try
			{
				await _customerProcessService.UpdateOptIns(generalOptIn, promotionOptIn, pushOptIn);
			}
			catch (Exception e)
			{
				await _exceptionReportingService.ReportExceptionAsync(e, true);
			}
		}

		private async Task UpdatePushNotificationsSettings(bool enablePushNotifications)
		{
			// Either exception is reported and swallowed, so a failed registration or deletion
			// never stops the opt-in update that follows.
			try
			{
				if (enablePushNotifications)
				{
					await _pushNotificationService.StartPushRegistrationFlow();
				}
				else
				{
					await _pushNotificationService.DeletePushRegistration();
				}
			}
			catch (PushNotificationException ex)
			{
				await _exceptionReportingService.ReportExceptionAsync(ex, true);
			}
			catch (Exception ex)
			{
				await _exceptionReportingService.ReportExceptionAsync(ex, true);
			}
		}
	}
}
