/*
 * Portrait activity showing the offline layout for OfflineViewModel; SingleTop reuses an instance
 * already on top instead of stacking another.
 */
using Android.App;
using Android.Content.PM;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Activity(
        Label = "@string/AppName",
        Theme = "@style/ObriVex.Theme.NoActionBar",
        LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class OfflineView : ServiceNotAvailableView<OfflineViewModel>
    {
        protected override int ContentViewResourceId => Resource.Layout.OfflineView;
    }
}
