/*
 * View model for changing the account email. Init seeds Email from navigation, and the user fills
 * in RetypeEmail and Password. SaveCommand validates through the email validation service before
 * it calls UpdateEmail with the password and the new address. On success it opens SuccessViewModel
 * with EmailEdit and closes itself only on phones. Editing either email field re-raises
 * IsEmailMatch, IsEmailAddressValid and the save command's CanExecute. Errors are reported to the
 * exception service, and IsLoading is cleared in every outcome.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    public class EditAccountEmailViewModel : LUViewModel
    {
        private readonly ICustomerProcessService _customerProcessService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly INMAlertService _alertService;
        private readonly IEmailValidationService _emailValidationService;
        private string _email;
        private string _retypeEmail;
        private string _password;
        private bool _hasError;
        /// <summary>
        /// Cached so that RaiseCanExecuteChanged reaches the same instance the view bound to. It
        /// stays null until SaveCommand is first read, which is why the setters check for null.
        /// </summary>
        private IMvxCommand _saveCommand;

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                RaisePropertyChanged("Email");
                RaisePropertyChanged(() => IsEmailMatch);
                RaisePropertyChanged(() => IsEmailAddressValid);
                if (_saveCommand != null)
                {
                    _saveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string RetypeEmail
        {
            get
            {
                return _retypeEmail;
            }
            set
            {
                _retypeEmail = value;
                RaisePropertyChanged("RetypeEmail");
                RaisePropertyChanged(() => IsEmailMatch);
                RaisePropertyChanged(() => IsEmailAddressValid);
                if (_saveCommand != null)
                {
                    _saveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }

        public bool HasError
        {
            get
            {
                return _hasError;
            }
            set
            {
                _hasError = value;
                RaisePropertyChanged("HasError");
            }
        }

        public bool IsEmailAddressValid
        {
            get
            {
                // Depends on Email only; RetypeEmail does not affect it.
                return _emailValidationService.IsEmailValid(Email);
            }
        }

        public bool IsEmailMatch
        {
            get
            {
                // Requires a valid address as well as a match, so it is false whenever Email is
                // invalid, even if both fields are identical.
                return IsEmailAddressValid && _emailValidationService.EmailMatch(Email, RetypeEmail);
            }
        }

        public EditAccountEmailViewModel(ICustomerProcessService customerProcessService, IExceptionReportingService exceptionReportingService, IEmailValidationService emailValidationService, INMAlertService alertService)
        {
            _customerProcessService = customerProcessService;
            _exceptionReportingService = exceptionReportingService;
            _emailValidationService = emailValidationService;
            _alertService = alertService;
        }

        public IMvxCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new MvxAsyncCommand(OnSaveCommandClicked);
                }
                return _saveCommand;
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Close(this);
                });
            }
        }

        /// <summary>
        /// Setting through the property raises the same notifications as user input does.
        /// </summary>
        public void Init(string email)
        {
            Email = email;
        }

        private async Task OnSaveCommandClicked()
        {
            try
            {
                if (IsEmailAddressValid && IsEmailMatch)
                {
                    IsLoading = true;
                    await _customerProcessService.UpdateEmail(Password, Email);
                    ShowViewModel<SuccessViewModel>(new { successType = LUMSuccessType.EmailEdit });
                    // On phones the edit screen closes behind the success screen; on other form
                    // factors it is left open.
                    if (Mvx.Resolve<INMDeviceInfoService>().FormFactor == NMFormFactor.Phone)
                    {
                        Close(this);
                    }
                }
                else if (!IsEmailAddressValid)
                {
                    _alertService.ShowInfoAlert(NMResources.GetString("InvalidEmailExceptionTitle"), NMResources.GetString("InvalidEmailExceptionMessage"), "OK");
                }
                else if (!IsEmailMatch)
                {
                    _alertService.ShowInfoAlert(NMResources.GetString("InvalidEmailExceptionTitle"), NMResources.GetString("NotMatchEmailExceptionMessage"), "OK");
                }
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e);
            }
            finally
            {
                // Also runs after the alert branches, where IsLoading was never set, so it is
                // simply reset to false.
                IsLoading = false;
            }
        }
    }
}
