// Stand-in for Firebase.Iid of the Xamarin Firebase bindings: one registration token per install, made on first use.
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        string _token;

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token => _token ??= Guid.NewGuid().ToString("N") + ":" + Guid.NewGuid().ToString("N");

        public string Id => Token.Substring(0, 11);

        public void DeleteInstanceId() => _token = null;
    }

    public class FirebaseInstanceIdService : Service
    {
        public override IBinder OnBind(Intent intent) => null;

        public virtual void OnTokenRefresh()
        {
        }
    }
}
