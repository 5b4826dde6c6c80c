/*
 * Offline screen that closes itself once the internet is reachable again. It subscribes to
 * reachability changes when it is constructed, and it also checks reachability each time it is
 * about to appear; both paths lead to the same cleanup. Start raises the monitor service's
 * IsOfflineViewModelShown flag, which stops that service from opening another copy, and the
 * cleanup lowers the flag again.
 */
using QuasaDex.Resources.Core;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.Reachability;

namespace ObriVex.Core
{
	public class OfflineViewModel : ServiceNotAvailableViewModel
	{
		private readonly INMReachabilityService _reachabilityService;
		private readonly INetworkConnectionMonitorService _networkConnectionMonitorService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private readonly IForceUpdateService _forceUpdateService;

		public OfflineViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ILoyalityCardDataService loyalityCardDataService, ICampainService campainService, INMReachabilityService reachabilityService, INetworkConnectionMonitorService networkConnectionMonitorService, INMDeviceInfoService deviceInfoService, IForceUpdateService forceUpdateService)
			: base(exceptionReportingService, customerProcessService, loyalityCardDataService, campainService)
		{
			_reachabilityService = reachabilityService;
			_networkConnectionMonitorService = networkConnectionMonitorService;
			_deviceInfoService = deviceInfoService;
			_forceUpdateService = forceUpdateService;

			// Subscribed in the constructor, before Start, so a reconnect can close the screen at
			// any point. The handler is removed only in the cleanup that runs when the connection
			// is back.
			_reachabilityService.InternetConnectionAvailabilityChanged += OnConnectionChangeListener;
		}

		public override string Description
		{
			get
			{
				return NMResources.GetString("OfflineViewModelBodyMessage");
			}
		}

		public override void Start()
		{
			base.Start();
			_networkConnectionMonitorService.IsOfflineViewModelShown = true;
		}

		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();
			bool reachable = await _networkConnectionMonitorService.IsInternetConnectionAvailable();
			CleanupAndCloseIfReachable(reachable);
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();
		}

		private void OnConnectionChangeListener(object sender, bool reachable)
		{
			CleanupAndCloseIfReachable(reachable);
		}

		private void CleanupAndCloseIfReachable(bool reachable)
		{
			if (reachable)
			{
				// Unsubscribing first keeps a later event from running this cleanup a second time.
				_reachabilityService.InternetConnectionAvailabilityChanged -= OnConnectionChangeListener;
				_networkConnectionMonitorService.IsOfflineViewModelShown = false;

				Close(this);

				// After closing, iOS in the foreground also navigates to HomeRootViewModel. Other
				// platforms, or an app in the background, only close.
				if (_deviceInfoService.Platform == NMPlatform.iOS && _networkConnectionMonitorService.IsAppInForeground)
				{
					ShowViewModel<HomeRootViewModel>();
				}

				_forceUpdateService.ForceUpdateIfNecessary();
			}
		}
	}
}
