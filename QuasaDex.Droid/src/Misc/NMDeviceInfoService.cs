/*
 * Reports the platform, form factor, device model and Android release of the running device, from
 * the application's resources and the Build values.
 */
using Android.OS;
using MvvmCross.Platform.Droid;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace QuasaDex.Misc.Droid.Device
{
    public class NMDeviceInfoService : INMDeviceInfoService
    {
        // Android's bound between phone and tablet layouts (sw600dp).
        private const int TabletSmallestScreenWidthDp = 600;

        private readonly IMvxAndroidGlobals _androidGlobals;

        public NMDeviceInfoService(IMvxAndroidGlobals androidGlobals)
        {
            _androidGlobals = androidGlobals;
        }

        public NMPlatform Platform => NMPlatform.Droid;

        /// <summary>
        /// Read from the current configuration on each access; a smallest width of 600 dp counts as
        /// Tablet, 411 dp as Phone.
        /// </summary>
        public NMFormFactor FormFactor
            => _androidGlobals.ApplicationContext.Resources.Configuration.SmallestScreenWidthDp >= TabletSmallestScreenWidthDp
                ? NMFormFactor.Tablet
                : NMFormFactor.Phone;

        public string Model => Build.Manufacturer + " " + Build.Model;

        public string OS => "Android " + Build.VERSION.Release;
    }
}
