/*
 * The email address becomes Message; the alert shows a fixed resource string, while the debug text
 * formats the address into its template.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class EmailInUseException : LUReportableException
	{
		public EmailInUseException(string email) : base(email)
		{
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("EmailInUseExceptionMessage"); }
		}

		public override string DebugMessage
		{
			get { return string.Format(NMResources.GetString("EmailInUseExceptionDebugMessage"), Message); }
		}
	}
}
