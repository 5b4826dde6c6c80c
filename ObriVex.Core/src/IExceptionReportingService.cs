/*
 * Reports exceptions, optionally alerting the user, either synchronously or as a Task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IExceptionReportingService
	{
		/// <summary>
		/// Leave memberName, sourceFilePath and sourceLineNumber unset; C# fills them with the
		/// caller's member name, file and line.
		/// </summary>
		void ReportException (
			Exception exception,
			bool showAlert = true,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string sourceFilePath = "",
			[CallerLineNumber] int sourceLineNumber = 0
		);

        Task ReportExceptionAsync(
            Exception exception,
            bool showAsAlert = true,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
        );
	}
}
