/*
 * Supplies the Android foreground check to the shared network connection monitor and passes the
 * session and reachability services to its base.
 */
using ObriVex.Core;
using QuasaDex.MvvmCross.Droid;
using QuasaDex.Network.Core.Reachability;

namespace ObriVex.UI.Droid
{
    public class NetworkConnectionMonitorService : AbstractNetworkConnectionMonitorService
    {
        private readonly INMAndroidApplicationStateMonitor _androidApplicationStateMonitor;

        public NetworkConnectionMonitorService(
            ISessionProcessService sessionProcessService, INMReachabilityService reachabilityService,
            INMAndroidApplicationStateMonitor androidApplicationStateMonitor) :
            base(sessionProcessService, reachabilityService)
        {
            _androidApplicationStateMonitor = androidApplicationStateMonitor;
        }

        /// <summary>
        /// True only for the Foreground state; any other state the application monitor reports
        /// counts as background.
        /// </summary>
        public override bool IsAppInForeground
            => _androidApplicationStateMonitor.ApplicationState == NMAndroidApplicationState.Foreground;
    }
}
