/*
 * Builds the text shown for the app version: a localized label, one space, then the current
 * version name from the version service.
 */
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Version;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  public class AccountVersionViewItem : AccountParentItem
  {
    public AccountVersionViewItem() { }

    public string AppVersionDisplayString => $"{NMResources.GetString("AccountVersionViewItem")} {Mvx.Resolve<INMVersionService>().CurrentVersionName}";
  }
}
