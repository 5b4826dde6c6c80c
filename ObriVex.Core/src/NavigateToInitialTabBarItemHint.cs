/*
 * Presentation hint with no data; its type alone carries the request.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
  public class NavigateToInitialTabBarItemHint : MvxPresentationHint
  {
    public NavigateToInitialTabBarItemHint() { }
  }
}
