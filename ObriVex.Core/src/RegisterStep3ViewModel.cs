/*
 * Handles the birth-date step of the wizard. Init stores the account from step 2, and Start fills
 * DateOfBirth from the entered-data service, or with the current date and time when nothing is
 * stored. Every later change goes through the same setter, which updates the selected flag and the
 * day, month, year and formatted strings. On proceed, connectivity is checked, then IsAtAllowedAge
 * decides whether to continue: a failing date opens a dedicated screen on Android or a two-button
 * alert elsewhere. A passing date is written to the account and to the entered-data service before
 * the account is handed to step 4.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    /// <summary>
    /// Third step: takes the birth date and enforces the minimum age before the password step.
    /// </summary>
    public class RegisterStep3ViewModel : LUViewModel
    {
        private readonly IRegistrationProcessService _registrationProcessService;
        private readonly INMAlertService _alertService;
        private readonly INMReachabilityService _reachabilityService;
        private readonly IRegistrationEnteredDataService _registrationEnteredDataService;
        private UnregisteredUserAccount _userAccount;
        /// <summary>
        /// Mirrors whether _dateOfBirth differs from the default DateTime; Day, MonthDisplayString,
        /// Year and DateDisplayString return empty strings while it is false.
        /// </summary>
        private bool _dateSelected = false;
        private DateTime _dateOfBirth;
        /// <summary>
        /// Flipped by ConfirmDateOfBirthCheckboxCommand and exposed through IsDateOfBirthConfirmed
        /// for binding.
        /// </summary>
        private bool _isDateOfBirthConfirmed = false;
        private bool _acceptsBirthdaySurprise;

        #region Properties

        public RegisterStep3ViewModel(
            IRegistrationProcessService registrationProcessService,
            INMAlertService alertService,
            INMReachabilityService reachabilityService,
            IRegistrationEnteredDataService registrationEnteredDataService)
        {
            _registrationProcessService = registrationProcessService;
            _alertService = alertService;
            _reachabilityService = reachabilityService;
            _registrationEnteredDataService = registrationEnteredDataService;
        }

        public override void Start()
        {
            base.Start();

            // A default DateTime means nothing has been stored yet, so the picker starts at today
            // instead.
            if (_registrationEnteredDataService.DateOfBirth != new DateTime())
            {
                DateOfBirth = _registrationEnteredDataService.DateOfBirth;
            }
            else
            {
                // DateTime.Now is never the default value, so the setter marks the date as
                // selected and the day, month and year fields show today right away; the time of
                // day is kept as well.
                DateOfBirth = DateTime.Now;
            }
        }

        public DateTime DateOfBirth
        {
            get { return _dateOfBirth; }
            set
            {
                // Setting the default DateTime marks the date as unselected, which blanks Day,
                // Month, Year and the date string.
                if (value == new DateTime()) _dateSelected = false;
                else _dateSelected = true;

                _dateOfBirth = value;
                // Dependent display strings are refreshed after every date change.
                SendBarActionButtonUpdateMessage();
                RaisePropertyChanged(() => DateOfBirth);
                RaisePropertyChanged(() => Day);
                RaisePropertyChanged(() => MonthDisplayString);
                RaisePropertyChanged(() => Year);
                RaisePropertyChanged(() => DateDisplayString);
                RaisePropertyChanged(() => DateOfBirthDisplayString);
            }
        }

        /// <summary>
        /// Setting this only raises its own change notification; nothing else in the class reacts
        /// to the value.
        /// </summary>
        public bool IsDateOfBirthConfirmed
        {
            get { return _isDateOfBirthConfirmed; }
            set
            {
                _isDateOfBirthConfirmed = value;
                RaisePropertyChanged(() => IsDateOfBirthConfirmed);
            }
        }

        public string Day
        {
            // Built from the stored value, so 5 March 1990 yields "5" here and "1990" from Year,
            // both without padding.
            get { return _dateSelected ? _dateOfBirth.Day.ToString() : ""; }
        }

        public string MonthDisplayString
        {
            // Like Day, this gates on _dateSelected rather than testing the date itself, so all
            // four parts stay in step with the setter.
            get { return _dateSelected ? DateOfBirth.ToFullMonthName() : ""; }
        }

        public string Year
        {
            get { return _dateSelected ? _dateOfBirth.Year.ToString() : ""; }
        }

        public string DateDisplayString
        {
            get { return _dateSelected ? DateOfBirth.ToDateString() : ""; }
        }

        public bool AcceptBirthdaySurprise
        {
            get { return _acceptsBirthdaySurprise; }
            set
            {
                _acceptsBirthdaySurprise = value;
                RaisePropertyChanged(() => AcceptBirthdaySurprise);
            }
        }

        public string DateOfBirthDisplayString
        {
            get
            {
                // Returns an empty string for the default value, formatted otherwise with the
                // current culture's short date pattern.
                if (DateOfBirth != default(DateTime))
                {
                    return DateOfBirth.ToString("d", CultureInfo.CurrentCulture);
                }
                return string.Empty;
            }
        }

        #endregion

        #region Commands

        public IMvxCommand ChangeDateCommand
        {
            // The view passes the picked date; passing default(DateTime) clears the selection
            // through the setter.
            get { return new MvxCommand<DateTime>((dateTime) =>
                {
                    DateOfBirth = dateTime;
                }); }
        }

        public IMvxCommand ConfirmDateOfBirthCheckboxCommand
        {
            get { return new MvxCommand<DateTime>((dateTime) =>
                {
                    // The DateTime argument is ignored; each call only flips the confirmation
                    // flag.
                    IsDateOfBirthConfirmed = !IsDateOfBirthConfirmed;
                }); }
        }

        public IMvxCommand ProceedCommand
        {
            get { return new MvxAsyncCommand(OnProceedClicked); }
        }

        #endregion

        /// <summary>
        /// Receives the account that step 2 passed as the navigation parameter; OnProceedClicked
        /// writes the date into it.
        /// </summary>
        public void Init(UnregisteredUserAccount userAccount)
        {
            _userAccount = userAccount;
        }

        private async Task OnProceedClicked()
        {
            // Checked before the age rule, so an offline user gets no age message.
            if (!await _reachabilityService.IsInternetConnectionAvailableAsync())
            {
                _alertService.ShowInfoAlert(NMResources.GetString("RegisterStepNoInternetConnectionAvailableTitle"), NMResources.GetString("RegisterStepNoInternetConnectionAvailableMessage"), "OK");
                return;
            }

            // Checked directly against the picked date, which is today's date unless the user
            // changed it.
            if (!_registrationProcessService.IsAtAllowedAge(_dateOfBirth))
            {
                // Android opens a dedicated screen; other platforms get a confirmation alert whose
                // first button kills the app and whose second does nothing, leaving the user here
                // to pick another date.
                if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                {
                    ShowViewModel<RegisterInvalidAgeViewModel>();
                }
                else
                {
                    _alertService.ShowConfirmationAlert(NMResources.GetString("ReigstrationInvalidAgeViewModelHeader"),
                                                       NMResources.GetString("RegisterInvalidAgeViewModelBody"),
                                                       NMResources.GetString("RegisterInvalidAgeViewModelCloseAppButtonText"),
                                                       NMResources.GetString("RegisterInvalidAgeViewModelDismissButtonText"),
                                                       () =>
                                                       {
                                                           // This callback runs only on non-Android platforms,
                                                           // so it always kills the app; the Android branch is
                                                           // never taken here.
                                                           if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                                                           {
                                                               Close(this);
                                                           }
                                                           else
                                                           {
                                                               // The kill service is resolved only when the button
                                                               // is pressed, not when the alert is built.
                                                               Mvx.Resolve<IKillApplicationService>().KillApplication();
                                                           }
                                                       },
                                                        () =>
                                                        {
                                                        },
                                                        null,
                                                        null);
                }
                // Stops on any age failure, whichever way the message was shown.
                return;
            }

            // Saved only after the age check passes, so a rejected date is not kept for later
            // visits.
            _userAccount.DateOfBirth = DateOfBirth;
            // Stores the full DateTime, including any time of day kept from DateTime.Now, which
            // Start restores on the next visit.
            _registrationEnteredDataService.DateOfBirth = DateOfBirth;
            // Passes on the account, which now holds the names, salutation and birth date from
            // steps 2 and 3.
            ShowViewModel<RegisterStep4ViewModel>(_userAccount);
        }
    }
}
