/*
 * Registers the Android implementations of the Misc services with the MvvmCross container when the
 * plugin loads.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Backup;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Misc.Core.Version;
using QuasaDex.Misc.Droid.Alerts;
using QuasaDex.Misc.Droid.Backup;
using QuasaDex.Misc.Droid.Device;
using QuasaDex.Misc.Droid.Url;
using QuasaDex.Misc.Droid.Version;

namespace QuasaDex.Misc.Droid
{
    /// <summary>
    /// Android adaption of QuasaDex.Misc: registers the device services.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // Each registration is lazy: the service is built on its first resolve, with its
            // constructor dependencies resolved from the container, and that one instance is
            // shared afterwards.
            Mvx.LazyConstructAndRegisterSingleton<INMDeviceInfoService, NMDeviceInfoService>();
            Mvx.LazyConstructAndRegisterSingleton<INMAlertService, NMAlertService>();
            Mvx.LazyConstructAndRegisterSingleton<INMVersionService, NMVersionService>();
            Mvx.LazyConstructAndRegisterSingleton<INMUrlHelperService, NMUrlHelperService>();
            Mvx.LazyConstructAndRegisterSingleton<INMBackupService, NMBackupService>();
            Mvx.LazyConstructAndRegisterSingleton<IQuasaDexLoggingService, QuasaDexLoggingService>();
        }
    }
}
