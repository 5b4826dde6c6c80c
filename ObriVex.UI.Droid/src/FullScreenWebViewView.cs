/*
 * Full-screen portrait web view activity whose behavior all comes from AbstractWebViewView,
 * specialized for FullScreenWebViewViewModel.
 */
using Android.App;
using Android.Content.PM;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
	[Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class FullScreenWebViewView : AbstractWebViewView<FullScreenWebViewViewModel>
	{
	}
}
