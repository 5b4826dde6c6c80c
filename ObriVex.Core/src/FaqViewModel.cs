/*
 * Web view model for the FAQ page. It passes the shared services to AbstractWebViewModel, keeps
 * the backend URL service in a field, and sets only the Title on Start.
 */
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
    /// <summary>
    /// FaqViewModel.
    /// </summary>
    public class FaqViewModel : AbstractWebViewModel
    {
        private readonly IBackendUrlService _backendUrlService;

        /// <summary>
        /// FaqViewModel Constructor.
        /// </summary>
        public FaqViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, IBackendUrlService backendUrlService, IWebviewBridge webViewBridge)
            : base(exceptionReportingService, customerProcessService, webViewBridge)
        {
            _backendUrlService = backendUrlService;
        }

        /// <inheritdoc /> 
        public override void Start()
        {
            base.Start();
            // The title is a literal rather than a resource lookup, so it is not localised.
            Title = "FAQ";
        }
    }
}
