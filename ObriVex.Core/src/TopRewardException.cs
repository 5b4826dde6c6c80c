using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  /// <summary>
  /// Generic redeem failure for any status other than 200, 403 or 422.
  /// </summary>
  public class TopRewardException : LUReportableException
  {
    public TopRewardException() { }

    public override string AlertTitle => NMResources.GetString("TopRewardExceptionTitle");
    public override string AlertMessage => NMResources.GetString("TopRewardExceptionMessage");
  }

}
