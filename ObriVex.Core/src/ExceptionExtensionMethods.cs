using System;
using MvvmCross.Platform;

namespace ObriVex.Core
{
	public static class ExceptionExtensionMethods
	{
		/// <summary>
		/// Hands the exception to the registered IExceptionReportingService.
		/// </summary>
		public static void ReportException(this Exception exception, bool showAlert = true)
		{
			Mvx.Resolve<IExceptionReportingService>().ReportException(exception, showAlert);
		}
	}
}
