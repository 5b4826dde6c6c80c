/*
 * Application class that makes sure the default Firebase app exists at startup. When none is
 * registered, it reads google-services.json from the app's assets, picks the client entry whose
 * package name matches this app, and initializes Firebase with that entry's app id, first API key
 * and the project number as sender id. Any failure while reading or parsing is rethrown as
 * FirebaseInitializeException.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.Runtime;
using Firebase;
using MvvmCross.Platform;
using QuasaDex.MvvmCross.Droid;
using Org.Json;

namespace QuasaDex.Notifications.Droid
{
    public class NMNotificationApp : NMApplication
    {
        public NMNotificationApp(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // Skips manual setup when a default app already exists, so InitializeApp is not called
            // for it a second time.
            var hasInitializedFirebaseApp = false;
            var firebaseApps = FirebaseApp.GetApps(this);
            foreach (var app in firebaseApps)
            {
                if (app.Name.Equals(FirebaseApp.DefaultAppName))
                {
                    hasInitializedFirebaseApp = true;
                    break;
                }
            }

            if (!hasInitializedFirebaseApp)
            {
                try
                {
                    var jsonObject = new JSONObject(LoadConfigurationFileAsString());
                    var projectNumber = jsonObject.GetJSONObject("project_info").GetString("project_number");
                    var array = jsonObject.GetJSONArray("client");
                    // When no client entry matches the package name, the loop ends without
                    // initializing anything and no exception is raised.
                    for (int i = 0; i < array.Length(); i++)
                    {
                        var client = array.GetJSONObject(i);
                        var clientInfo = client.GetJSONObject("client_info");
                        if (clientInfo.GetJSONObject("android_client_info").GetString("package_name").Equals(ApplicationInfo.PackageName))
                        {
                            var applicationId = clientInfo.GetString("mobilesdk_app_id");
                            // Only the first key of the api_key array is used.
                            var apiKey = client.GetJSONArray("api_key").GetJSONObject(0).GetString("current_key");
                            var options = new FirebaseOptions.Builder()
                                .SetApplicationId(applicationId)
                                .SetApiKey(apiKey)
                                .SetGcmSenderId(projectNumber)
                                .Build();
                            // Without an explicit name this registers the default app, the one the
                            // check above looks for.
                            FirebaseApp.InitializeApp(ApplicationContext, options);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new FirebaseInitializeException("Unable to initialize Firebase from google-services.json. Please make sure this file exists in Assets.", ex);
                }
            }
        }

        private string LoadConfigurationFileAsString()
        {
            // Reads through MvvmCross globals, so the Android globals must already be registered
            // when OnCreate reaches this point.
            using (var input = Mvx.Resolve<global::MvvmCross.Platform.Droid.IMvxAndroidGlobals>().ApplicationContext.Assets.Open("google-services.json"))
            {
                using (var streamReader = new StreamReader(input, Encoding.UTF8))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }

    public class FirebaseInitializeException : Exception
    {
        public FirebaseInitializeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
