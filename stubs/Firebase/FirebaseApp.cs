// Stand-in for Firebase.FirebaseApp and FirebaseOptions of the Xamarin Firebase bindings: apps are kept by name in the process.
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public const string DefaultAppName = "[DEFAULT]";
        static readonly List<FirebaseApp> _apps = new List<FirebaseApp>();

        FirebaseApp(string name, FirebaseOptions options)
        {
            Name = name;
            Options = options;
        }

        public string Name { get; }

        public FirebaseOptions Options { get; }

        public static FirebaseApp InitializeApp(Context context, FirebaseOptions options) => InitializeApp(context, options, DefaultAppName);

        public static FirebaseApp InitializeApp(Context context, FirebaseOptions options, string name)
        {
            lock (_apps)
            {
                // Firebase trims the name before checking it; this stub compares the name exactly
                // as given.
                if (_apps.Any(a => a.Name == name)) throw new Java.Lang.Exception($"FirebaseApp name {name} already exists!");
                var app = new FirebaseApp(name, options);
                _apps.Add(app);
                return app;
            }
        }

        public static IList<FirebaseApp> GetApps(Context context)
        {
            lock (_apps)
            {
                return _apps.ToList();
            }
        }
    }

    public class FirebaseOptions : Java.Lang.Object
    {
        FirebaseOptions()
        {
        }

        public string ApiKey { get; private set; }

        public string ApplicationId { get; private set; }

        public string GcmSenderId { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly FirebaseOptions _options = new FirebaseOptions();

            public Builder SetApiKey(string apiKey)
            {
                _options.ApiKey = apiKey;
                return this;
            }

            public Builder SetApplicationId(string applicationId)
            {
                _options.ApplicationId = applicationId;
                return this;
            }

            public Builder SetGcmSenderId(string gcmSenderId)
            {
                _options.GcmSenderId = gcmSenderId;
                return this;
            }

            /// <summary>
            /// Firebase requires an application ID when building; this stub builds without that
            /// check and returns the builder's own instance.
            /// </summary>
            public FirebaseOptions Build() => _options;
        }
    }
}
