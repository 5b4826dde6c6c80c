/*
 * Portrait activity for news details; all of its behaviour, including the web view, is inherited
 * from AbstractWebViewView with NewsDetailsViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using ObriVex.Core;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace ObriVex.UI.Droid
{
    [Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewsDetailsView : AbstractWebViewView<NewsDetailsViewModel>
    {
    }
}
