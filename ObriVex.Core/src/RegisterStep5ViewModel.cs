/*
 * Drives the last registration step, where consent switches write straight into the account stored
 * by Init. Only the terms-of-use switch gates CanProceed. Four detail commands each check
 * reachability first, then either open a detail view with a backend URL and localized title, or
 * start an email to the privacy address. The completion command checks reachability again,
 * registers the account, clears the entered data and opens the confirmation view. Age and offline
 * failures get their own screen or alert. Init must run before any consent setter or registration,
 * because they all dereference the stored account.
 */
using System;
using System.Threading.Tasks;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class RegisterStep5ViewModel : LUViewModel
	{
		/// <summary>
		/// Recipient for both data protection commands, which pass an empty subject and body to the
		/// sharing service.
		/// </summary>
		private const string LorreVexPrivacyEmailAddress = "datenschutz@privacy.example";

		private readonly IRegistrationProcessService _registrationProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly QuasaDex.Misc.Core.Alerts.INMAlertService _alertService;
		private readonly INMReachabilityService _reachabilityService;
		private readonly IBackendUrlService _backendUrlService;
		private readonly IRegistrationEnteredDataService _registrationEnteredDataService;
		private readonly ISharingService _sharingService;

		/// <summary>
		/// Assigned only in Init, so it stays null until then.
		/// </summary>
		private UnregisteredUserAccount _userAccount;

		public RegisterStep5ViewModel(IRegistrationProcessService registrationProcessService,
									  IExceptionReportingService exceptionReportingService,
									  QuasaDex.Misc.Core.Alerts.INMAlertService alertService,
							          INMReachabilityService reachabilityService,
		                              IBackendUrlService backendUrlService,
									  IRegistrationEnteredDataService registrationEnteredDataService,
		                              ISharingService sharingService)
		{
			_registrationProcessService = registrationProcessService;
			_exceptionReportingService = exceptionReportingService;

			_alertService = alertService;
			_reachabilityService = reachabilityService;
			_backendUrlService = backendUrlService;
			_registrationEnteredDataService = registrationEnteredDataService;

			_sharingService = sharingService;

		}

		private bool _acceptedTermsOfUse;
		public bool AcceptedTermsOfUse
		{
			get
			{
				return _acceptedTermsOfUse;
			}
			set
			{
				_acceptedTermsOfUse = value;
				RaisePropertyChanged(() => AcceptedTermsOfUse);
				RaisePropertyChanged(() => CanProceed);
				// The account is updated after the change notifications. CanProceed is raised too
				// because it reads this property.
				_userAccount.TermsOfUseAccepted = value;
			}
		}

		private bool _acceptedDataProtectionPolicy;
		public bool AcceptedDataProtectionPolicy
		{
			get
			{
				return _acceptedDataProtectionPolicy;
			}
			set
			{
				_acceptedDataProtectionPolicy = value;
				_userAccount.UserPreferences.PrivateDataOptin = value;
				RaisePropertyChanged(() => AcceptedDataProtectionPolicy);
				RaisePropertyChanged(() => CanProceed);
			}
		}

		private bool _acceptedSecondDataProtectionPolicy;
		public bool AcceptedSecondDataProtectionPolicy
		{
			get
			{
				return _acceptedSecondDataProtectionPolicy;
			}
			set
			{
				// One switch sets both the general and the promotions opt-in to the same value. It
				// raises CanProceed, but CanProceed never reads it.
				_userAccount.UserPreferences.GeneralOptin  = value;
				_userAccount.UserPreferences.PromotionsOptin  = value;
				_acceptedSecondDataProtectionPolicy = value;
				RaisePropertyChanged(() => AcceptedSecondDataProtectionPolicy);
				RaisePropertyChanged(() => CanProceed);
			}
		}

		public bool CanProceed
		{
			get
			{
				// Both data protection switches may stay false and the user can still proceed.
				return AcceptedTermsOfUse;
			}
		}

		public MvvmCross.Core.ViewModels.IMvxCommand TermsOfAgreementDetailCommand
		{
			get
			{
				// A new command object is built on every read of this property. The URL is read
				// from the backend URL service only when the command runs.
				return new MvvmCross.Core.ViewModels.MvxAsyncCommand(async delegate
				{
					// With no connection, an alert is shown and no navigation happens.
					var isInternetAvailable = await _reachabilityService.IsInternetConnectionAvailableAsync();
					if (isInternetAvailable == false)
					{
						_alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
					}
					else
						ShowViewModel<RegisterStep5DetailViewModel>(new
               				                               { url = _backendUrlService.TermsOfUseUrl, title = NMResources.GetString("TermsOfAgreementViewTitleLabelText") });
				});
			}
		}

		public MvvmCross.Core.ViewModels.IMvxCommand PrivacyPolicyDetailCommand
		{
			get
			{
				return new MvvmCross.Core.ViewModels.MvxAsyncCommand(async delegate
				{
					var isInternetAvailable = await _reachabilityService.IsInternetConnectionAvailableAsync();
					if (isInternetAvailable == false)
					{
						_alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
					}
					else
						ShowViewModel<RegisterStep5DetailViewModel>(new
							{ url = _backendUrlService.PrivacyPolicyUrl, title = NMResources.GetString("PrivacyViewTitleLabelText") });
				});
			}
		}

		public MvvmCross.Core.ViewModels.IMvxCommand DataProtectionPolictyDetailCommand
		{
			get
			{
				// Unlike the first two detail commands, this one and the next open an email rather
				// than a view, and the two behave identically.
				return new MvvmCross.Core.ViewModels.MvxAsyncCommand(async delegate
				{
					var isInternetAvailable = await _reachabilityService.IsInternetConnectionAvailableAsync();
					if (isInternetAvailable == false)
					{
						_alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
					}
					else
						await _sharingService.SendEmail(LorreVexPrivacyEmailAddress,"","");
				});
			}
		}

		public MvvmCross.Core.ViewModels.IMvxCommand SecondDataProtectionPolictyDetailCommand
		{
			get
			{
				return new MvvmCross.Core.ViewModels.MvxAsyncCommand(async delegate
				{
					var isInternetAvailable = await _reachabilityService.IsInternetConnectionAvailableAsync();
					if (isInternetAvailable == false)
					{
						_alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
					}
					else
						await _sharingService.SendEmail(LorreVexPrivacyEmailAddress, "", "");
				});
			}
		}

		public MvvmCross.Core.ViewModels.IMvxCommand CompleteRegistrationCommand
		{
			get
			{
				return new MvvmCross.Core.ViewModels.MvxAsyncCommand(OnRegistrationCompleted);
			}
		}

		/// <summary>
		/// Stores the account that the consent setters fill in and OnRegistrationCompleted sends.
		/// </summary>
		public void Init(UnregisteredUserAccount userAccount)
		{
			_userAccount = userAccount;
		}

		private async Task OnRegistrationCompleted()
		{
			try
			{
				// Being offline throws before IsLoading is set. The catch shows the offline alert,
				// and finally still resets IsLoading.
				var isInternetAvailable = await _reachabilityService.IsInternetConnectionAvailableAsync();
				if (isInternetAvailable == false)
					throw new MissingInternetConnectionException();

				IsLoading = true;

				// Checked here as well, so running the command while unchecked shows an alert
				// instead of registering.
				if (!AcceptedTermsOfUse)
				{
					_alertService.ShowInfoAlert(NMResources.GetString("RegisterStep5ViewModelToSNotAcceptedMessageDialogTitle"), NMResources.GetString("RegisterStep5ViewModelToSNotAcceptedMessageDialogBody"), "OK");
				}
				else
				{
					// cache email address of user for the confirmation view
					var email = _userAccount.Email;

					await _registrationProcessService.Register(_userAccount);
					// Clearing and navigation happen only if Register returns without throwing.
					// Any exception skips both, leaving the user on this step with the entered
					// data intact.
					_registrationEnteredDataService.ClearData();

					ShowViewModel<RegisterConfirmationViewModel>(new { email = email });
				}
			}
			catch (InvalidAgeException)
			{
				// An age failure opens its own screen rather than an alert.
				ShowViewModel<RegisterInvalidAgeViewModel>();
			}
			catch (MissingInternetConnectionException)
			{
				_alertService.ShowInfoAlert(NMResources.GetString("RegisterStep5ViewModelOfflineAlertTitle"),NMResources.GetString("RegisterStep5ViewModelOfflineAlertMessage"), "OK");
			}
			catch (Exception exception)
			{
				// Any other failure is only reported. No alert is shown and the user stays on this
				// step.
				_exceptionReportingService.ReportException(exception);
			}
			finally
			{
				// Runs on every path, including the early offline throw and the terms alert.
				IsLoading = false;
			}
		}
	}
}
