// Stand-in for Android.Content.PM of Mono.Android: package data read from the app's AndroidManifest.xml and its [Application] attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.OS;

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MetaData = 128
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public int LabelRes { get; set; }

        public int Icon { get; set; }

        public Bundle MetaData { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Shared = new PackageManager();

        public virtual ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            // Only the app's own package is known here; Android answers for any installed package
            // and throws NameNotFoundException only for one that is missing.
            if (packageName != AndroidManifest.PackageName) throw new NameNotFoundException(packageName);
            return AndroidManifest.ApplicationInfo;
        }

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AndroidManifest.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = AndroidManifest.VersionName, VersionCode = AndroidManifest.VersionCode };
        }

        /// <summary>
        /// Any permission named in a uses-permission element counts as granted and pkgName is
        /// ignored, unlike Android, where dangerous permissions also need a runtime grant by the
        /// user.
        /// </summary>
        public virtual Permission CheckPermission(string permName, string pkgName)
            => AndroidManifest.Permissions.Contains(permName) ? Permission.Granted : Permission.Denied;

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    // The app's manifest: Properties/AndroidManifest.xml or AndroidManifest.xml in the app folder, completed by the
    // [Application] attribute of the app's Application class as a Xamarin build would merge it.
    static class AndroidManifest
    {
        static readonly XNamespace Ns = "http://schemas.android.com/apk/res/android";
        static XElement _root;
        static ApplicationInfo _applicationInfo;

        static XElement Root => _root ??= Load();

        static XElement Load()
        {
            foreach (var path in new[] { "Properties/AndroidManifest.xml", "AndroidManifest.xml" })
            {
                var file = Path.Combine(AndroidDevice.AppDirectory, path);
                if (File.Exists(file)) return XDocument.Load(file).Root;
            }
            return new XElement("manifest");
        }

        static ApplicationAttribute AppAttribute
            => AndroidDevice.AppTypes(typeof(Application)).Select(t => t.GetCustomAttribute<ApplicationAttribute>()).FirstOrDefault(a => a != null);

        public static string PackageName
            => (string)Root.Attribute("package") ?? (Application.Context.GetType() == typeof(Application) ? "android.host" : Application.Context.GetType().Namespace.ToLowerInvariant());

        public static string VersionName => (string)Root.Attribute(Ns + "versionName") ?? "1.0";

        public static int VersionCode => int.TryParse((string)Root.Attribute(Ns + "versionCode"), out var code) ? code : 1;

        public static ICollection<string> Permissions
            => Root.Elements("uses-permission").Select(e => (string)e.Attribute(Ns + "name")).ToList();

        public static ApplicationInfo ApplicationInfo => _applicationInfo ??= CreateApplicationInfo();

        static ApplicationInfo CreateApplicationInfo()
        {
            var app = Root.Element("application");
            var metaData = new Bundle();
            foreach (var item in app?.Elements("meta-data") ?? Enumerable.Empty<XElement>())
            {
                var name = (string)item.Attribute(Ns + "name");
                var resource = (string)item.Attribute(Ns + "resource");
                if (resource != null)
                {
                    metaData.PutInt(name, Res.Resources.Shared.IdOfReference(resource));
                }
                else
                {
                    metaData.PutString(name, (string)item.Attribute(Ns + "value"));
                }
            }
            var label = (string)app?.Attribute(Ns + "label") ?? AppAttribute?.Label;
            var icon = (string)app?.Attribute(Ns + "icon") ?? AppAttribute?.Icon;
            return new ApplicationInfo
            {
                PackageName = PackageName,
                LabelRes = label == null ? 0 : Res.Resources.Shared.IdOfReference(label),
                Icon = icon == null ? 0 : Res.Resources.Shared.IdOfReference(icon),
                // null when the manifest declares no meta-data, as on a device
                MetaData = metaData.KeySet().Count == 0 ? null : metaData
            };
        }
    }
}
