/*
 * Reportable exception for an email address that is already verified; AlertMessage is a fixed
 * resource text, and DebugMessage formats Message into a resource template.
 */
using QuasaDex.Resources.Core;
namespace ObriVex.Core
{
    public class EmailAddressAlreadyVerifiedException : LUReportableException
    {
        public EmailAddressAlreadyVerifiedException(string token) : base(token)
        {}

        public override string AlertMessage
        {
            get => NMResources.GetString("EmailAddressAlreadyVerifiedExceptionMessage");
        }

        public override string DebugMessage
        {
			get
			{
				var debugMessage = NMResources.GetString("EmailAddressAlreadyVerifiedExceptionDebugMessage");
				return string.Format(debugMessage, Message);
			}
		}
    }
}
