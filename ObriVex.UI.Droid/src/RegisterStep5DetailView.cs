/*
 * Fragment that shows registration step 5 details as a web page. It inflates the bound layout,
 * sets up its web view with a client that holds the view model, enables JavaScript, and loads the
 * view model's Url.
 */
using Android.OS;
using Android.Views;
using ObriVex.Core;
using Android.Webkit;

using MvvmCross.Binding.Droid.BindingContext;
using Android.Support.V7.Widget;

namespace ObriVex.UI.Droid
{
    public class RegisterStep5DetailView : LUFragment<RegisterStep5DetailViewModel>
	{
        WebView _contentWebView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);

            var view = this.BindingInflate (Resource.Layout.View_RegisterStep5Detail, null);

			_contentWebView = view.FindViewById<WebView>(Resource.Id.RegisterDetailView_WebView);

			// The client gets the ViewModel so page navigation can be handed back to it.
			var webClient = new BaseWebViewClient();
			webClient.ViewModel = ViewModel;
			_contentWebView.SetWebViewClient(webClient);
            _contentWebView.Settings.JavaScriptEnabled = true;
			// Scripts run but cannot open new windows on their own.
			_contentWebView.Settings.JavaScriptCanOpenWindowsAutomatically = false;

			// Loaded after the client is set, so the first navigation already goes through it.
			_contentWebView.LoadUrl(this.ViewModel.Url);

			return view;
        }
	}
}
