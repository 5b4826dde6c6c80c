/*
 * Reportable exception for an invalid email address: AlertMessage returns a fixed resource text,
 * and DebugMessage formats Message into a resource template with string.Format.
 */
using QuasaDex.Resources.Core;
namespace ObriVex.Core
{
	public class InvalidEmailAddressException : LUReportableException
	{
		public InvalidEmailAddressException(string message) : base(message)
		{}
        
        public override string AlertMessage
        {
            get
            {
				return NMResources.GetString("InvalidEmailAddressExceptionTitleMessage");
            }
        }
        
		public override string DebugMessage
        {
            get
            {
				var debugMessage = NMResources.GetString("InvalidEmailAddressExceptionTitleDebugMessage");
				return string.Format(debugMessage, Message);
            }
        }
    }
}
