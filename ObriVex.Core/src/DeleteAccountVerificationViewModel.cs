/*
 * Takes the user's password and deletes the account. ConfirmCommand runs OnDeleteAccountConfirmed,
 * which fetches the customer and passes it with Password to the process service. On success it
 * shows the success screen; otherwise it shows an alert. IsLoading is set for the whole call,
 * CloseCommand dismisses the modal, and ForgotPasswordCommand picks a reset screen by platform.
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
    public class DeleteAccountVerificationViewModel : LUViewModel
    {
        private readonly ICustomerProcessService _customerProcessService;
        private readonly INMAlertService _alertService;
        private readonly IExceptionReportingService _exceptionReportingService;
        
		public DeleteAccountVerificationViewModel(ICustomerProcessService customerProcessService, 
			INMAlertService alertService, 
			IExceptionReportingService exceptionReportingService)
		{
            _customerProcessService = customerProcessService;
            _alertService = alertService;
            _exceptionReportingService = exceptionReportingService;
		}

		private string _password;
		public string Password
		{
			get => _password;
			set
			{
				_password = value;
				RaisePropertyChanged(() => Password);
			}
		}
        
		public IMvxCommand CloseCommand
		{
			get => new MvxCommand(() => {
				// Leaves through a dismiss-modal hint and not Close, so the whole modal
				// presentation is dismissed.
				ChangePresentation(new DismissModalPresentationHint());
            });
		}

		public IMvxCommand ForgotPasswordCommand
		{
			get => new MvxCommand(() => {
				// Android opens the reset request inside a host view model; every other platform
				// opens the e-mail reset screen directly.
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
				{
					ShowViewModel<PasswordResetRequestHostViewModel>();
				}
				else
				{
					ShowViewModel<PasswordResetEmailViewModel>();
				}
            });
		}

		public IMvxCommand ConfirmCommand
		{
			// A new async command is built on every read of this property.
			get => new MvxAsyncCommand(OnDeleteAccountConfirmed);
		}

		/// <summary>
		/// Fetches the customer fresh before deleting. A false result shows a generic alert, while
		/// exceptions are only reported.
		/// </summary>
		private async Task OnDeleteAccountConfirmed()
		{
			try
			{
				IsLoading = true;

				var customer = await _customerProcessService.FetchCustomerData();
                // Password is passed as it stands, including null if nothing was typed.
                var isDeleted = await _customerProcessService.DeleteCustomer(customer, Password);

				if(isDeleted)
				{
					ShowViewModel<DeleteAccountSuccessViewModel>();
				}
				else
				{
					_alertService.ShowInfoAlert(NMResources.GetString("GenericExceptionTitle"),
						NMResources.GetString("DeleteAccountVerificationViewModelErrorWhileDeletingAccount"));
				}
			}
			catch (Exception exception)
			{
				// No alert is shown on this path; the user only sees loading end.
				_exceptionReportingService.ReportException(exception);
			}
			finally
			{
				// Runs after success, a false result or an exception, so the loading state is
				// always cleared.
				IsLoading = false;
			}
		}
    }
}
