/*
 * Web view model for the terms of service. It passes the shared services to AbstractWebViewModel
 * and, on Start, points the page at the backend's terms URL with a fixed title.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    /// <summary>
    /// TermsOfServiceViewModel is the view model for terms of service.
    /// </summary>
    public class TermsOfServiceViewModel : AbstractWebViewModel
    {
        private readonly IBackendUrlService _backendUrlService;

        /// <summary>
        /// TermsOfServiceViewModel Constructor.
        /// </summary>
        public TermsOfServiceViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, IBackendUrlService backendUrlService, IWebviewBridge webViewBridge)
            : base(exceptionReportingService, customerProcessService, webViewBridge)
        {
            _backendUrlService = backendUrlService;
        }

        /// <inheritdoc /> 
        public override void Start()
        {
            base.Start();
            // Read on each Start, so the current value from the URL service is used every time the
            // page starts.
            Url = _backendUrlService.TermsOfUseUrl;
            // A literal title, unlike the resource lookups in the other view models.
            Title = "AGB";
        }
    }
}
