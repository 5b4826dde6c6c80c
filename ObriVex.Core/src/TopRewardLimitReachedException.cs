using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  /// <summary>
  /// Shown when the redeem call returns 403.
  /// </summary>
  public class TopRewardLimitReachedException : LUReportableException
  {
    public TopRewardLimitReachedException() { }

    public override string AlertTitle => NMResources.GetString("LimitReachedExceptionTitle");
    public override string AlertMessage => NMResources.GetString("LimitReachedExceptionMessage");
  }
}
