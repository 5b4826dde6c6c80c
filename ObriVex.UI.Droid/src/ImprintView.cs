/*
 * Portrait activity whose web view behaviour comes wholly from AbstractWebViewView, bound to
 * ImprintViewModel.
 */
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Android.App.Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ImprintView : AbstractWebViewView<ImprintViewModel>
    {
    }
}
