/*
 * Provides the app's version name and version code from the package info of its own package.
 */
using MvvmCross.Platform.Droid;
using QuasaDex.Misc.Core.Version;

namespace QuasaDex.Misc.Droid.Version
{
    public class NMVersionService : AbstractNMVersionService
    {
        private readonly IMvxAndroidGlobals _androidGlobals;

        public NMVersionService(IMvxAndroidGlobals androidGlobals)
        {
            _androidGlobals = androidGlobals;
        }

        public override string CurrentVersionName => PackageInfo.VersionName;

        public override string CurrentVersionCode => PackageInfo.VersionCode.ToString();

        /// <summary>
        /// Looked up anew on each access; flags 0 request no extra package details.
        /// </summary>
        private Android.Content.PM.PackageInfo PackageInfo
        {
            get
            {
                var context = _androidGlobals.ApplicationContext;
                return context.PackageManager.GetPackageInfo(context.PackageName, 0);
            }
        }
    }
}
