/*
 * Force-update screen that reuses the ServiceNotAvailableView base with its own layout; NoHistory
 * drops it from the back stack once it is left.
 */
using Android.App;
using Android.Content.PM;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
	[Activity(Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class ForceUpdateView : ServiceNotAvailableView<ForceUpdateViewModel>
	{
		protected override int ContentViewResourceId => Resource.Layout.ForceUpdateView;
	}
}
