/*
 * Shows the outcome of a successful account deletion: CloseCommand moves on to the intro screen,
 * and EmailCommand opens a mail composer using the contact resources. A missing mail setup is
 * reported rather than thrown.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class DeleteAccountSuccessViewModel : LUViewModel
    {
		public IMvxCommand CloseCommand
		{
			get => new MvxCommand(() => {
				// Navigates on to the intro screen with ShowViewModel instead of calling Close on
				// this screen.
				ShowViewModel<IntroViewModel>();
            });
		}

		public IMvxCommand EmailCommand
		{
			get => new MvxCommand(() => {
                PresentEmailComposer();
            });
		}

        /// <summary>
        /// Opens a mail composer with the contact resources and an empty body; EmailNotSetException
        /// is reported and not rethrown.
        /// </summary>
        private void PresentEmailComposer()
		{
			try
			{
				var sharingService = Mvx.Resolve<ISharingService>();
				sharingService.SendEmail(recipient: NMResources.GetString("ContactRecipient"),
						subject: NMResources.GetString("ContactSubject"),
						body: "");
			}
			catch (EmailNotSetException exception)
			{
				// The reporting service is resolved only on this failure path, when sending fails
				// because no e-mail account is set up.
				var exceptionReportingService = Mvx.Resolve<IExceptionReportingService>();
				exceptionReportingService.ReportException(exception);
			}
		}
    }
}
