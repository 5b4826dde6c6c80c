/*
 * Reportable exception that overrides only the alert message, which is read from a localized
 * resource string.
 */
namespace ObriVex.Core
{
	using QuasaDex.Resources.Core;

	public class PasswordEmptyException : LUReportableException
	{
		#region Properties
		public override string AlertMessage
		{
			get { return NMResources.GetString("PasswordEmptyExceptionDescription"); }
		}
		#endregion

		#region Constructor
		public PasswordEmptyException()
		{
		}
		#endregion
	}
}
