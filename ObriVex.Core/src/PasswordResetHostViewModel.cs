/*
 * Entry screen for a password reset link. Init stores the token. Start then opens the reset form
 * with that token, or opens the error screen with a localized message when the token is null.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Platform;

namespace ObriVex.Core
{
	public class PasswordResetHostViewModel : LUViewModel
	{
		private string _token;
        private readonly ISessionProcessService _sessionProcessService;

        public PasswordResetHostViewModel(ISessionProcessService sessionProcessService)
		{
            _sessionProcessService = sessionProcessService;
		}

		public void Init(string token)
		{
            _token = token;
		}

		public override void Start()
		{
			base.Start();

            if (_token != null)
			{
				// Validation of token will happen in PasswordResetViewModel.
				ShowViewModel<PasswordResetViewModel>(new
				{
					token = _token
				});
			}
			else
			{
				ShowViewModel<PasswordResetErrorViewModel>(new
				{
					 errorMessage = NMResources.GetString("invalid_password_reset_link_provided")
				});
			}
		}

        /// <summary>
        /// A new command object is built on each read. Logged-in users close this screen through
        /// CloseCommand, and everyone else goes to the intro screen.
        /// </summary>
        public IMvxCommand ShowLoginViewModelOrCloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_sessionProcessService.IsLoggedIn())
                    {
                        CloseCommand.Execute();
                    }
                    else
                    {
                        ShowViewModel<IntroViewModel>();
                    }
                });
            }
        }

        /// <summary>
        /// Closes only this view model, through MvvmCross Close.
        /// </summary>
        public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					Close(this);
				});
			}
		}
	}
}
