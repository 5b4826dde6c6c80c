/*
 * Checks whether a URL can be opened and opens it with a view intent started from the application
 * context.
 */
using Android.Content;
using MvvmCross.Platform.Droid;
using QuasaDex.Misc.Core.Url;

namespace QuasaDex.Misc.Droid.Url
{
    public class NMUrlHelperService : INMUrlHelperService
    {
        private readonly IMvxAndroidGlobals _androidGlobals;

        public NMUrlHelperService(IMvxAndroidGlobals androidGlobals)
        {
            _androidGlobals = androidGlobals;
        }

        public bool CanOpenUrl(string url)
        {
            var context = _androidGlobals.ApplicationContext;
            // True only when some installed activity resolves this same view intent, the one
            // OpenUrl starts.
            return CreateViewIntent(url).ResolveActivity(context.PackageManager) != null;
        }

        public void OpenUrl(string url)
        {
            _androidGlobals.ApplicationContext.StartActivity(CreateViewIntent(url));
        }

        private static Intent CreateViewIntent(string url)
        {
            // Started from the application context, so the intent needs a task of its own.
            return new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)).AddFlags(ActivityFlags.NewTask);
        }
    }
}
