// Stand-in for ZXing.Mobile.PlatformChecks of ZXing.Net.Mobile: permissions come from the app's manifest.
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace ZXing.Mobile
{
    public static class PlatformChecks
    {
        public static bool IsPermissionInManifest(Context context, string permission)
            => context.PackageManager.CheckPermission(permission, context.PackageName) == Permission.Granted;

        // A permission listed in the manifest counts as granted on the stand-in device.
        public static bool IsPermissionGranted(Context context, string permission) => IsPermissionInManifest(context, permission);

        // Asks for the permissions; the device answers at once through OnRequestPermissionsResult. Returns whether it asked.
        public static bool RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            for (var i = 0; i < permissions.Length; i++)
            {
                results[i] = IsPermissionGranted(activity, permissions[i]) ? Permission.Granted : Permission.Denied;
            }
            activity.OnRequestPermissionsResult(requestCode, permissions, results);
            return false;
        }
    }
}
