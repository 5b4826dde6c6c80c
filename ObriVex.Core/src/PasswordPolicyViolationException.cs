/*
 * A reportable exception that overrides only the alert message, which it takes from string
 * resources.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class PasswordPolicyViolationException : LUReportableException
	{
		public PasswordPolicyViolationException ()
		{
		}

		public override string AlertMessage
		{
			get
			{
				return NMResources.GetString("PasswordPolicyViolationExceptionAlertMessage");
			}
		}
	}
}
