/*
 * Reportable exception whose alert text and debug text come from resources. The debug text inserts
 * Message into its format string, and ShouldShowAlertMessage returns false, so the exception asks
 * not to show an alert.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    public class ServiceNotAvailableException : LUReportableException
    {
        public ServiceNotAvailableException()
        {
            
        }

        public override string AlertMessage {
            get {
                return NMResources.GetString("ServiceNotAvailableExceptionMessage");
            }
        }

        public override string DebugMessage {
            get {
                return string.Format(NMResources.GetString("ServiceNotAvailableExceptionDebugMessage"), this.Message);
            }
        }

        public override bool ShouldShowAlertMessage {
            get {
                return false;
            }
        }
    }
}
