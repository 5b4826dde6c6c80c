using System;
using Android.Webkit;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Hands the page's bridge requests to the view model instead of loading them.
    /// </summary>
    public class BaseWebViewClient : WebViewClient
    {
        public AbstractWebViewModel ViewModel { get; set; }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            var uri = new Uri(url);
            if (ViewModel.IsBridgeRequest(uri))
            {
                ViewModel.ExecuteBridgeRequest(uri);
                return true;
            }
            return base.ShouldOverrideUrlLoading(view, url);
        }
    }
}
