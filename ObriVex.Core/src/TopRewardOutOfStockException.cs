using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  /// <summary>
  /// Shown when the redeem call returns 422.
  /// </summary>
  public class TopRewardOutOfStockException : LUReportableException
  {
    public TopRewardOutOfStockException() { }

    public override string AlertTitle => NMResources.GetString("TopRewardOutOfStockExceptionTitle");
    public override string AlertMessage => NMResources.GetString("TopRewardOutOfStockExceptionMessage");
  }
}
