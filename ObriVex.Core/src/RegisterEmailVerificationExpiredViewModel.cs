/*
 * Screen for an expired email verification, whose command restarts registration. On iOS it opens
 * the registration host and closes this screen; on other platforms it closes back to
 * RegisterStep1ViewModel.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Platform;

namespace ObriVex.Core
{
	public class RegisterEmailVerificationExpiredViewModel : LUViewModel
	{
		public IMvxCommand NewRegisterCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					if (Mvx.Resolve<INMDeviceInfoService>()
						.Platform == NMPlatform.iOS)
					{
						ShowViewModel<RegistrationHostViewModel>();
						Close(this);
					}	
					else
					{
						CloseToViewModel(typeof(RegisterStep1ViewModel));
					}
				});
			}

		}
	}
}
