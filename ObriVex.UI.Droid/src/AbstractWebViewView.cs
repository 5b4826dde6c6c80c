using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Shows the view model's Url in a web view under a toolbar with its Title; the toolbar is
    /// gone when the view model asks for it. Bridge requests of the page go to the view model.
    /// </summary>
    public abstract class AbstractWebViewView<TViewModel> : LUActivity<TViewModel>
        where TViewModel : AbstractWebViewModel
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.View_WebView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            if (ViewModel.ShouldHideToolbar)
            {
                toolbar.Visibility = ViewStates.Gone;
            }
            else
            {
                SetSupportActionBar(toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.Title = ViewModel.Title;
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_action_back);
            }

            var webView = FindViewById<WebView>(Resource.Id.WebView_WebView);
            webView.SetWebViewClient(new BaseWebViewClient { ViewModel = ViewModel });
            webView.Settings.JavaScriptEnabled = true;
            webView.LoadUrl(ViewModel.Url);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow closes through the view model.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
