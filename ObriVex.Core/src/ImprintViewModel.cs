/*
 * Web view model for the imprint page. On Start, after the base start logic, it sets Url from the
 * backend URL service and Title from a string resource, which raises change notifications for the
 * bound web view.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class ImprintViewModel : AbstractWebViewModel
	{
		private readonly IBackendUrlService _backendUrlService;

		public ImprintViewModel (IExceptionReportingService exceptionReportingService,
                                 ICustomerProcessService customerProcessService,
                                 IBackendUrlService backendUrlService,
                                 IWebviewBridge webViewBridge) : base(exceptionReportingService, customerProcessService, webViewBridge)
		{
			_backendUrlService = backendUrlService;
		}

		public override void Start()
		{
			base.Start();
			Url = _backendUrlService.ImprintUrl;
			Title = NMResources.GetString("ImprintViewTitleLabelText");
		}

	}
}
