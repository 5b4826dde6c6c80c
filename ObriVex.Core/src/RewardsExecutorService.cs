/*
 * Deep-link handler for rewards. CanExecuteDeepLink requires a logged-in user and a path whose
 * components, joined with slashes behind a leading slash, equal
 * DeepLinkConstants.RewardsPathPattern ignoring case. On Android, ExecuteDeepLink shows the home
 * root and then the deals host with its rewards child selected. Other platforms get the home root
 * with a rewards deep-link target. The returned task is already completed.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class RewardsExecutorService : MvxNavigatingObject, IDeepLinkExecutorService
	{
		private readonly INMDeviceInfoService _deviceInfoService;

        private readonly ISessionProcessService _sessionProcessService;
    
		public RewardsExecutorService(INMDeviceInfoService deviceInfoService, ISessionProcessService sessionProcessService)
		{
			_deviceInfoService = deviceInfoService;
            _sessionProcessService = sessionProcessService;
            
		}

        public bool CanExecuteDeepLink(IList<string> pathComponents)
		{
            // Logged-out users are rejected before the path is examined.
            if (!_sessionProcessService.IsLoggedIn())
            {
                return false;                
            }
            
			var path = "/" + string.Join("/", pathComponents);

			return DeepLinkConstants.RewardsPathPattern.Equals(path, StringComparison.OrdinalIgnoreCase);
		}

		public Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
		{
			if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Droid)
			{
				ShowViewModel<HomeRootViewModel>();
                ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Rewards });
			} else
			{
				ShowViewModel<HomeRootViewModel>(new { deeplinkTarget = DeepLinkConstants.DeeplinkTarget.Rewards });
			}
			return Task.FromResult(true);
		}
	}
}
