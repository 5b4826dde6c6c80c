/*
 * Deep-link handler for coupons. CanExecuteDeepLink accepts a link only for a logged-in user whose
 * path components join to /coupons. On Android, ExecuteDeepLink shows the home root and then the
 * deals host with its coupons child selected. On other platforms it shows the home root with a
 * coupons deep-link target. Either way it returns an already completed task.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class CouponsExecutorService : MvxNavigatingObject, IDeepLinkExecutorService
	{
		private readonly INMDeviceInfoService _deviceInfoService;

        private readonly ISessionProcessService _sessionProcessService;

		public CouponsExecutorService(INMDeviceInfoService deviceInfoService, ISessionProcessService sessionProcessService)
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
            
			// Example: ["Coupons"] becomes "/Coupons", which matches because the comparison
			// ignores case.
			var path = "/" + string.Join("/", pathComponents);
			
			return "/coupons".Equals(path,StringComparison.OrdinalIgnoreCase);
		}

		public Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
		{
			if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Droid)
			{
				ShowViewModel<HomeRootViewModel>();
				ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Coupons });
			} else
			{
				ShowViewModel<HomeRootViewModel>(new { deeplinkTarget = DeepLinkConstants.DeeplinkTarget.Coupons }); 
			}
			return Task.FromResult(true);
		}
	}
}
