/*
 * Splash screen that picks the first real screen. Unless the deep-link resolver already holds
 * pending links, it waits for both a reachability check and a delay. It then shows
 * HomeRootViewModel for a logged-in user or IntroViewModel otherwise, and runs the force-update
 * check. A logged-in user without a connection also gets OfflineViewModel. Afterwards it marks the
 * resolver ready for deep links.
 */
using System;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Version;
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Alerts;

namespace ObriVex.Core
{
	public class SplashViewModel : LUViewModel
	{
		/// <summary>
		/// Minimum time the splash stays up. Task.WhenAll waits for the longer of this delay and
		/// the reachability check, so a 500 ms check still waits 3000 ms.
		/// </summary>
		const int NavigateToIntroViewModelDelayInMillis = 3000;

		private readonly ISessionProcessService _sessionProcessService;
		private readonly INMDeepLinkResolverService _deepLinkResolverService;
		private readonly INetworkConnectionMonitorService _networkConnectionMonitorService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly INMVersionService _versionService;
		private readonly IForceUpdateService _forceUpdateService;

		public SplashViewModel(ISessionProcessService sessionProcessService, INMVersionService versionService, INMDeepLinkResolverService deepLinkResolverService, INetworkConnectionMonitorService networkConnectionMonitorService, IExceptionReportingService exceptionReportingService, IForceUpdateService forceUpdateService)
		{
			_sessionProcessService = sessionProcessService;
			_deepLinkResolverService = deepLinkResolverService;
			_networkConnectionMonitorService = networkConnectionMonitorService;
			_exceptionReportingService = exceptionReportingService;
			_versionService = versionService;
			_forceUpdateService = forceUpdateService;
		}

		public async override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();
			try {
								
				bool didHavePendingDeepLinks = _deepLinkResolverService.HasPendingDeepLinks;

				// With pending deep links, no navigation happens here and the method only updates
				// the deep-link states.
				if (!didHavePendingDeepLinks ) {
					Task<bool> reachabilityTask = _networkConnectionMonitorService.IsInternetConnectionAvailable();
					Task splashDelayTask = Task.Delay(NavigateToIntroViewModelDelayInMillis);

					await Task.WhenAll(reachabilityTask, splashDelayTask);

					if (_sessionProcessService.IsLoggedIn()) {
						ShowViewModel<HomeRootViewModel>();
					} else {
						ShowViewModel<IntroViewModel>();
					}

					_forceUpdateService.ForceUpdateIfNecessary();

					// The task already completed inside WhenAll, so this await just reads its
					// result.
					bool isNetworkAvailable = await reachabilityTask;

					if (!isNetworkAvailable && _sessionProcessService.IsLoggedIn()) {
						ShowViewModel<OfflineViewModel>();
					}
				}

				UpdateDeepLinkStatesIfNecessary();

			} catch (Exception ex) {
				_exceptionReportingService.ReportException (ex);
			}
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();
			// Clears the flag on IUserPreferencesService; App clears a flag of the same name on
			// ITempPreferencesService when going to the background.
			Mvx.Resolve<IUserPreferencesService>().HasShownForceUpdateScreen = false;
		}

		private void UpdateDeepLinkStatesIfNecessary()
		{
			_deepLinkResolverService.LogicState = LogicState.ReadyForDeepLinks;
			// UIState is raised only from NotReady, so any other state already set is kept.
			if (_deepLinkResolverService.UIState == UIState.NotReady)
			{
				_deepLinkResolverService.UIState = UIState.ReadyForDeepLinks;
			}
		}
	}
}
