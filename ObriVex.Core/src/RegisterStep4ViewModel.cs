/*
 * Runs the fourth registration step, where the user types a password twice. Init receives the
 * account built by earlier steps. The proceed command checks connectivity, then the password
 * rules, then that both entries match, and stops with one alert at the first failure. Otherwise it
 * stores the password on the account and navigates to step five with it.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class RegisterStep4ViewModel : LUViewModel
    {
        private readonly INMAlertService _alertService;
        private readonly IPasswordValidationService _passwordValidationService;
        private readonly INMReachabilityService _reachabilityService;
        /// <summary>
        /// Set by Init from the navigation parameter. OnProceedClicked writes the password into it,
        /// so Init must have run before the command fires.
        /// </summary>
        private UnregisteredUserAccount _userAccount;
        private string _password;
        private string _passwordRepeat;

        public RegisterStep4ViewModel(
            IPasswordValidationService passwordValidationService,
            INMAlertService alertService,
            INMReachabilityService reachabilityService)
        {
            _passwordValidationService = passwordValidationService;
            _alertService = alertService;
            _reachabilityService = reachabilityService;
        }

        #region Properties

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                // Called on every edit of either password field, before the change notifications
                // are raised.
                SendBarActionButtonUpdateMessage();
                RaisePropertyChanged(() => Password);
                RaisePropertyChanged(() => PasswordsValid);
            }
        }

        public string PasswordRepeat
        {
            get { return _passwordRepeat; }
            set
            {
                _passwordRepeat = value;
                SendBarActionButtonUpdateMessage();
                RaisePropertyChanged(() => PasswordRepeat);
                RaisePropertyChanged(() => PasswordsValid);
            }
        }

        public bool PasswordsValid
        {
            // Recomputed on each read, which is why both setters raise it after changing either
            // field.
            get { return _passwordValidationService.PasswordsMatch(Password, PasswordRepeat); }
        }


        #endregion

        #region Commands

        public IMvxCommand ProceedCommand
        {
            // Each read of the property builds a new command object around the async handler.
            get { return new MvxAsyncCommand(OnProceedClicked); }
        }

        #endregion

        public void Init(UnregisteredUserAccount userAccount)
        {
            _userAccount = userAccount;
        }

        private async Task OnProceedClicked()
        {
            // Checked first, so a missing connection is reported even when the password itself
            // would fail validation.
            if (!await _reachabilityService.IsInternetConnectionAvailableAsync())
            {
                _alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
                return;
            }

            if (!_passwordValidationService.PasswordValid(Password))
            {
                _alertService.ShowInfoAlert(NMResources.GetString("CommonErrorDialogTitle"), NMResources.GetString("RegisterStep4ViewModelPasswordNotificationMessage"), "OK");
                return;
            }

            // Reached only after the password alone passes the rules, so a weak password gets the
            // rule message rather than the mismatch message.
            if (!_passwordValidationService.PasswordsMatch(Password, PasswordRepeat))
            {
                _alertService.ShowInfoAlert(NMResources.GetString("CommonErrorDialogTitle"), NMResources.GetString("RegisterStep4ViewModelPasswordsNotMatch"), "OK");
                return;
            }

            // Changes the same account instance received in Init and passes it on to step five.
            _userAccount.Password = this.Password;
            ShowViewModel<RegisterStep5ViewModel>(_userAccount);
        }
    }
}
