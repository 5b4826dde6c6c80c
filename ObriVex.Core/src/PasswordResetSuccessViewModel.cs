/*
 * Confirms a completed password change. On Droid, Start shows an info alert whose button opens the
 * home screen; on other platforms Start shows no alert, and CloseCommand does the same navigation.
 */
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class PasswordResetSuccessViewModel : LUViewModel
	{
		private readonly INMAlertService _alertService;

        public PasswordResetSuccessViewModel(INMAlertService alertService)
		{
            _alertService = alertService;
		}

		public override void Start()
		{
			base.Start();

			if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
			{
				_alertService.ShowInfoAlert(
					"Dein Passwort wurde geändert",
					"Dein Passwort wurde erflgreich geändert.",
					"Alles klar",
					() => ShowViewModel<HomeRootViewModel>());
			}
		}
		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => ShowViewModel<HomeRootViewModel>());
			}
		}
	}
}
