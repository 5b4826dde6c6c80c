/*
 * Handles the "backendunavailable" deep link by opening the backend unavailable screen. It accepts
 * the link only for a logged-in session. On Android the screen is also held back while either of
 * the campaign service's two time checks is true.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Version;

namespace ObriVex.Core
{
  public class BackendUnavailableExecuterService : MvxNavigatingObject, IDeepLinkExecutorService
  {
    private readonly ISessionProcessService _sessionProcessService;
    private readonly INMDeviceInfoService _deviceInfoService;
    private readonly ICampainService _campainService;

    public BackendUnavailableExecuterService(
      ISessionProcessService sessionProcessService,
      INMDeviceInfoService deviceInfoService,
      ICampainService campainService)
    {
      _sessionProcessService = sessionProcessService;
      _deviceInfoService = deviceInfoService;
      _campainService = campainService;
    }

    public bool CanExecuteDeepLink(IList<string> pathComponents)
    {
      // A logged-out session never accepts this link, whatever its path.
      if (!_sessionProcessService.IsLoggedIn())
      {
        return false;
      }

      // Rebuilds a path from the components so it can be compared as a whole, ignoring case. For
      // example, ["BackendUnavailable"] becomes "/BackendUnavailable" and matches, while
      // ["backend", "unavailable"] becomes "/backend/unavailable" and does not.
      var sanitizedPath = $"/{string.Join("/", pathComponents)}";
      return "/backendunavailable".Equals(sanitizedPath, StringComparison.OrdinalIgnoreCase);
    }

    public Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents)
    {
      if (_deviceInfoService.Platform == NMPlatform.Droid)
      {
        // On Android the screen is skipped when either campaign check reports true, yet the task
        // still completes normally.
        if (!_campainService.IsAppUnavailableTime() && !_campainService.IsNewAppTime())
        {
          ShowViewModel<BackendUnavailableViewModel>();
        }
      }
      else
      {
        ShowViewModel<BackendUnavailableViewModel>();
      }
      // Navigation is synchronous here, so an already completed task is returned.
      return Task.FromResult(true);
    }
  }
}
