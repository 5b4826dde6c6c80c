/*
 * Web view model for a registration detail page. Its Init takes both URL and title, and it opts
 * out of fetching customer data by returning false from ShouldFetchCustomerData.
 */
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class RegisterStep5DetailViewModel : AbstractWebViewModel
	{
		#region constructors

		public RegisterStep5DetailViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, IWebviewBridge webViewBridge) : base(exceptionReportingService, customerProcessService, webViewBridge)
		{
		}

		#endregion

		#region public methods

		public void Init(string url, string title)
		{
			Url = url;
			Title = title;
		}

		#endregion

		public override bool ShouldFetchCustomerData
		{
			get
			{
				return false;
			}
		}
	}
}
