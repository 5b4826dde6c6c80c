/*
 * Deep-link handler for loyalty points. It accepts a link only for a logged-in user whose path
 * components join to /loyaltypoints, ignoring case. On Android, execution shows the home root and
 * then the account activity screen. Other platforms show the home root with the loyalty points
 * deep-link target. The returned task is already completed.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class LoyaltyPointsExecutorService : MvxNavigatingObject, IDeepLinkExecutorService
	{
		private readonly INMDeviceInfoService _deviceInfoService;

        private readonly ISessionProcessService _sessionProcessService;
        
		public LoyaltyPointsExecutorService(INMDeviceInfoService deviceInfoService, ISessionProcessService sessionProcessService)
		{
			_deviceInfoService = deviceInfoService;
            _sessionProcessService = sessionProcessService;
            
		}

        public bool CanExecuteDeepLink(IList<string> pathComponents)
		{
            if (!_sessionProcessService.IsLoggedIn())
            {
                return false;                
            }
            
			// Example: ["loyaltypoints"] yields "/loyaltypoints" and matches, while
			// ["loyalty","points"] yields "/loyalty/points" and does not.
			var path = "/" + string.Join("/", pathComponents);

			return "/loyaltypoints".Equals(path, StringComparison.OrdinalIgnoreCase);
		}

		public Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
		{
			if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Droid)
			{
				ShowViewModel<HomeRootViewModel>();
				ShowViewModel<AccountActivityViewModel>();
			} else
			{
				ShowViewModel<HomeRootViewModel>(new { deeplinkTarget = DeepLinkConstants.DeeplinkTarget.LoyalityPoints });
			}
			return Task.FromResult(true);
		}
	}
}
