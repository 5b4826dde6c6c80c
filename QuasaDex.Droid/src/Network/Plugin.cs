using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Network.Core.BasicAuth;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Network.Core.Http;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Network.Droid.Reachability;

namespace QuasaDex.Network.Droid
{
    /// <summary>
    /// Android adaption of QuasaDex.Network: reachability on the ConnectivityManager and the
    /// platform-free HTTP services of the core.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMReachabilityService, NMReachabilityService>();
            Mvx.LazyConstructAndRegisterSingleton<INMHttpClientPool, NMHttpClientPool>();
            Mvx.LazyConstructAndRegisterSingleton<INMBasicAuthService, NMBasicAuthService>();
            Mvx.LazyConstructAndRegisterSingleton<INMDataTransferMonitorService, NMDataTransferMonitorService>();
        }
    }
}
