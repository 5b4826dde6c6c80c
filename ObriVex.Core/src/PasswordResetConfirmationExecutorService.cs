/*
 * Handles password reset deep links: a path matching the shared pattern is accepted, and the
 * second path component goes as the token to a reset screen chosen by platform. Navigation is
 * started synchronously, so a completed task is returned.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class PasswordResetConfirmationExecutorService : MvxNavigatingObject, IDeepLinkExecutorService
    {
        private readonly INMDeviceInfoService _deviceInfoService;

		public PasswordResetConfirmationExecutorService(INMDeviceInfoService deviceInfoService)
		{
            _deviceInfoService = deviceInfoService;
		}

		public bool CanExecuteDeepLink(IList<string> pathComponents)
		{
			var path = "/" + string.Join("/", pathComponents);
			return Regex.IsMatch(path, DeepLinkConstants.PasswordResetPathPattern);
		}

		public Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
		{
			// Reads index 1 without a count check, e.g. components [a, b] give b.
			var verificationCode = pathComponents[1];
            
			if(_deviceInfoService.Platform == NMPlatform.iOS)
			{
				ShowViewModel<PasswordResetViewModel>(new{ token = verificationCode });
			}
			else
			{
                ShowViewModel<PasswordResetHostViewModel>(new { token = verificationCode });
			}

            return Task.FromResult(true);
		}
    }
}
