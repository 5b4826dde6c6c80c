/*
 * The reset token passed in becomes Message and is formatted into the debug text, while the alert
 * shows a fixed resource string.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class PasswordResetTokenExpiredException : LUReportableException
	{
		public PasswordResetTokenExpiredException(string token) : base(token)
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("PasswordResetTokenExpiredExceptionMessage"); }
		}

		public override string DebugMessage
		{
			get { return string.Format(NMResources.GetString("PasswordResetTokenExpiredExceptionDebugMessage"), Message); }
		}
	}
}
