/*
 * Host screen for a password reset request. Init stores the email, and each time the host is about
 * to appear it shows the email step with that address.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.MvvmCross.Core;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class PasswordResetRequestHostViewModel : LUViewModel
	{
		private readonly ISessionProcessService _sessionProcessService;

		private string _email;

		public PasswordResetRequestHostViewModel(ISessionProcessService sessionProcessService) : base()
		{
			_sessionProcessService = sessionProcessService;
		}

		public void Init(string email)
		{
			_email = email;
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();
			ShowViewModel<PasswordResetEmailViewModel>(new { email = _email });
		}

		#region mvvmcross commands

		public IMvxCommand CloseCommand
		{
			get
			{
				// On iOS, closing sends a logged-out user to the intro screen instead of closing.
				// On other platforms the command simply closes.
				if (Mvx.Resolve<INMDeviceInfoService>().Platform == QuasaDex.Misc.Core.NMPlatform.iOS)
				{
					return new MvxCommand(() =>
					{
						if (!_sessionProcessService.IsLoggedIn())
						{
							ShowViewModel<IntroViewModel>();
						} else
						{
							Close(this);
						}
					});
				} else
				{
					return new MvxCommand(() => Close(this));
				}
			}
		}

		#endregion

	}
}
