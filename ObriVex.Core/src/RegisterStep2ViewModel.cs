/*
 * Collects the second wizard step's data into the account object received from step 1. Init stores
 * that object, Start restores first name, last name and gender from the entered-data service
 * through the property setters, and the properties then read and write the account directly. Each
 * setter raises notifications for the values derived from it, such as the proceed-button state or
 * the two gender toggles. On proceed, connectivity and then three name checks run in turn, each
 * stopping with its own alert; only when all pass are the values saved and the same account object
 * handed to step 3.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    /// <summary>
    /// Second step: collects first name, last name and salutation, and checks each name against
    /// character and length rules.
    /// </summary>
    public class RegisterStep2ViewModel : LUViewModel
    {
        private readonly INMAlertService _alertService;
        private readonly INMReachabilityService _reachabilityService;
        private readonly IRegistrationEnteredDataService _registrationEnteredDataService;
        private readonly ICharacterValidationService _characterValidationService;
        /// <summary>
        /// Supplied by Init and never replaced; a null value here makes every name and gender
        /// property throw, including the setters that Start calls.
        /// </summary>
        private UnregisteredUserAccount _userAccount;

        public RegisterStep2ViewModel(
            INMAlertService alertService,
            INMReachabilityService reachabilityService,
            IRegistrationEnteredDataService registrationEnteredDataService,
            ICharacterValidationService characterValidationService)
        {
            _alertService = alertService;
            _reachabilityService = reachabilityService;
            _registrationEnteredDataService = registrationEnteredDataService;
            _characterValidationService = characterValidationService;
        }


        public override void Start()
        {
            base.Start();
            // These setters write into _userAccount, so Init must already have supplied the
            // account before Start runs.
            FirstName = _registrationEnteredDataService.FirstName;
            LastName = _registrationEnteredDataService.LastName;
            // Goes through the Gender setter, so a restored salutation also updates GenderMale and
            // GenderFemale for the view.
            Gender = _registrationEnteredDataService.Gender;
        }

        #region Properties
        public string FirstName
        {
            // A null name is exposed as an empty string so bindings and length checks never see
            // null.
            get { return _userAccount.FirstName ?? ""; }
            set
            {
                _userAccount.FirstName = value;
                RaisePropertyChanged(() => FirstName);
                RaisePropertyChanged(() => ProceedButtonEnabled);
            }
        }

        public string LastName
        {
            get { return _userAccount.LastName ?? ""; }
            set
            {
                _userAccount.LastName = value;
                RaisePropertyChanged(() => LastName);
                RaisePropertyChanged(() => ProceedButtonEnabled);
            }
        }

        public Gender Gender
        {
            get { return _userAccount.Gender; }
            set
            {
                _userAccount.Gender = value;
                RaisePropertyChanged(() => Gender);
                // GenderMale and GenderFemale depend on Gender, so they are re-raised here.
                RaisePropertyChanged(() => GenderMale);
                RaisePropertyChanged(() => GenderFemale);
            }
        }

        public bool GenderMale
        {
            // True only for Gender.Sir, and GenderFemale only for Gender.Mrs, so any other Gender
            // value leaves both toggles off.
            get { return _userAccount.Gender == Gender.Sir; }
        }

        public bool GenderFemale
        {
            get { return _userAccount.Gender == Gender.Mrs; }
        }

        public bool ProceedButtonEnabled
        {
            // OnProceedCommandSelected does not read this property and runs its own checks, so
            // changing this rule does not change what the proceed handler accepts.
            get 
            {
                string tempFirstName = FirstName ?? "";
                string tempLastName = LastName ?? "";

                // Each name must be at least 2 characters after trimming, so "Li" enables the
                // button but "L" does not.
                return tempFirstName.Trim().Length > 1 && tempLastName.Trim().Length > 1;
            }
        }
        #endregion

        #region Commands

        public IMvxCommand SetGenderToMaleCommand
        {
            // Both commands assign through the Gender setter rather than the account, so the
            // toggle notifications fire.
            get { return new MvxCommand(() => Gender = Gender.Sir); }
        }

        public IMvxCommand SetGenderToFemaleCommand
        {
            get { return new MvxCommand(() => Gender = Gender.Mrs); }
        }

        public IMvxCommand ProceedCommand
        {
            get { return new MvxAsyncCommand(OnProceedCommandSelected); }
        }



        public INMAlertService AlertService
        {
            get { return _alertService; }
        }

        #endregion

        /// <summary>
        /// Receives the account that step 1 passed as the navigation parameter.
        /// </summary>
        public void Init(UnregisteredUserAccount account)
        {
            _userAccount = account;
        }


        private async Task OnProceedCommandSelected()
        {
            // Connectivity is tested first, so an offline user sees only the connection alert and
            // none of the name errors.
            if (!await _reachabilityService.IsInternetConnectionAvailableAsync())
            {
                _alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
                return;
            }

            // Whitespace-only names are rejected before the character and length checks run.
            if (string.IsNullOrWhiteSpace(FirstName) || string.IsNullOrWhiteSpace(LastName))
            {
                _alertService.ShowInfoAlert(NMResources.GetString("GenericExceptionTitle"), NMResources.GetString("RegisterStep2ViewModelFirstOrLastNameMissingError"), "OK");
                return;
            }

            // The || short-circuits, so LastName is checked only when FirstName passes; one alert
            // covers a failure in either name.
            if (!_characterValidationService.IsValidString(FirstName) || !_characterValidationService.IsValidString(LastName))
            {
                _alertService.ShowInfoAlert(NMResources.GetString("NameInvalidGenericExceptionTitle"), NMResources.GetString("NameInvalidCharacterMessage"), "OK");
                return;
            }

            // Length rules run after the character rules, so a name that fails both shows only the
            // invalid-character message.
            if (!_characterValidationService.IsNameValidInput(FirstName) || !_characterValidationService.IsNameValidInput(LastName))
            {
                _alertService.ShowInfoAlert(NMResources.GetString("NameInvalidGenericExceptionTitle"), NMResources.GetString("NameInvalidLengthInputMessage"), "OK");
                return;
            }

            // Stored only after every check passes, so the saved data never holds rejected names.
            _registrationEnteredDataService.FirstName = FirstName;
            _registrationEnteredDataService.LastName = LastName;
            _registrationEnteredDataService.Gender = Gender;
            // Passes on the same account object, which now also carries the names and salutation.
            ShowViewModel<RegisterStep3ViewModel>(_userAccount);
        }
    }
}
