/*
 * Asks the backend for the current app version and compares it with the installed version name.
 * When the version utility reports the backend version as newer, it navigates to the force-update
 * screen through the view dispatcher. Otherwise it publishes a close message so that an already
 * open update screen dismisses itself. All services are resolved from the Mvx container on each
 * call, and any exception is handed to the exception reporting service.
 */
namespace ObriVex.Core
{
    using System;
    using MvvmCross.Core.Views;
    using MvvmCross.Core.ViewModels;
	using QuasaDex.Misc.Core;
	using QuasaDex.Misc.Core.Device;
    using QuasaDex.Misc.Core.Version;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;

    public class ForceUpdateService : IForceUpdateService
    {
		public ForceUpdateService()
		{
		}
        public async void ForceUpdateIfNecessary()
        {
            try
            {
                var customerProcessService = Mvx.Resolve<ICustomerProcessService>();
                string version = await customerProcessService.GetCurrentAppVersion();
                // A null or empty version from the backend means nothing is shown and nothing is
                // closed.
                if (!String.IsNullOrEmpty(version))
                {
                    var versionService = Mvx.Resolve<INMVersionService>();
                    bool forceUpdateIfNecessary = VersionUtils.IsVersionNewerComparedToCurrentVersion(versionService.CurrentVersionName, version);
                    if (forceUpdateIfNecessary)
                    {
                        MvxViewModelRequest request = new MvxViewModelRequest(typeof(ForceUpdateViewModel), null, null, null);

                        var mvxViewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
                        mvxViewDispatcher.ShowViewModel(request);
                    }
                    else
                    {
                        var messenger = Mvx.Resolve<IMvxMessenger>();
                        messenger.Publish(new CloseUpdateScreenMessage(this));
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionReportingService = Mvx.Resolve<IExceptionReportingService>();
                exceptionReportingService.ReportException(ex);
            }
        }
    }
}
