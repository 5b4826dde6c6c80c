/*
 * Reports whether an active network connection exists and raises an event when that availability
 * changes. The constructor records the current state and registers a connectivity broadcast
 * receiver on the application context. Each broadcast calls OnConnectivityChanged, which compares
 * a fresh check with the recorded state. IsInternetConnectionAvailableAsync checks anew each time
 * and leaves the recorded state alone.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using MvvmCross.Platform.Droid;
using QuasaDex.Network.Core.Reachability;

namespace QuasaDex.Network.Droid.Reachability
{
    /// <summary>
    /// Asks the ConnectivityManager and listens to its connectivity broadcast, which Android sends
    /// on every network change; the event is raised only when the availability itself changed.
    /// </summary>
    public class NMReachabilityService : INMReachabilityService
    {
        private readonly Context _context;
        private readonly object _lock = new object();
        private bool _isInternetConnectionAvailable;

        public event EventHandler<bool> InternetConnectionAvailabilityChanged;

        public NMReachabilityService(IMvxAndroidGlobals androidGlobals)
        {
            _context = androidGlobals.ApplicationContext;
            // Read before the receiver is registered, so the first broadcast has a baseline to
            // compare against.
            _isInternetConnectionAvailable = IsConnected();
            _context.RegisterReceiver(new ConnectivityChangeReceiver(this), new IntentFilter(ConnectivityManager.ConnectivityAction));
        }

        public Task<bool> IsInternetConnectionAvailableAsync()
        {
            return Task.FromResult(IsConnected());
        }

        private bool IsConnected()
        {
            var connectivityManager = (ConnectivityManager)_context.GetSystemService(Context.ConnectivityService);
            var networkInfo = connectivityManager.ActiveNetworkInfo;
            // No active network counts as unavailable, and so does one that exists but is not
            // connected.
            return networkInfo != null && networkInfo.IsConnected;
        }

        private void OnConnectivityChanged()
        {
            var isAvailable = IsConnected();
            lock (_lock)
            {
                // Broadcasts that leave availability unchanged raise nothing, e.g. a switch from
                // one connected network to another.
                if (isAvailable == _isInternetConnectionAvailable)
                    return;
                _isInternetConnectionAvailable = isAvailable;
            }
            // Raised outside the lock, with the new availability as its value.
            InternetConnectionAvailabilityChanged?.Invoke(this, isAvailable);
        }

        private class ConnectivityChangeReceiver : BroadcastReceiver
        {
            private readonly NMReachabilityService _reachabilityService;

            public ConnectivityChangeReceiver(NMReachabilityService reachabilityService)
            {
                _reachabilityService = reachabilityService;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                _reachabilityService.OnConnectivityChanged();
            }
        }
    }
}
