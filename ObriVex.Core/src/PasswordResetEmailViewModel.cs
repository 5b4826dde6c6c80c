/*
 * Collects an email address for a password reset, checks it through the validation service on each
 * read, and on the send command asks the reset process service to request the reset. A successful
 * request navigates to the confirmation screen. An invalid address shows an info alert instead,
 * and any exception is reported rather than rethrown.
 */
using System;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Threading.Tasks;

namespace ObriVex.Core
{
    public class PasswordResetEmailViewModel : LUViewModel
    {
        readonly IPasswordResetProcessService _passwordResetProcessService;
        readonly IExceptionReportingService _exceptionReportingService;
        readonly QuasaDex.Misc.Core.Alerts.INMAlertService _alertService;
        readonly IEmailValidationService _emailValidationService;

        string _email;

        public PasswordResetEmailViewModel(IPasswordResetProcessService passwordResetProcessService,
                                           IExceptionReportingService exceptionReportingService,
                                           QuasaDex.Misc.Core.Alerts.INMAlertService alertService,
                                           IEmailValidationService emailValidationService)
        {
            _passwordResetProcessService = passwordResetProcessService;
            _exceptionReportingService = exceptionReportingService;
            _alertService = alertService;
            _emailValidationService = emailValidationService;
        }

        /// <summary>
        /// Goes through the Email setter, so bindings learn about both the address and its validity
        /// when the screen opens with a prefilled value.
        /// </summary>
        public void Init(string email) 
        {
            Email = email;
        }

        public string Email
        { 
            get
            {
                return _email;
            }
            set
            { 
                _email = value;

                RaisePropertyChanged(()=> Email);
                RaisePropertyChanged(()=> IsEmailAddressValid);
            }
        }

        public bool IsEmailAddressValid
        {
            get
            {
                // Not cached: each read validates the current address again, which is why the
                // Email setter also raises this property.
                return _emailValidationService.IsEmailValid(Email);
            }
        }

        public IMvxCommand SendEmailCommand 
        { 
            get
            {
                return new MvxAsyncCommand(OnRequestPasswordReset);
            }
        }

        public IMvxCommand CloseCommand 
        { 
            get
            {
                return new MvxCommand(() => { 
                    Close(this);
                });
            }
        }

        private async Task OnRequestPasswordReset() 
        {
            try
            {
                if (IsEmailAddressValid)
                {
                    IsLoading = true;
                    // Errors from the request are reported here and the user stays on this screen;
                    // the confirmation opens only after the request completes.
                    try
                    {
                        await _passwordResetProcessService.RequestPasswordReset(Email);
                        ShowViewModel<PasswordResetConfirmationViewModel>();
                    }
                    catch (Exception e)
                    {
                        _exceptionReportingService.ReportException(e, true);
                    }
                }
                else
                {
                    // Invalid input never reaches the reset service; the finally block still
                    // resets IsLoading, even though this path never set it.
                    _alertService.ShowInfoAlert(NMResources.GetString("InvalidEmailExceptionTitle"),
                                                NMResources.GetString("InvalidEmailExceptionMessage"),
                                                "OK");
                }
            }
            catch (Exception e) 
            {
                // Catches failures outside the request itself, such as from validation or the
                // alert.
                _exceptionReportingService.ReportException(e, true);
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
