/*
 * Popup view model that asks the user to turn on push notifications. Init stores the deals child
 * screen to return to and whether the popup came from rewards. Activate and Cancel both mark the
 * popup as closing, dismiss it through a presentation hint, and then show DealsHostViewModel with
 * the stored child type. The exception is iOS when coming from rewards, where they only close.
 * Activate also starts push registration without waiting; after registration succeeds, the local
 * setting is enabled and the customer's push opt-in is sent to the customer service.
 */
using QuasaDex.Network.Core;
using QuasaDex.Notifications.Firebase.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;

namespace ObriVex.Core {
    public class PushNotificationMotivationViewModel : LUViewModel {
        private readonly IPushNotificationService _pushNotificationService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly QuasaDex.Misc.Core.Device.INMDeviceInfoService _deviceInfoService;
        private readonly ICustomerProcessService _customerProcessService;
        private readonly INotificationSettingsService _notificationSettingsService;
        private DealsHostViewModel.ChildViewModelType _selectedChildViewModelType;
        private bool _prepareToClose;
        /// <summary>
        /// Set only by Init and read on iOS to skip navigation back to the deals host.
        /// </summary>
        private bool _comingFromRewards;

        public PushNotificationMotivationViewModel(IPushNotificationService pushNotificationService,
                                                   IExceptionReportingService exceptionReportingService,
                                                   QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService,
                                                   ICustomerProcessService customerProcessService,
                                                   INotificationSettingsService notificationSettingsService) {
            _pushNotificationService = pushNotificationService;
            _exceptionReportingService = exceptionReportingService;
            _deviceInfoService = deviceInfoService;
            _customerProcessService = customerProcessService;
            _notificationSettingsService = notificationSettingsService;
        }

        public bool PrepareToClose {
            get { return _prepareToClose; }
            set {
                _prepareToClose = value;
                RaisePropertyChanged(() => PrepareToClose);
            }
        }

        public DealsHostViewModel.ChildViewModelType SelectedChildViewModelType {
            get { return _selectedChildViewModelType; }
            set {
                _selectedChildViewModelType = value;
                RaisePropertyChanged(() => SelectedChildViewModelType);
            }
        }

        public IMvxCommand ActivateCommand {
            get {
                return new MvxCommand(OnActivateClicked);
            }
        }

        public IMvxCommand CancelCommand {
            get {
                return new MvxCommand(OnCancelClicked);
            }
        }

        public IMvxCommand CloseCommand {
            get {
                return new MvxCommand(() => {
                    PrepareAndClose();
                });
            }
        }

        /// <summary>
        /// Receives the navigation parameters, so it must run before either button is used for the
        /// stored child type to apply.
        /// </summary>
        public void Init(DealsHostViewModel.ChildViewModelType selectedChildViewModelType, bool comingFromRewards) {
            SelectedChildViewModelType = selectedChildViewModelType;
			_comingFromRewards = comingFromRewards;
        }

        /// <summary>
        /// The registration call is not awaited, so the popup closes and navigation proceeds while
        /// registration may still be running.
        /// </summary>
        private async void OnActivateClicked() {
            StartPushNotificationRegistrationFlow();
            PrepareAndClose();
            // On iOS from rewards the popup is only dismissed and no deals screen is shown.
            if (_comingFromRewards && _deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS) return;
            if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS) {
                // On iOS a 10 ms pause separates the dismiss from the next navigation; other
                // platforms navigate at once.
                await Task.Delay(10);
            }
            ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = SelectedChildViewModelType });
        }

        private async void OnCancelClicked() {
            PrepareAndClose();
            if (_comingFromRewards && _deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS) return;
            if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS) {
                await Task.Delay(10);
            }
            ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = SelectedChildViewModelType });
        }

        /// <summary>
        /// Errors from registration or the opt-in update are caught and reported here because no
        /// caller awaits this method; SetPushOptInEnabled runs only after registration completes
        /// without throwing.
        /// </summary>
        private async void StartPushNotificationRegistrationFlow() {
            try {
                await _pushNotificationService.StartPushRegistrationFlow();
                await SetPushOptInEnabled();
            } catch (Exception e) {
                _exceptionReportingService.ReportException(e);
            }
        }

        /// <summary>
        /// The local flag is set before the network calls, so it stays true even if fetching or
        /// updating fails. The customer's existing general and promotion opt-ins are resent
        /// unchanged with the push opt-in set to true. ConfigureAwait(false) lets the update
        /// continue off the captured context.
        /// </summary>
        private async Task SetPushOptInEnabled() {
            _notificationSettingsService.NotificationsEnabled = true;
            var customer = await _customerProcessService.FetchCustomerData().ConfigureAwait(false);
            await _customerProcessService.UpdateOptIns(customer.GeneralOptin, customer.PromotionOptin, true);
        }

        /// <summary>
        /// PrepareToClose is raised before the hint so a bound view sees it first; the callback
        /// runs at once, dispatching the hint and then the optional action, which none of the
        /// callers here pass.
        /// </summary>
        private void PrepareAndClose(Action action = null) {
            PrepareToClose = true;
            Action callback = () => {
                ChangePresentation(new DismissPopupPresentationHint());
                if (action != null)
                    action.Invoke();
                              };
            callback();
        }
    }

    /// <summary>
    /// Carries no data; its type alone identifies the request to dismiss the popup.
    /// </summary>
    public class DismissPopupPresentationHint : MvxPresentationHint {
        public DismissPopupPresentationHint() {
        }
    }
}
