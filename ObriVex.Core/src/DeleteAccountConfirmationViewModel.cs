/*
 * Confirmation screen for account deletion: confirming opens the verification screen and, on
 * Android, also closes this one, and the close command only closes it.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class DeleteAccountConfirmationViewModel : LUViewModel
    {
		public IMvxCommand ConfirmCommand
		{
			get => new MvxCommand(() => {
                ShowViewModel<DeleteAccountVerificationViewModel>();
				// Only on Droid is this screen closed after navigating; elsewhere it is left open.
				if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
				{
					Close(this);
				}
            });
		}

		public IMvxCommand CloseCommand
		{
			get => new MvxCommand(() => {
                Close(this);
            });
		}
    }
}
