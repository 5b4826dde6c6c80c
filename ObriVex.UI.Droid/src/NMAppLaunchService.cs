/*
 * Brings the app to the front, either by starting its main launcher activity or by opening a deep
 * link URI as a view intent. Both paths start from the application context, which is why the
 * new-task flag is needed; clear-top removes activities above an existing instance.
 * FindMainLauncherType scans the loaded assemblies for creatable types whose Activity attribute
 * has MainLauncher set. It returns the first one it finds, or null, which is logged as an error.
 */
using Android.Content;
using Android.Net;
using Android.Support.V4.Content.Res;
using ObriVex.Core;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.IoC;
using System;
using System.Linq;
using System.Reflection;

namespace ObriVex.UI.Droid
{
    public class NMAppLaunchService : INMAppLaunchService
    {

        public NMAppLaunchService()
        {
        }

        public void LaunchApp(NMDeepLink deepLink = null)
        {
            var applicationContext = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;

            if (deepLink == null)
            {
                var mainLauncherType = FindMainLauncherType();
                if (mainLauncherType != null)
                {
                    var intent = new Intent(applicationContext, mainLauncherType);
                    intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    applicationContext.StartActivity(intent);
                }
                else
                {
                    Mvx.Error("Error launching app via IAppLaunchService: no main launcher activity found");
                }
            }
            else
            {
                // AbsoluteUri gives the full string form of the .NET Uri for Android's parser. The
                // system chooses which activity handles the view intent.
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(deepLink.Uri.AbsoluteUri));
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                applicationContext.StartActivity(intent);
            }
        }

        Type FindMainLauncherType()
        {
            // Assemblies are scanned in the order the domain returns them; the first one that
            // contains a main launcher wins, even if later ones also have one.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var activityTypes = assembly.CreatableTypes().WithAttribute<Android.App.ActivityAttribute>();
                var mainActivityTypes = activityTypes.Where(activityType =>
                {
                    object[] attributes = activityType.GetCustomAttributes(typeof(Android.App.ActivityAttribute), false);
                    bool mainLauncher = false;
                    foreach (object attr in attributes)
                    {
                        if (attr is Android.App.ActivityAttribute a)
                        {
                            // OR-ing covers several Activity attributes on one type: any one
                            // marked MainLauncher qualifies it.
                            mainLauncher |= a.MainLauncher;
                        }
                    }
                    return mainLauncher;
                });
                // The Where query is lazy, so Any and FirstOrDefault each run the filter again.
                if (mainActivityTypes.Any())
                {
                    return mainActivityTypes.FirstOrDefault();
                }
            }
            return null;
        }
    }
}
