/*
 * Shows a given URL in a web view without a toolbar. It closes itself when the page sends a close
 * bridge request or when the network connection changes. The messenger subscription lives only
 * while the view is visible: it is taken on appear and released on disappear. The _isClosing flag
 * makes the base Close run once even when both triggers fire.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
    public class FullScreenWebViewViewModel : AbstractWebViewModel
    {
        private const string CloseThisUrl = "close";

        private readonly IMvxMessenger _messenger;

        private bool _isClosing = false;

        /// <summary>
        /// Kept as a field because MvvmCross messenger subscriptions are weak by default and end
        /// when their token is collected. A null value means the view model is not subscribed.
        /// </summary>
        private MvxSubscriptionToken _networkConnectionChangedToken;

        public FullScreenWebViewViewModel(
            IExceptionReportingService exceptionReportingService,
            ICustomerProcessService customerProcessService,
            IWebviewBridge webViewBridge,
            IMvxMessenger messenger
        ) : base(exceptionReportingService, customerProcessService, webViewBridge)
        {
            _messenger = messenger;
        }

        public void Init(string url)
        {
            Url = url;
        }

        public override bool ShouldHideToolbar
        {
            get
            {
                return true;
            }
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            if (_networkConnectionChangedToken == null)
            {
                _networkConnectionChangedToken = _messenger.Subscribe<NetworkConnectionChangedMessage>(OnNetworkConnectionChanged);
            }

            UpdateCustomerInfo();
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            if (_networkConnectionChangedToken != null)
            {
                _messenger.Unsubscribe<NetworkConnectionChangedMessage>(_networkConnectionChangedToken);
                // Clearing the token lets the next appear subscribe again.
                _networkConnectionChangedToken = null;
            }
        }

        protected override void OnBridgeRequest(string[] request)
        {
            if (MatchesProtocol(CloseThisUrl, request))
            {
                Close();
            }
        }

        private void OnNetworkConnectionChanged(NetworkConnectionChangedMessage message)
        {
            Close();
        }

        private void Close()
        {
            if (!_isClosing)
            {
                // This flag is never reset, so the instance closes at most once.
                _isClosing = true;
                base.Close(this);
            }
        }
    }
}
