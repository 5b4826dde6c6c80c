/*
 * Reportable exception for a missing internet connection, with resource-based alert title and
 * message; ShouldShowAlertMessage is always false, whatever those texts are.
 */
using QuasaDex.Resources.Core;
namespace ObriVex.Core
{
    public class MissingInternetConnectionException : LUReportableException
    {
        public MissingInternetConnectionException()
        {
        }

        public override string AlertTitle
        {
            get => NMResources.GetString("MissingInternetConnectionExceptionTitle");
        }

        public override string AlertMessage
        {
            get => NMResources.GetString("MissingInternetConnectionException");
        }

        public override bool ShouldShowAlertMessage
        {
            get => false;
        }
    }
}
