/*
 * Watches internet reachability and opens the offline screen when the connection drops while a
 * user is logged in. Initialize subscribes to the reachability service's change event, and
 * Deinitialize removes that subscription. Each change event runs the private check, which acts
 * only when the app is in the foreground. The public parameterless overload queries reachability
 * itself and may show the screen even in the background. The IsOfflineViewModelShown flag is
 * shared with the offline screen, which sets and clears it, and it keeps a second copy from
 * opening.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Network.Core.Reachability;
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public abstract class AbstractNetworkConnectionMonitorService : MvxNavigatingObject, INetworkConnectionMonitorService
	{
		private readonly INMReachabilityService _reachabilityService;
		private readonly ISessionProcessService _sessionProcessService;
		private readonly ICampainGameOpenerService _campainGameOpenerService;
		/// <summary>
		/// Guards Initialize and Deinitialize so the handler is attached at most once and detached
		/// only when it is attached.
		/// </summary>
		private bool _isInitialized;

		public abstract bool IsAppInForeground { get; }

		public AbstractNetworkConnectionMonitorService(ISessionProcessService sessionProcessService, INMReachabilityService reachabilityService)
		{
			_reachabilityService = reachabilityService;
			_sessionProcessService = sessionProcessService;
			_campainGameOpenerService = Mvx.Resolve<ICampainGameOpenerService>();
		}

		public bool IsOfflineViewModelShown { get; set; }

		public void Initialize()
		{
			if (!_isInitialized)
			{
				_isInitialized = true;
				_reachabilityService.InternetConnectionAvailabilityChanged += OnConnectionChangeListener;
			}
		}

		public void Deinitialize()
		{
			if (_isInitialized)
			{
				_reachabilityService.InternetConnectionAvailabilityChanged -= OnConnectionChangeListener;
				_isInitialized = false;
			}
		}

		public Task<bool> IsInternetConnectionAvailable()
		{
			return _reachabilityService.IsInternetConnectionAvailableAsync();
		}

 public async void ShowOfflineViewModelIfNecessary()
        {
        	bool reachable =
        		await _reachabilityService.IsInternetConnectionAvailableAsync();
        	ShowOfflineViewModelIfNecessary(reachable, true);
        }

		private void OnConnectionChangeListener(object sender, bool reachable)
		{
			ShowOfflineViewModelIfNecessary(reachable);
		}

		private async void ShowOfflineViewModelIfNecessary(bool reachable, bool allowShowingInBackground = false)
		{
			// All three must hold: no connection, no offline screen already flagged as shown, and
			// a logged-in session. Otherwise nothing happens.
			if (!reachable && !IsOfflineViewModelShown && _sessionProcessService.IsLoggedIn())
			{
				if (allowShowingInBackground || IsAppInForeground)
				{
					Mvx.Resolve<IMvxMessenger>().Publish(new NetworkConnectionChangedMessage(this));
					await Task.Delay(200); //Just to be on the safe side.
					ShowViewModel<OfflineViewModel>();
				}
			}
		}
}
}
