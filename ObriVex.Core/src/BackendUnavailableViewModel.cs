/*
 * View model for the screen shown when the backend cannot be reached. Its IsNewAppTime answer
 * comes from the campaign service. Through the messenger it listens for the app returning to the
 * foreground, then raises a change notification for IsNewAppTime so bound views query the campaign
 * service again.
 */
using System.Linq.Expressions;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Url;
using QuasaDex.Misc.Core.Device;
using QuasaDex.MvvmCross.Core;

namespace ObriVex.Core
{
	public class BackendUnavailableViewModel : AbstractCustomerInfoViewModel
	{
		private readonly IMvxMessenger _messenger;

		private readonly ICampainService _campainService;

		private readonly INMUrlHelperService _urlHelperService;

		private readonly INMDeviceInfoService _deviceInfoService;

		/// <summary>
		/// Keeping the token in a field keeps the subscription alive, because the MvvmCross
		/// messenger holds subscriptions weakly by default and drops them once the token is
		/// collected.
		/// </summary>
		private MvxSubscriptionToken _appWillEnterForegroundToken;

		public BackendUnavailableViewModel(	IExceptionReportingService exceptionReportingService,
			                                ICustomerProcessService customerProcessService,
			                                IMvxMessenger messenger,
			                                ICampainService campainService,
			                                INMUrlHelperService urlHelperService,
			                                INMDeviceInfoService deviceInfoService) : base(exceptionReportingService, customerProcessService)
		{
			_messenger = messenger;
			_campainService = campainService;
			_urlHelperService = urlHelperService;
			_deviceInfoService = deviceInfoService;

			_appWillEnterForegroundToken = _messenger.Subscribe<NMAppWillEnterForegroundMessage>(OnAppWillEnterForeground);
		}

        public override bool IsNewAppTime
        {
            get 
            { 
                return _campainService.IsNewAppTime();
            }
        }

		private void OnAppWillEnterForeground(NMAppWillEnterForegroundMessage message)
		{
            RaisePropertyChanged(() => IsNewAppTime);
		}
	}
}
