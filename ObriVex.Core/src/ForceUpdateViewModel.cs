/*
 * Screen shown when the installed app must be updated. It exposes localized title, message and
 * button text, plus a command that opens the store page for the running platform if the URL helper
 * says that page can be opened. While the view is visible it subscribes to close-update messages,
 * so the force update service can dismiss it once the backend no longer reports a newer version.
 * The subscription is dropped when the view disappears.
 */
namespace ObriVex.Core
{
	using System;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Messenger;

	using QuasaDex.Misc.Core;
	using QuasaDex.Misc.Core.Device;
	using QuasaDex.Misc.Core.Url;
	using QuasaDex.Resources.Core;

		
	public class ForceUpdateViewModel : ServiceNotAvailableViewModel
	{
        /// <summary>
        /// Store page opened on Android.
        /// </summary>
        private const string GooglePlayStoreMyBribeRixDownloadPage = "https://play.google.com/store/apps/details?id=at.briberix.mym";
        /// <summary>
        /// Store page opened on every platform other than Android.
        /// </summary>
        private const string ItunesMyBribeRixDownloadPage = "https://itunes.apple.com/at/app/id1156840478?mt=8";

		#region Properties

		public string Title
		{
			get
			{
				return NMResources.GetString("ForceUpdateViewModelTitle");
			}
		}

		public string Message
		{
            get
            {
                return NMResources.GetString("ForceUpdateViewModelMessage");
            }
		}

		public string ButtonTitle
		{
            get
            {
                return NMResources.GetString("ForceUpdateViewModelButtonText");
            }
		}

		public IMvxCommand UpdateAppCommand
		{
			get{
                return new MvxCommand(() =>{
                    // Any platform other than Android falls through to the iOS store page; if the
                    // URL cannot be opened, the command does nothing.
                    if(_deviceInfoService.Platform == NMPlatform.Droid)
                    {
                        if(_urlHelperService.CanOpenUrl(GooglePlayStoreMyBribeRixDownloadPage))
                        {
                            _urlHelperService.OpenUrl(GooglePlayStoreMyBribeRixDownloadPage);
                        }
                    }
                    else
                    {
                        if(_urlHelperService.CanOpenUrl(ItunesMyBribeRixDownloadPage))
                        {
                            _urlHelperService.OpenUrl(ItunesMyBribeRixDownloadPage);
                        }
                    }
                });
			}
		}

		/// <summary>
		/// Overrides the base description with an empty string.
		/// </summary>
		override public string Description
		{
			get{ return string.Empty; }
		}





		#endregion

		#region Constructor

		private readonly INMDeviceInfoService _deviceInfoService;

		private readonly INMUrlHelperService _urlHelperService;

        private readonly IMvxMessenger _messenger;
		
        public ForceUpdateViewModel(INMDeviceInfoService deviceInfoService, INMUrlHelperService urlHelperService, IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ILoyalityCardDataService loyalityCardDataService, ICampainService campainService, IMvxMessenger messenger) 
			: base(exceptionReportingService, customerProcessService, loyalityCardDataService, campainService)
		{
			_deviceInfoService = deviceInfoService;

            _urlHelperService = urlHelperService;

            _messenger = messenger;
		}

		#endregion

        #region Messenger

        /// <summary>
        /// Non-null exactly while subscribed, between will-appear and will-disappear.
        /// </summary>
        private MvxSubscriptionToken _closeUpdateViewModelToken;

        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // The null check keeps repeated appear calls from adding a second subscription.
            if (_closeUpdateViewModelToken == null)
            {
                _closeUpdateViewModelToken = _messenger.Subscribe<CloseUpdateScreenMessage>(OnReceiveCloseUpdateViewModelMessage);
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            if(_closeUpdateViewModelToken != null)
            {
                // Clearing the token lets the next appearance subscribe again.
                _messenger.Unsubscribe<CloseUpdateScreenMessage>(_closeUpdateViewModelToken);
                _closeUpdateViewModelToken = null;
            }
        }

        /// <summary>
        /// Closes this screen on any close-update message, whoever sent it.
        /// </summary>
        private void OnReceiveCloseUpdateViewModelMessage(CloseUpdateScreenMessage obj)
        {
            Close(this);
        }

        #endregion
	}
}
