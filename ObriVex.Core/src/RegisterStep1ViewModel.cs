/*
 * Drives the first registration step, where the user enters an email address twice. Start
 * pre-fills both fields from the registration entered-data service, and the setters clear any
 * error and refresh the validity flag. The proceed command checks the address format and then asks
 * the registration process service whether the address is already taken. A taken address routes
 * the user toward the intro screen; otherwise, when both entries match, the address is saved and
 * the user moves to step two with a new account carrying it. Failures go to the exception
 * reporting service, and IsLoading is reset on every path.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class RegisterStep1ViewModel : LUViewModel
    {
        private readonly IRegistrationProcessService _registrationProcessService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly IEmailValidationService _emailValidationService;
        private readonly IBackendUrlService _backendUrlService;
        private readonly INMAlertService _alertService;
        private readonly IRegistrationEnteredDataService _registrationEnteredDataService;
        private readonly INMDeviceInfoService _deviceInfoService;
        private string _email;
        private string _confirmEmail;
        private bool _hasError;
        private string _errorMessage;

        public RegisterStep1ViewModel(
           IRegistrationProcessService registrationProcessService,
           IExceptionReportingService exceptionReportingService,
           IEmailValidationService emailValidationService,
           INMAlertService alertService,
            IRegistrationEnteredDataService registrationEnteredDataService,
           IBackendUrlService backendUrlService,
           INMDeviceInfoService deviceInfoService)
        {
            _registrationProcessService = registrationProcessService;
            _exceptionReportingService = exceptionReportingService;
            _emailValidationService = emailValidationService;
            _alertService = alertService;
            _registrationEnteredDataService = registrationEnteredDataService;
            _backendUrlService = backendUrlService;
            _deviceInfoService = deviceInfoService;
        }

        public override void Start()
        {
            base.Start();
            // Fills the backing fields directly, so no change notifications fire and ErrorMessage
            // is not cleared. Copying the stored address into the confirmation field means the
            // match check passes unless the user edits one of them.
            _email = _registrationEnteredDataService.EMail;
            _confirmEmail = _email;
        }

        #region Properties

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                // Any edit clears the error message, which through the ErrorMessage setter also
                // turns HasError off.
                ErrorMessage = "";
                RaisePropertyChanged(() => Email);
                RaisePropertyChanged(() => IsEmailAddressValid);
            }
        }

        public string ConfirmEmail
        {
            get { return _confirmEmail; }
            set
            {
                _confirmEmail = value;
                ErrorMessage = "";
                RaisePropertyChanged(() => ConfirmEmail);
                // IsEmailAddressValid checks only Email, yet it is raised here too so bindings
                // re-read it after edits to either field.
                RaisePropertyChanged(() => IsEmailAddressValid);
            }
        }

        public bool HasError
        {
            get { return _hasError; }
            set
            {
                _hasError = value;
                RaisePropertyChanged(() => HasError);
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);

                // Null is normalised to an empty string so the length test below cannot throw.
                // HasError is then true exactly when the message has at least one character, so
                // setting "" or null clears it.
                _errorMessage = _errorMessage ?? "";
                if (_errorMessage.Length > 0)
                    HasError = true;
                else
                    HasError = false;


            }
        }

        public bool IsEmailAddressValid
        {
            // Computed on every read from the validation service; ConfirmEmail plays no part in
            // it.
            get { return _emailValidationService.IsEmailValid(Email); }
        }

        #endregion

        #region Commands

        public IMvxCommand SetEmailCommand
        {
            get
            {
                // Each read of the property builds a new command object wrapping the async proceed
                // handler.
                return new MvxAsyncCommand(OnProceedCommandSelected);
            }
        }

        public IMvxCommand ClearDataCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Clears only the stored entered data; the Email and ConfirmEmail values held
                    // by this view model stay as they are.
                    _registrationEnteredDataService.ClearData();
                });
            }
        }

        public IMvxCommand ShowFaqHelpCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The FAQ page receives the backend URL under the parameter name url.
                    ShowViewModel<FaqViewModel>(new { url = _backendUrlService.FaqProblemsWithRegistrationUrl });
                });
            }
        }

        #endregion

        #region Methods
        private async Task OnProceedCommandSelected()
        {
            try
            {
                if (IsEmailAddressValid)
                {
                    // Set only once the format check passes. The finally block resets it on every
                    // path, including the invalid-format alert and both exception handlers.
                    IsLoading = true;
                    // Remote check. A MissingInternetConnectionException thrown here lands in the
                    // first catch and produces the no-connection alert.
                    bool isEmailInUse = await _registrationProcessService.IsEmailInUse(Email);

                    if (isEmailInUse)
                    {
                        // On Android the user is sent to a dedicated screen; other platforms get
                        // an alert instead.
                        if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                        {
                            ShowViewModel<RegisterEmailAlreadyExistViewModel>();
                        }
                        else
                        {
                            // Resolved once and captured by the alert callbacks below, which
                            // decide from it whether to close this view model before showing the
                            // intro screen.
                            NMPlatform platform = Mvx.Resolve<INMDeviceInfoService>().Platform;
                            var buttonTitle = string.Empty;
                            if (platform == NMPlatform.Droid)
                            {
                                buttonTitle = NMResources.GetString("RegisterEmailAddressAlreadyInUseViewModelLoginButtonTitle");
                            }
                            else
                            {
                                buttonTitle = NMResources.GetString("RegisterEmailAddressAlreadyInUseViewModelLoginButtonTitle").ToUpper();
                            }
                            // Both the button action and the second callback lead to
                            // IntroViewModel, so however the alert is dismissed, the user ends up
                            // at the intro screen.
                            _alertService.ShowInfoAlert(NMResources.GetString("RegisterEmailAdressAlreadyInUseViewModelHeaderText"),
                                                        NMResources.GetString("RegisterEmailAddressAlreadyInUseViewmModelBody"),
                                                        buttonTitle,
                                                        () =>
                                                        {
                                                            if (platform == NMPlatform.Droid)
                                                            {
                                                                Close(this);
                                                            }
                                                            else
                                                            {
                                                            }
                                                            ShowViewModel<IntroViewModel>();

                                                        },
                                                        () =>
                                                        {
                                                            if (platform == NMPlatform.Droid)
                                                            {
                                                                Close(this);
                                                            }
                                                            else
                                                            {
                                                            }
                                                            ShowViewModel<IntroViewModel>();
                                                        });
                        }
                    }
                    else
                    {
                        // Only reached for an address that is not already in use, so a
                        // confirmation mismatch is reported after the server round trip.
                        bool areEmailsEqual = CheckEmailConfirmation();

                        if (areEmailsEqual)
                        {
                            var account = new UnregisteredUserAccount() { Email = this.Email };
                            // Storing the address lets Start pre-fill it if this step is shown
                            // again.
                            _registrationEnteredDataService.EMail = this.Email;
                            // The account object is the navigation parameter that later steps
                            // receive and extend.
                            ShowViewModel<RegisterStep2ViewModel>(account);
                        }
                        else
                        {
                            _alertService.ShowInfoAlert(NMResources.GetString("RegisterStep1ViewModelEmailVerficationAlertTitle"), NMResources.GetString("RegisterStep1ViewModelEmailVerficationAlertMessage"), "OK");

                        }
                    }
                }
                else
                {
                    _alertService.ShowInfoAlert(NMResources.GetString("InvalidEmailExceptionTitle"), NMResources.GetString("InvalidEmailExceptionMessage"), "OK");
                }
            }
            catch (MissingInternetConnectionException e)
            {
                _exceptionReportingService.ReportException(e, true);
                // The exception is reported and the user also gets a no-connection alert. Any
                // other exception is only reported, with no message shown.
                _alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e, true);
            }
            finally
            {
                IsLoading = false;
            }
        }


        private bool CheckEmailConfirmation()
        {
            if (Email.Equals(ConfirmEmail))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
