/*
 * Portrait activity for privacy content that adds nothing of its own, taking its web view
 * behaviour from AbstractWebViewView with PrivacyViewModel.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace ObriVex.UI.Droid
{
    [Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrivacyView : AbstractWebViewView<PrivacyViewModel>
    {
    }
}
