/*
 * View model for changing the account password. It collects the old, new and retyped new password
 * and passes all three straight to UpdatePassword, with no comparison made here. On success it
 * opens SuccessViewModel with PasswordEdit and isAlreadyLoggedIn set to true, and closes itself on
 * phones. The forgot-password command picks a reset screen by device form factor. Any failure is
 * reported, and IsLoading is reset in finally.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    /// This viewmodel handles the edit account password
    public class EditAccountPasswordViewModel : LUViewModel
    {
        private readonly ICustomerProcessService _customerProcessService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private string _oldPassword;
        private string _newPassword;
        private string _retypeNewPassword;
        private bool _hasError;

        public string OldPassword
        {
            get
            {
                return _oldPassword;
            }
            set
            {
                _oldPassword = value;
                RaisePropertyChanged("OldPassword");
            }
        }

        public string NewPassword
        {
            get
            {
                return _newPassword;
            }
            set
            {
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
            }
        }

        public string RetypeNewPassword
        {
            get
            {
                return _retypeNewPassword;
            }
            set
            {
                _retypeNewPassword = value;
                RaisePropertyChanged("RetypeNewPassword");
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

        public EditAccountPasswordViewModel(ICustomerProcessService customerProcessService, IExceptionReportingService exceptionReportingService)
        {
            _customerProcessService = customerProcessService;
            _exceptionReportingService = exceptionReportingService;
        }

        public IMvxCommand SaveCommand
        {
            get
            {
                // A new async command is created on each read.
                return new MvxAsyncCommand(OnSaveCommandClicked);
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

        public IMvxCommand ForgotPasswordCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Phones get the host reset screen, and other form factors go directly to the
                    // email reset screen.
                    if (Mvx.Resolve<INMDeviceInfoService>().FormFactor == NMFormFactor.Phone)
                    {
                        ShowViewModel<PasswordResetRequestHostViewModel>();
                    }
                    else
                    {
                        ShowViewModel<PasswordResetEmailViewModel>();
                    }
                });
            }
        }

        private async Task OnSaveCommandClicked()
		{
			try
			{
				// Set before the await so the view shows loading while the service call runs.
				IsLoading = true;
				await _customerProcessService.UpdatePassword(OldPassword, NewPassword, RetypeNewPassword);
                // isAlreadyLoggedIn true makes the success screen's close, on non-phone devices,
                // return to ProfileViewModel rather than only closing itself.
                ShowViewModel<SuccessViewModel>(new { successType = LUMSuccessType.PasswordEdit, isAlreadyLoggedIn = true });
				if (Mvx.Resolve<INMDeviceInfoService>().FormFactor == NMFormFactor.Phone)
				{
					Close(this);
				}
			}
			catch (Exception e)
			{
				_exceptionReportingService.ReportException(e);
			}
			finally
			{
				IsLoading = false;
			}
		}
    }
}
