using System;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Messenger;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Receives the app's deep links and hands them to the deep link resolver, which runs them once
    /// the app is ready. Every path of the hosts is taken; DeepLinkExecutorService shows the start
    /// screen for a path no executor accepts.
    /// </summary>
    [Activity(NoHistory = true, Exported = true)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" },
        DataScheme = DeepLinkConstants.UrlScheme, DataHost = DeepLinkConstants.HostProduction)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" },
        DataScheme = DeepLinkConstants.UrlScheme, DataHost = DeepLinkConstants.HostStage)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" },
        DataScheme = DeepLinkConstants.UrlScheme, DataHost = DeepLinkConstants.HostTest)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" },
        DataScheme = DeepLinkConstants.UrlScheme, DataHost = DeepLinkConstants.HostNM)]
    public class DeepLinkActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The resolver subscribes to the message when it is first resolved.
            var deepLinkResolver = Mvx.Resolve<INMDeepLinkResolverService>();
            // Without a screen of the app the link starts the app: as on a first start it waits for
            // the splash screen, which leaves the navigation to the pending link.
            var startsApp = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity == null;
            if (startsApp)
                deepLinkResolver.UIState = UIState.NotReady;
            Mvx.Resolve<IMvxMessenger>().Publish(new DeepLinkOpenedMessage(this, new NMDeepLink { Uri = new Uri(Intent.Data.ToString()) }));

            if (startsApp)
                Mvx.Resolve<INMAppLaunchService>().LaunchApp();

            Finish();
        }
    }
}
