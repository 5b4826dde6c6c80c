/*
 * Reportable exception whose alert title and message are both read from localized resource strings
 * each time the properties are accessed.
 */
namespace ObriVex.Core
{
	using QuasaDex.Resources.Core;

	public class AccessDeniedException : LUReportableException
	{
		#region Properties
		public override string AlertTitle
		{
			get { return NMResources.GetString("AccessDeniedExceptionAlertTitle"); }
		}

		public override string AlertMessage
		{
			get { return NMResources.GetString("AccessDeniedExceptionAlertMessage"); }
		}
		#endregion

		#region Constructor
		public AccessDeniedException()
		{
		}
		#endregion
	}
}
