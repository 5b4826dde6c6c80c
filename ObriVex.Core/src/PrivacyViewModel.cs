/*
 * Web view model for the privacy policy page. Start runs the base start logic, then sets Url from
 * the backend URL service's privacy policy URL and Title from a string resource, notifying the
 * bound view.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
	public class PrivacyViewModel : AbstractWebViewModel
	{

		private readonly IBackendUrlService _backendUrlService;

		public PrivacyViewModel (IExceptionReportingService exceptionReportingService,
                                 ICustomerProcessService customerProcessService,
                                 IBackendUrlService backendUrlService,
                                 IWebviewBridge webViewBridge) : base(exceptionReportingService, customerProcessService, webViewBridge)
		{
			
			_backendUrlService = backendUrlService;
		}

		public override void Start()
		{
			base.Start();

			Url = _backendUrlService.PrivacyPolicyUrl;
			Title = NMResources.GetString("PrivacyViewTitleLabelText");

		}

	}
}
