/*
 * Shows the post-registration screen that asks the user to confirm their email, with the address
 * from Init inserted into the long description. Commands open the mail app, restart registration,
 * open the registration FAQ or return to the intro screen. The text properties look up localized
 * strings each time they are read.
 */
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ObriVex.Core
{
    public class RegisterConfirmationViewModel : LUViewModel
    {
        public const string ProblemWithRegistrationString = "/probleme-bei-der-registrierung";

        /// <summary>
        /// Stored by the constructor only.
        /// </summary>
        public readonly IUserPreferencesService _userPreferencesService;

        string _email;

        public RegisterConfirmationViewModel(IUserPreferencesService  userPreferencesService)
        {
            _userPreferencesService = userPreferencesService;
        }

        public void Init(string email) 
        {
            // Stored only for the long description; without Init it stays null, and string.Format
            // renders a null argument as empty text.
            _email = email;
        }

        public IMvxCommand ShowMailBoxCommand 
        { 
            get
            {
                return new MvxCommand(() => 
                {
                    Mvx.Resolve<IOpenMailApplicationService>().OpenMailApplication();
                });
            }
        }

        public IMvxCommand ShowRegistrationHostViewModelCommand 
        { 
            get
            {
                return new MvxCommand(() => 
                {
                    // On Android, registration restarts directly at its first step; other
                    // platforms open the registration host view model instead.
                    if (Mvx.Resolve<QuasaDex.Misc.Core.Device.INMDeviceInfoService>().Platform == QuasaDex.Misc.Core.NMPlatform.Droid)
                    {
                        ShowViewModel<RegisterStep1ViewModel>();
                    }
                    else
                    {
                        ShowViewModel<RegistrationHostViewModel>();
                    }
                });
            }
        }

        public IMvxCommand ShowFAQViewModelCommand 
        { 
            get
            {
                return new MvxCommand(() => 
                {
                    // The FAQ URL is read from the backend URL service at tap time and passed as
                    // the url navigation parameter.
                    ShowViewModel<FaqViewModel>(new { url = Mvx.Resolve<IBackendUrlService>().FaqProblemsWithRegistrationUrl });
                });
            }
        }


        public IMvxCommand CloseCommand 
        { 
            get
            {
                // Closing navigates forward to the intro screen instead of closing this view
                // model.
                return new MvxCommand(() => 
                {
                    ShowViewModel<IntroViewModel>();
                });
            }
        }

        public string RegistrationConfirmationViewModelConfirmYourEmailAddress
        { 
            get
            {
                return NMResources.GetString("RegistrationConfirmationViewModelConfirmYourEmailAddress");
            }
        }

        public string RegistrationConfirmationViewModelConfirmLongDescription
        { 
            get
            {
                return string.Format(NMResources.GetString("RegistrationConfirmationViewModelConfirmLongDescription"), _email);
            }
        }

        public string RegistrationConfirmationViewModelConfirmClickableDescription
        { 
            get
            {
                return NMResources.GetString("RegistrationConfirmationViewModelConfirmClickableDescription");
            }
        }

        public string RegistrationConfirmationViewModelConfirmBottomDescription
        { 
            get
            {
                return NMResources.GetString("RegistrationConfirmationViewModelConfirmBottomDescription");
            }
        }

        public string RegistrationConfirmationViewModelConfirmClickableFooterDescription
        { 
            get
            {
                return NMResources.GetString("RegistrationConfirmationViewModelConfirmClickableFooterDescription");
            }
        }
    }
}
