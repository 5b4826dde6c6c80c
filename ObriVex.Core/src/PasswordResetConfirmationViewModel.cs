/*
 * Shows the confirmation after a password-reset request; one command opens the device mail app
 * through a service resolved at tap time, and another closes this view model.
 */
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ObriVex.Core
{
    public class PasswordResetConfirmationViewModel : LUViewModel
    {
        public PasswordResetConfirmationViewModel()
        {
        }

        public IMvxCommand MailboxCommand 
        { 
            get
            {
                return new MvxCommand(() => 
                {
                    Mvx.Resolve<IOpenMailApplicationService>().OpenMailApplication();
                });
            }
        }

        public IMvxCommand CloseCommand 
        { 
            get
            {
                return new MvxCommand(() => { Close(this); });
            }
        }
    }
}
