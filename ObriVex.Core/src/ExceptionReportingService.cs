/*
 * Logs reported exceptions together with the reporting member, file and line, then optionally
 * shows an alert. ReportExceptionAsync forwards to ReportException and returns an
 * already-completed task. ShowAlert resolves its services at the moment of use. A reportable
 * exception may suppress its alert or swap in a debug text. Any other exception gets a generic
 * confirmation alert whose second button navigates to the FAQ view model with the FAQ URL.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	/// <summary>
	/// Logs every reported exception and, when asked, shows it as an alert. Reportable exceptions
	/// bring their own texts; any other exception gets the generic texts and a help button that
	/// opens the FAQ.
	/// </summary>
	public class ExceptionReportingService : MvxNavigatingObject, IExceptionReportingService
	{
		public void ReportException(
			Exception exception,
			bool showAlert = true,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "",
			[CallerLineNumber] int sourceLineNumber = 0)
		{
			// The caller attributes are filled at the call site, so the log names the reporting
			// member rather than this method. A null exception would throw at GetType.
			Mvx.Error("{0} in {1} ({2}:{3}): {4}", exception.GetType().Name, memberName, sourceFilePath, sourceLineNumber, exception);

			if (showAlert)
			{
				ShowAlert(exception);
			}
		}

		public Task ReportExceptionAsync(
			Exception exception,
			bool showAsAlert = true,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "",
			[CallerLineNumber] int sourceLineNumber = 0)
		{
			// Passing the caller values on explicitly keeps the async caller's location instead of
			// replacing it with this method's.
			ReportException(exception, showAsAlert, memberName, sourceFilePath, sourceLineNumber);
			// The alert is not awaited; the task is already complete when returned.
			return Task.FromResult(true);
		}

		private void ShowAlert(Exception exception)
		{
			// Resolved on use, so the platform may register these after this service was built.
			INMAlertService alertService = Mvx.Resolve<INMAlertService>();
			IConfigurationService configurationService;
			// TryResolve lets a missing configuration service fall back to non-debug texts instead
			// of throwing.
			bool useDebugMessages = Mvx.TryResolve(out configurationService) && configurationService.UseDebugMessagesInExceptionAlerts;
			string okButton = NMResources.GetString("GenericExceptionOkButton");

			LUReportableException reportableException = exception as LUReportableException;
			if (reportableException != null)
			{
				// Such an exception is still logged, but no alert is shown.
				if (!reportableException.ShouldShowAlertMessage)
				{
					return;
				}

				// The debug text replaces the alert text only when debug messages are enabled and
				// the debug text is non-empty.
				string message = useDebugMessages && !string.IsNullOrEmpty(reportableException.DebugMessage)
					? reportableException.DebugMessage
					: reportableException.AlertMessage;
				alertService.ShowInfoAlert(reportableException.AlertTitle, message, okButton);
				return;
			}

			// In debug mode the resource string is used as a format with the exception message as
			// its only argument.
			string genericMessage = useDebugMessages
				? string.Format(NMResources.GetString("GenericExceptionDebugMessage"), exception.Message)
				: NMResources.GetString("GenericExceptionMessage");
			alertService.ShowConfirmationAlert(
				NMResources.GetString("GenericExceptionTitle"),
				genericMessage,
				okButton,
				NMResources.GetString("GenericExceptionHelpButton"),
				null,
				ShowFaq);
		}

		private void ShowFaq()
		{
			// The anonymous object passes the FAQ address to the view model as the navigation
			// parameter "url".
			ShowViewModel<FaqViewModel>(new
			{
				url = Mvx.Resolve<IBackendUrlService>().FaqUrl
			});
		}
	}
}
