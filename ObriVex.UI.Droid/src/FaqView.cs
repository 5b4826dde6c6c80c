/*
 * Shows the FAQ view model's page in the shared web view screen, portrait only.
 */
using Android.App;
using Android.Content.PM;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Activity(Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FaqView : AbstractWebViewView<FaqViewModel>
    {
    }
}
