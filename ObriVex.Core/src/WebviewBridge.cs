/*
 * Recognizes web view URLs that start with the app's bridge scheme and hands the rest of the URL
 * to OnBridgeRequest subscribers. The check is an ordinal prefix match on AbsoluteUri, and
 * Substring drops the prefix's 16 characters. With no subscriber, or with another scheme,
 * ExecuteBridgeRequest does nothing.
 */
using System;

namespace ObriVex.Core
{
    public class WebviewBridge: IWebviewBridge
    {
        private const string BridgeProtocol = "x-myburgerapp://";

        public event Action<string> OnBridgeRequest;

        public bool IsBridgeRequest(Uri uri)
        {
            var uriString = uri.AbsoluteUri;
            return uriString.StartsWith(BridgeProtocol, StringComparison.Ordinal);
        }

        public void ExecuteBridgeRequest(Uri uri)
        {
            if (IsBridgeRequest(uri) && OnBridgeRequest != null)
            {
                OnBridgeRequest(GetRequestFromUri(uri));
            }
        }

        private string GetRequestFromUri(Uri uri)
        {
            var uriString = uri.AbsoluteUri;
            return uriString.Substring(BridgeProtocol.Length);
        }
    }
}
