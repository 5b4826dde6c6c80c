/*
 * Lets the user choose a new password for a reset token and submits it. Password and
 * PasswordRepeat feed the derived PasswordsValid flag. SavePasswordCommand validates both, calls
 * the reset service with the token from Init, tries to log in, and shows the home or intro screen
 * followed by a success screen. Errors are reported rather than shown to the user, and IsLoading
 * is set for the duration of the request.
 */
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using System;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core;

namespace ObriVex.Core
{
	public class PasswordResetViewModel : LUViewModel
	{
		private readonly IPasswordResetProcessService _passwordResetProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly IPasswordValidationService _passwordValidationService;
		private readonly ILoginProcessService _loginProcessService;
		private readonly INMAlertService _alertService;
		private readonly INMDeviceInfoService _deviceInfoService;
        private readonly ISessionProcessService _sessionProcessService;

		private string _password;
		private string _passwordRepeat;
		private string _token;

		public PasswordResetViewModel(IPasswordResetProcessService passwordResetProcessService,
									  IExceptionReportingService exceptionReportingService,
									  IPasswordValidationService passwordValidationService,
									  ILoginProcessService loginProcessService,
									  INMAlertService alertService,
									  INMDeviceInfoService deviceInfoService,
                                      ISessionProcessService sessionProcessService)
		{
			_passwordResetProcessService = passwordResetProcessService;
			_exceptionReportingService = exceptionReportingService;
			_passwordValidationService = passwordValidationService;
			_loginProcessService = loginProcessService;
			_alertService = alertService;
			_deviceInfoService = deviceInfoService;
            _sessionProcessService = sessionProcessService;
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
				RaisePropertyChanged(() => Password);
				// PasswordsValid has no backing field, so every change to either password must
				// raise it for bound views to read it again.
				RaisePropertyChanged(() => PasswordsValid);
			}
		}

		public string PasswordRepeat
		{
			get
			{
				return _passwordRepeat;
			}
			set
			{
				_passwordRepeat = value;
				RaisePropertyChanged(() => PasswordRepeat);
				RaisePropertyChanged(() => PasswordsValid);
			}
		}

		public bool PasswordsValid
		{
			get
			{
				return _passwordValidationService.PasswordsMatch(Password, PasswordRepeat);
			}
		}

		public IMvxCommand SavePasswordCommand
		{
			get
			{
				// Wraps the async save so the command awaits it; a new command is created on each
				// read.
				return new MvxAsyncCommand(OnPasswordSaveClicked);
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => 
				{
					// On iOS, closing navigates to home or intro depending on login state; on
					// other platforms it just closes this view model.
					if(_deviceInfoService.Platform == NMPlatform.iOS)
					{
						if(_sessionProcessService.IsLoggedIn())
						{
							ShowViewModel<HomeRootViewModel>();
						}
						else
						{
							ShowViewModel<IntroViewModel>();
						}
					}
					else
					{
						Close(this);
					}
				});
			}
		}

		public void Init(string token)
		{
			_token = token;
		}

		/// <summary>
		/// The checks run in order, password validity first and then the match. The first failure
		/// shows its alert and returns before any request is made.
		/// </summary>
		private async Task OnPasswordSaveClicked()
		{
			if (!_passwordValidationService.PasswordValid(Password))
			{
				_alertService.ShowInfoAlert(
					NMResources.GetString("CommonErrorDialogTitle"),
					NMResources.GetString("RegisterStep4ViewModelPasswordNotificationMessage"),
					"OK");
				return;
			}
			else if (!_passwordValidationService.PasswordsMatch(Password, PasswordRepeat))
			{
				_alertService.ShowInfoAlert(
					NMResources.GetString("CommonErrorDialogTitle"),
					NMResources.GetString("RegisterStep4ViewModelPasswordsNotMatch"),
					"OK");
				return;
			}

			try
			{
				IsLoading = true;

				var didResetPassword = await _passwordResetProcessService.ResetPassword(_token, Password);

				// A false result from the reset service ends the method with no navigation and no
				// alert; only IsLoading is cleared.
				if (didResetPassword)
				{
					// Read before TryToLogin, so the success screen learns whether the user was
					// logged in before this reset.
					var isLoggedIn = _sessionProcessService.IsLoggedIn();
					var didLoginSuccessfully = await _loginProcessService.TryToLogin();
					if (didLoginSuccessfully)
					{
						ShowViewModel<HomeRootViewModel>();
					}
					else
					{
						ShowViewModel<IntroViewModel>();
					}
					// Shown after the home or intro screen in both login outcomes.
					ShowViewModel<SuccessViewModel>(new
					{
						successType = LUMSuccessType.PasswordEdit,
						isAlreadyLoggedIn = isLoggedIn
					});
				}
			}
			catch (Exception e)
			{
				// Any exception from the reset or login call is reported rather than displayed;
				// the finally block still clears IsLoading.
				_exceptionReportingService.ReportException(e, true);
			}
			finally
			{
				IsLoading = false;
			}
		}
	}
}
