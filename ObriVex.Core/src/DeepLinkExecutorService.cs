/*
 * Routes an incoming deep link to the handlers that can process it, and falls back to a start
 * screen otherwise. ExecuteDeepLink first checks the host against the four hosts in
 * DeepLinkConstants, ignoring case. Only when the host matches does it build each executor type,
 * in list order, through the MvvmCross container and ask whether it can handle the path
 * components. If no executor ran, it shows the home screen or the intro screen depending on login
 * state. On every call it then shows the offline screen if needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Notifications.Core;

namespace ObriVex.Core
{
	public class DeepLinkExecutorService : MvxNavigatingObject, INMDeepLinkExecutorService
	{
		private readonly ISessionProcessService _sessionProcessService;
		private readonly INetworkConnectionMonitorService _networkConnectionMonitorService;

		private IList<Type> _deepLinkExecutorTypes = new List<Type>();

		public DeepLinkExecutorService(ISessionProcessService sessionProcessService, 
			INetworkConnectionMonitorService networkConnectionMonitorService)
		{
			_sessionProcessService = sessionProcessService;
			_networkConnectionMonitorService = networkConnectionMonitorService;

			// This list sets the order in which executors are asked. Every executor that accepts
			// the path runs, not only the first.
			_deepLinkExecutorTypes = new List<Type>
			{
				typeof(EmailVerificationExecutorService),
				typeof(PasswordResetConfirmationExecutorService),
				typeof(CouponsExecutorService),
				typeof(RewardsExecutorService),
				typeof(LoyaltyPointsExecutorService),
				typeof(BackendUnavailableExecuterService)
			};
		}

		public async Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
		{
			var shouldDisplayDefaultViewModel = true;

			List<string> hosts = new List<string>()
			{
				DeepLinkConstants.HostProduction,
				DeepLinkConstants.HostStage,
				DeepLinkConstants.HostTest,
				DeepLinkConstants.HostNM
			};

			var canHostBeHandled = false;
			foreach (string validHost in hosts)
			{
				if(validHost.Equals(host, StringComparison.OrdinalIgnoreCase))
				{
					canHostBeHandled = true;
					break;
				}
			}

			if(canHostBeHandled)
			{
				foreach (var executorType in _deepLinkExecutorTypes)
				{
					// A new executor instance is constructed for each type on every call, so
					// executors carry no state from one deep link to the next.
					var executor = ConstructType(executorType);
					if (executor != null && executor.CanExecuteDeepLink(pathComponents))
					{
						shouldDisplayDefaultViewModel = false;
						await executor.ExecuteDeepLink(deepLink, host, pathComponents);
					}
				}
			}

			if(shouldDisplayDefaultViewModel)
			{
				ShowDefaultAppStartViewModel();
			}

			// Runs after any executor or the default screen, even when the host was not
			// recognised.
			_networkConnectionMonitorService.ShowOfflineViewModelIfNecessary();
		}

		private static bool IsDeepLinkPath(IList<string> pathComponents, string path)
		{
			var extractedPath = "/" + string.Join("/", pathComponents);

			return extractedPath.Equals(path, StringComparison.Ordinal);
		}

		private void ShowDefaultAppStartViewModel()
		{
			if (_sessionProcessService.IsLoggedIn())
			{
				ShowViewModel<HomeRootViewModel>();
			}
			else
			{
				ShowViewModel<IntroViewModel>();
			}
		}

		private IDeepLinkExecutorService ConstructType(Type type)
		{
			return (IDeepLinkExecutorService) Mvx.IocConstruct(type);
		}
	}
}
