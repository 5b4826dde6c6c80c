// Stand-in for Android.Net of Mono.Android: URIs and a connectivity manager answering from AndroidDevice.IsConnected.
using Android.App;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;
        readonly System.Uri _uri;

        Uri(string text)
        {
            _text = text;
            System.Uri.TryCreate(text, System.UriKind.Absolute, out _uri);
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment)
            => new Uri(scheme + ":" + System.Uri.EscapeDataString(ssp ?? "").Replace("%40", "@") + (fragment == null ? "" : "#" + fragment));

        public string Scheme => _uri?.Scheme ?? (_text.Contains(':') ? _text.Substring(0, _text.IndexOf(':')) : null);

        public string Host => string.IsNullOrEmpty(_uri?.Host) ? null : _uri.Host;

        /// <summary>
        /// Path and Query stay percent-encoded here, taken from System.Uri, while Android's getPath
        /// and getQuery return decoded text.
        /// </summary>
        public string Path => _uri?.AbsolutePath;

        public string Query => _uri?.Query.TrimStart('?');

        public string SchemeSpecificPart => System.Uri.UnescapeDataString(_text.Substring(_text.IndexOf(':') + 1));

        public override string ToString() => _text;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => AndroidDevice.IsConnected;

        public bool IsConnectedOrConnecting => AndroidDevice.IsConnected;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        internal static readonly ConnectivityManager Shared = new ConnectivityManager();

        public NetworkInfo ActiveNetworkInfo => AndroidDevice.IsConnected ? new NetworkInfo() : null;
    }
}
