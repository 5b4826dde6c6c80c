/*
 * A screen model with two commands: CloseCommand closes the screen, and EmailCommand opens an
 * email composer through the sharing service, with recipient and subject from string resources and
 * an empty body.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.MvvmCross.Core;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

#region alias region

using TBindingDictionary = System.Collections.Generic.IDictionary<string, string>;

#endregion

namespace ObriVex.Core
{
	public class CardReplacementNotAllowedViewModel : LUViewModel
	{

		private readonly ISharingService _sharingService;

		public CardReplacementNotAllowedViewModel(ISharingService sharingService) : base()
		{
			_sharingService = sharingService;
		}

		#region mvvmcross commands

		public IMvxCommand EmailCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					PresentEmailComposer();
				});
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => Close(this));
			}
		}

		#endregion

		#region private helper

		private void PresentEmailComposer()
		{
			try
			{
				_sharingService.SendEmail(NMResources.GetString("CardReplacementNotAllowedViewContactRecipient"),
				                          NMResources.GetString("CardReplacementNotAllowedViewContactSubject"),
				                          "");
			} catch (EmailNotSetException e)
			{
				// An EmailNotSetException from sending is handed to the exception reporting
				// service instead of propagating, so the command ends without throwing to its
				// caller.
				Mvx.Resolve<IExceptionReportingService>().ReportException(e);
				return;
			}
		}

		#endregion

	}
}
