// Stand-in for the small Mono.Android namespaces the app uses: Android.Manifest, Android.Resource, Text, Util, Webkit, Media and Preferences.
using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
        }
    }

    // The framework's own resources
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        // The text of an HTML snippet: tags dropped, <br> and </p> as line breaks, entities decoded.
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", "");
            // Unlike Android's result, this text carries no spans, so bold, colour or link markup
            // leaves only its plain text.
            return new Spanned(System.Net.WebUtility.HtmlDecode(text));
        }

        sealed class Spanned : Java.Lang.Object, ISpanned
        {
            readonly string _text;

            public Spanned(string text)
            {
                _text = text;
            }

            public override string ToString() => _text;
        }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color.ToArgb();
        }

        public int ForegroundColor { get; }
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }

    public class UnderlineSpan : CharacterStyle
    {
    }
}

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        // The attribute's value as written in the layout (e.g. "@layout/Row"), or null
        string GetAttributeValue(string namespaceValue, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
    }

    public static class Log
    {
        public static int Error(string tag, string msg)
        {
            Console.Error.WriteLine($"E/{tag}: {msg}");
            // The line goes to standard error, and the call always returns 0, where Android's Log
            // returns the number of bytes written.
            return 0;
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    // Loading a URL shows it and offers it to the client as a navigation would.
    public class WebView : Widget.FrameLayout
    {
        WebViewClient _client;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public virtual void SetWebViewClient(WebViewClient client) => _client = client;

        public virtual void LoadUrl(string url)
        {
            // On a device, LoadUrl itself does not consult ShouldOverrideUrlLoading. Here, a
            // client returning true stops the load and leaves Url as it was.
            if (_client?.ShouldOverrideUrlLoading(this, url) == true) return;
            Url = url;
            AndroidDevice.Show("web", url);
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4
    }

    public static class RingtoneManager
    {
        public static Net.Uri GetDefaultUri(RingtoneType type)
            => Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Notification ? "notification_sound" : type.ToString().ToLowerInvariant()));
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
            => context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}
