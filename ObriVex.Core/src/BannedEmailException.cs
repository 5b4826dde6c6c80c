/*
 * Reportable exception whose alert title and message come from the resource strings keyed for
 * banned emails, read again on every property access.
 */
namespace ObriVex.Core
{
	using QuasaDex.Resources.Core;
	
	public class BannedEmailException : LUReportableException
	{
		#region Constructor
		
		public BannedEmailException(): base()
		{
		
		}
		
		#endregion
		
		#region Properties
		
		public override string AlertTitle
		{
			get { return NMResources.GetString("BannedEmailExceptionAlertTitle"); }
		}
		
		public override string AlertMessage
		{
			get { return NMResources.GetString("BannedEmailExceptionAlertMessage"); }
		}

        #endregion
    }
}
