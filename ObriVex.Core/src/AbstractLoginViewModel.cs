/*
 * Drives a login screen: the view binds Email and Password, and PerformLoginCommand runs
 * OnLoginClicked. OnLoginClicked checks both fields, signs in through the login service, sends the
 * app version and then navigates to HomeRootViewModel. A failure ends in one of three ways: an
 * inline message through ErrorMessage, an alert for a missing connection, or a report to the
 * exception service. ErrorMessage sets HasError as well, so views can bind to the flag alone.
 * Every command property builds a new command on each read.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class AbstractLoginViewModel : LUViewModel
	{
		private readonly ILoginProcessService _loginProcessService;
		private readonly IPushSettingsSyncService _pushSettingsSyncService;
		private readonly IExceptionReportingService _exceptionReportingService;
		/// <summary>
		/// Protected, so derived login screens can raise their own alerts through the same service.
		/// </summary>
		protected readonly INMAlertService _alertService;
		private readonly IAppVersionService _appVersionService;
		private string _email;
		private string _password;
		private string _errorMessage;
		private bool _isLoading = false;
		private bool _hasError = false;

		public AbstractLoginViewModel(
			INMAlertService alertService,
			ILoginProcessService loginProcessService,
			IExceptionReportingService exceptionReportingService,
			IPushSettingsSyncService pushSettingsSyncService,
			IAppVersionService appVersionService)
		{
			_alertService = alertService;
			_loginProcessService = loginProcessService;
			_exceptionReportingService = exceptionReportingService;
			_pushSettingsSyncService = pushSettingsSyncService;
			_appVersionService = appVersionService;
		}

		public string Email
		{
			get { return _email; }
			set
			{
				_email = value;
				this.RaisePropertyChanged(() => Email);
			}
		}

		public string Password
		{
			get { return _password; }
			set
			{
				_password = value;
				this.RaisePropertyChanged(() => Password);
			}
		}

		public bool IsLoading
		{
			get { return _isLoading; }
			set
			{
				_isLoading = value;
				this.RaisePropertyChanged(() => IsLoading);
			}
		}

		public bool HasError
		{
			get { return _hasError; }
			set
			{
				_hasError = value;
				this.RaisePropertyChanged(() => HasError);
			}
		}

		public string ErrorMessage
		{
			get { return _errorMessage; }
			set
			{
				_errorMessage = value;
				this.RaisePropertyChanged(() => ErrorMessage);

				// Any non-null message, even an empty string, sets HasError, and only null clears
				// it; ResetErrorStateCommand relies on this to dismiss the error.
				if (_errorMessage != null)
				{
					HasError = true;
				}
				else
				{
					HasError = false;
				}
			}
		}

		public IMvxCommand ForgotPasswordCommand
		{
			get
			{
				// The reset screen differs per platform; both receive the typed email so the user
				// need not retype it. On Android the intro shows the form over its own, and the
				// login screen, which hosts no form, opens the reset host as other platforms do.
				return new MvxCommand(() =>
				{
					// Resolved from the MvvmCross container on each tap rather than injected.
					var deviceService = Mvx.Resolve <INMDeviceInfoService>();

					if(deviceService.Platform == NMPlatform.Droid && this is IntroViewModel)
					{
						ShowViewModel <PasswordResetEmailViewModel>(new
						{
							email = Email
						});
					}
					else
					{
						ShowViewModel <PasswordResetRequestHostViewModel>(new
						{
							email = Email
						});
					}
				});
			}
		}

		public IMvxCommand PerformLoginCommand
		{
			get { return new MvxAsyncCommand(OnLoginClicked); }
		}

		public IMvxCommand ResetErrorStateCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					ErrorMessage = null;
				});
			}
		}

		public IMvxCommand ShowFaqHelpCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// The FAQ address is looked up at tap time and handed to FaqViewModel as its
					// url parameter.
					string faqUrl = Mvx.Resolve
					                   <IBackendUrlService>().FaqProblemsWithLoginUrl;

					ShowViewModel <FaqViewModel>(new
					{
						url = faqUrl
					});
				});
			}
		}

		private async Task OnLoginClicked()
		{
			try
			{
				HasError = false;
				IsLoading = true;

				if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password))
				{
					ShowError(
						NMResources.GetString("LoginViewModelLoginEmptyErrorIOS"));
					return;
				}

				await _loginProcessService.Login(Email, Password);
				// Runs only after Login completes without throwing. If this call throws, the
				// generic catch reports it and the user stays on this screen although Login
				// succeeded.
				await _appVersionService.SendCurrentAppVersion();

				ShowViewModel <HomeRootViewModel>();
			}
			catch (MissingInternetConnectionException)
			{
				// A missing connection is shown as a modal alert instead of the inline error, so
				// HasError stays false.
				_alertService.ShowInfoAlert(
					NMResources.GetString(
						"MissingInternetConnectionExceptionTitle"),
					NMResources.GetString(
						"MissingInternetConnectionException"), "OK");
			}
			catch (InvalidCredentialsException)
			{
				ShowError(
					NMResources.GetString(
						"LoginViewModelInvalidUsernameOrPassword"));
			}
			catch (UserNotActivatedException)
			{
			}
			catch (YearlyLimitReachedException ex)
			{
				// Unlike the generic case below, this case also calls Logout on the session
				// service before reporting.
				Mvx.Resolve <ISessionProcessService>().Logout();
				_exceptionReportingService.ReportException(ex, true);
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex, true);
			}
			finally
			{
				// Runs on every path, including the empty-field return and every handled
				// exception.
				IsLoading = false;
			}
		}

		/// <summary>
		/// Used for the inline errors; the ErrorMessage setter raises change notifications for both
		/// properties.
		/// </summary>
		private void ShowError(string message)
		{
			HasError = true;
			ErrorMessage = message;
		}
	}
}
