/*
 * Reportable exception whose alert title and message both come from localized resources.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  public class InvalidCharacterException : LUReportableException
  {
    public InvalidCharacterException() { }

    public override string AlertTitle => NMResources.GetString("InvalidCharacterExceptionAlertTitle");
    public override string AlertMessage => NMResources.GetString("InvalidCharacterExceptionAlertMessage");
  } 
}
