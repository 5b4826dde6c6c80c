/*
 * Sends the running app's version name to the customer process service. Any failure, including one
 * from the awaited send, is passed to the exception reporting service resolved from the Mvx
 * container, so awaiting callers never see the exception.
 */
namespace ObriVex.Core
{
    using System;
    using System.Threading.Tasks;
    using MvvmCross.Platform;
    using QuasaDex.Misc.Core.Version;

    public class AppVersionService : IAppVersionService
    {

        private readonly ICustomerProcessService _customerProcessService;

        private readonly INMVersionService _versionService;

        public AppVersionService(ICustomerProcessService customerProcessService, INMVersionService versionService)
        {
            _customerProcessService = customerProcessService;
            _versionService = versionService;
        }

        public async Task SendCurrentAppVersion()
        {
            try
            {
                await _customerProcessService.SendCurrentAppVersion(_versionService.CurrentVersionName);
            }
            catch (Exception ex)
            {
                // The reporter is resolved from the container at the point of failure rather than
                // injected.
                var exceptionReportingService = Mvx.Resolve<IExceptionReportingService>();
                exceptionReportingService.ReportException(ex);
            }
        }
    }
}
