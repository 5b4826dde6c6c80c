/*
 * Drives the home screen of a tabbed app. On start it opens the deals dashboard, news and account
 * view models, then once opens whichever screen a deep-link target names. It then subscribes to
 * quick-action, logout and foreground messages and asks the network monitor to show the offline
 * screen when needed. Saving state writes a marker into the bundle, so a restored instance skips
 * reopening the tabs but still subscribes again. On iOS, a campaign-service unavailable period
 * shows only the dashboard and skips subscriptions and network checks, while the other properties
 * feed bindings for a campaign banner, the help item and snowflakes.
 */
using System;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
    public class HomeRootViewModel : AbstractCustomerInfoViewModel
    {
        /// <summary>
        /// Only the presence of this key in a saved bundle is checked on reload; the stored value
        /// is never read.
        /// </summary>
        const string ReloadStateKey = "ReloadStateBundleKey";
        readonly INetworkConnectionMonitorService _networkConnectionMonitorService;
        readonly ICampainService _campainService;
        readonly QuasaDex.Misc.Core.Url.INMUrlHelperService _urlHelperService;
        readonly QuasaDex.Misc.Core.Device.INMDeviceInfoService _deviceInfoService;
        readonly IUserPreferencesService _userPreferencesService;
        readonly ICampainGameOpenerService _campainGameOpenerService;
        readonly ISnowFlakeService _snowFlakeService;
        IMvxMessenger _messenger;
        /// <summary>
        /// By default the MvvmCross messenger holds subscriptions weakly, and they stay alive only
        /// while their token is referenced, so these fields keep the handlers registered for the
        /// life of the view model.
        /// </summary>
        MvxSubscriptionToken _quickActionToken;
        MvxSubscriptionToken _logoutToken;
        MvxSubscriptionToken _appWillEnterForegroundToken;
        /// <summary>
        /// Set by Init from navigation parameters and reset to None once Start acts on it.
        /// </summary>
        DeepLinkConstants.DeeplinkTarget _deeplinkTarget;
        /// <summary>
        /// Set by ReloadFromBundle, which MvvmCross runs before Start, so Start can tell a restored
        /// instance from a fresh one.
        /// </summary>
        bool _isReloaded;
        bool _isCampain;
        bool _shouldShowAndroidNotificationAlert ;
        /// <summary>
        /// Guards CampainCommand against starting a second game request while one is still awaited.
        /// </summary>
        bool _isLoading = false;

        public HomeRootViewModel(IExceptionReportingService exceptionReportingService,
                                ICustomerProcessService customerProcessService,
                                INetworkConnectionMonitorService networkConnectionMonitorService,
                                ICampainService campainService,
                                QuasaDex.Misc.Core.Url.INMUrlHelperService urlHelperService,
                                QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService,
                                IUserPreferencesService userPreferencesService,
                                IMvxMessenger messenger,
                                ICampainGameOpenerService campainGameOpenerService,
                                ISnowFlakeService snowFlakeService)
            : base(exceptionReportingService, customerProcessService)
        {
            _networkConnectionMonitorService = networkConnectionMonitorService;
            _campainService = campainService;
            _urlHelperService = urlHelperService;
            _deviceInfoService = deviceInfoService;
            _userPreferencesService = userPreferencesService;
            _messenger = messenger;
            _campainGameOpenerService = campainGameOpenerService;
            _snowFlakeService = snowFlakeService;
        }

        /// <summary>
        /// MvvmCross calls this with the navigation parameters before Start; when no target is
        /// passed it stays None and no extra screen opens.
        /// </summary>
        public void Init(DeepLinkConstants.DeeplinkTarget deeplinkTarget = DeepLinkConstants.DeeplinkTarget.None)
        {
            _deeplinkTarget = deeplinkTarget;
        }
     
        public override async void Start()
        {
            base.Start();

            // Only iOS checks the unavailable-time window; other platforms go straight to the
            // normal start path in the else branch.
            if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS)
            {
                // During the unavailable window only the dashboard is shown, and the method ends
                // without subscribing to messages or checking the network.
                if (_campainService.IsAppUnavailableTime())
                {
                    ShowViewModel<DealsDashboardViewModel>();
                }
                else
                {
                    // When restored from a saved bundle the tabs are skipped, so a restore does not
                    // open them a second time.
                    if (!_isReloaded)
                    {
                        ShowViewModel<DealsDashboardViewModel>();
                        ShowViewModel<NewsViewModel>();
						ShowViewModel<AccountViewModel>();

                        // Example: a link that opens the app on Rewards passes
                        // DeeplinkTarget.Rewards to Init, so the rewards screen is pushed after
                        // the three tabs; a target the switch does not match opens nothing extra
                        // but is still cleared.
                        if (_deeplinkTarget != DeepLinkConstants.DeeplinkTarget.None)
                        { 
                            switch (_deeplinkTarget)
                            {
                                case DeepLinkConstants.DeeplinkTarget.Coupons:
                                    ShowViewModel<CouponsViewModel>();
                                    break;
                                case DeepLinkConstants.DeeplinkTarget.Rewards:
                                    ShowViewModel<RewardsViewModel>();
                                    break;
                                case DeepLinkConstants.DeeplinkTarget.LoyalityPoints:
                                    ShowViewModel<AccountActivityViewModel>();
                                    break;
                            }

                            // Cleared so that a later Start on this instance does not push the
                            // same screen again.
                            _deeplinkTarget = DeepLinkConstants.DeeplinkTarget.None;
                        }
                    }

                    // Subscribed on every Start, also after a reload (a restored instance has no
                    // subscriptions yet), and the previous token is overwritten each time.
                    _quickActionToken = _messenger.Subscribe<QuickActionMessage>(OnQuickActionReceived);
                    _logoutToken = _messenger.Subscribe<LogoutMessage>(OnLogoutReceived);
                    _appWillEnterForegroundToken = _messenger.Subscribe<QuasaDex.MvvmCross.Core.NMAppWillEnterForegroundMessage>(OnAppWillEnterForeground);
                    // Called before the await, so the offline screen can appear without waiting
                    // for the asynchronous connectivity check.
                    _networkConnectionMonitorService.ShowOfflineViewModelIfNecessary();
                    await _networkConnectionMonitorService.IsInternetConnectionAvailable();
                }
            }
            else
            {
                // Same flow as the iOS branch without the unavailable-time check: tabs and deep
                // link only for a fresh instance, subscriptions and network checks on every Start.
                if (!_isReloaded)
                {
                    ShowViewModel<DealsDashboardViewModel>();
                    ShowViewModel<NewsViewModel>();
					ShowViewModel<AccountViewModel>();
            
                    if (_deeplinkTarget != DeepLinkConstants.DeeplinkTarget.None)
                    { 
                        switch (_deeplinkTarget)
                    	{
                            case DeepLinkConstants.DeeplinkTarget.Coupons:
                                ShowViewModel<CouponsViewModel>();
                                break;
                            case DeepLinkConstants.DeeplinkTarget.Rewards:
                                ShowViewModel<RewardsViewModel>();
                                break;
                            case DeepLinkConstants.DeeplinkTarget.LoyalityPoints:
                                ShowViewModel<AccountActivityViewModel>();
                                break;
                    	}
            
                        _deeplinkTarget = DeepLinkConstants.DeeplinkTarget.None;
                    }
                }

                _quickActionToken = _messenger.Subscribe<QuickActionMessage>(OnQuickActionReceived);
                _logoutToken = _messenger.Subscribe<LogoutMessage>(OnLogoutReceived);
                _appWillEnterForegroundToken = _messenger.Subscribe<QuasaDex.MvvmCross.Core.NMAppWillEnterForegroundMessage>(OnAppWillEnterForeground);
                _networkConnectionMonitorService.ShowOfflineViewModelIfNecessary();
                await _networkConnectionMonitorService.IsInternetConnectionAvailable();
            }
        }

        /// <summary>
        /// Neither property caches its value, so raising them on each appearance makes bindings
        /// read them again against the current date and service state.
        /// </summary>
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            RaiseShouldShowSnowFlakes();
            RaisePropertyChanged(() => ShouldShowHelpItem);
        }

        /// <summary>
        /// Returning from the background can move past a date boundary, so the DateTime.Now-based
        /// help item and the snowflake flag are raised again here as well.
        /// </summary>
        async void OnAppWillEnterForeground(QuasaDex.MvvmCross.Core.NMAppWillEnterForegroundMessage message)
        {
           RaisePropertyChanged(() => ShouldShowHelpItem);
           RaiseShouldShowSnowFlakes();
        }

        void RaiseShouldShowSnowFlakes()
        {
            RaisePropertyChanged(() => ShouldShowSnowFlakes);
        }

        /// <summary>
        /// The marker lets ReloadFromBundle on the restored instance set _isReloaded, so Start
        /// skips reopening the tabs and the deep link.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            bundle.Data.Add(ReloadStateKey, true.ToString());
            base.SaveStateToBundle(bundle);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // Any value under the key counts; a fresh navigation has no such key and leaves
            // _isReloaded false.
            if (state.Data.ContainsKey(ReloadStateKey))
            {
                _isReloaded = true;
            }
        }

        private async void OnQuickActionReceived(QuickActionMessage message)
        {
            // Without a connection the quick action is dropped without feedback; the reachability
            // service is resolved from the container at call time rather than injected.
            bool reachable = await MvvmCross.Platform.Mvx.Resolve<QuasaDex.Network.Core.Reachability.INMReachabilityService>().IsInternetConnectionAvailableAsync();
            if (!reachable) return;

            switch (message.Type)
            {
                // Both deal actions reset navigation to the first tab's root before opening the
                // deals host with the matching child page preselected; Rewards switches tab first,
                // while Coupons pops first.
                case QuickActionType.Rewards:
                    ChangePresentation(new NavigateToInitialTabBarItemHint());
                    ChangePresentation(new PopToRootPresentationHint());
                    ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Rewards });
                    break;
                case QuickActionType.Coupons:
                    ChangePresentation(new PopToRootPresentationHint());
                    ChangePresentation(new NavigateToInitialTabBarItemHint());
                    ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Coupons });
                    break;
                // The card screen opens on top of the current navigation with no reset.
                case QuickActionType.Card:
                    ShowViewModel<CardViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Any logout message sends the user to the intro screen, whatever screen is showing.
        /// </summary>
        private void OnLogoutReceived(LogoutMessage message)
        {
            ShowViewModel<IntroViewModel>();
        }

        /// <summary>
        /// A new command is built on every read, and it opens the help screen with isDealInfo set
        /// to false.
        /// </summary>
        public IMvxCommand HelpCommand 
        { 
            get
            {
                return new MvxCommand(() => 
                {
                    ShowViewModel<HelpViewModel>(new { isDealInfo = false });
                });
            }
        }

         public IMvxCommand CampainCommand 
        { 
            get
            {
                return new MvxCommand(async ()=> 
                {
                    // The flag is checked and set before the first await, so a second tap while
                    // the game URL is loading does nothing.
                    if (!_isLoading)
                    {
                        _isLoading = true;
                        try
                        {
                            // If this throws, the exception is reported and the banner state and
                            // preference stay unchanged; finally always clears the flag for
                            // another tap.
                            string url = await _campainGameOpenerService.OpenGame();
                            ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
                            // The campaign is hidden and the promotion is recorded as shown only
                            // after a URL was obtained and the web view was requested.
                            IsCampainTime = false;
                            _userPreferencesService.DidShowSummerGamePromotionView = true;
                        } 
                        catch (Exception ex) {
                            ReportException(ex, true, "CampainCommand");
                        } 
                        finally
                        {
                            _isLoading = false;
                        }
                    }
                });
            }
        }

        public bool ShouldShowSnowFlakes
        { 
            get
            {
                // Evaluated on each read; OnViewModelWillAppear and the foreground handler raise
                // its change so the view queries it again.
                return _snowFlakeService.ShouldShowSnowFlakes();
            }
        }

        public bool ShouldShowAndroidNotificationAlert      
        { 
            get
            {
                return _shouldShowAndroidNotificationAlert;
            }
            set
            {
                _shouldShowAndroidNotificationAlert = value;
                RaisePropertyChanged(()=> ShouldShowAndroidNotificationAlert);
            }
        }

        public bool IsCampainTime
        { 
            get
            {
                return _isCampain;
            }
            set
            {
                // Each campaign property below and the help item are raised together so bound
                // views refresh in one pass.
                _isCampain = value;
                RaisePropertyChanged(()=> IsCampainTime);
                RaisePropertyChanged(()=> CampainBackground);
                RaisePropertyChanged(()=> HasCampainTitle);
                RaisePropertyChanged(()=> CampainTitle);
                RaisePropertyChanged(()=> CampainImage);
                RaisePropertyChanged(()=> CampainDescription);
                RaisePropertyChanged(()=> CampainButtonText);
                RaisePropertyChanged(()=> ShouldShowSummerGameButton);
                RaisePropertyChanged(()=> ShouldShowCampaignFooter);
                RaisePropertyChanged(()=> CampaignFooterText);
                RaisePropertyChanged(() => ShouldShowHelpItem);
            }
        }

        /// <summary>
        /// These campaign getters return fixed values whatever IsCampainTime holds: null images,
        /// empty strings and false flags.
        /// </summary>
        public ImageResource CampainBackground
        {
            get
            {
                return null;
            }
        }

        public bool HasCampainTitle
        {
            get
            {
                return false;
            }
        }

        public string CampainTitle
        {
            get
            {
                return String.Empty;
            }
        }

        public ImageResource CampainImage
        {
            get
            {
                return null;
            }
        }

        public string CampainDescription
        {
            get
            {
                return String.Empty;
            }
        }

        public string CampainButtonText
        {
            get
            {
                return String.Empty;
            }
        }

        public bool ShouldShowSummerGameButton
        {
            get
            {
                return false;
            }
        }

        public bool ShouldShowCampaignFooter
        {
            get
            {
                return false;
            }
        }

        public string CampaignFooterText
        {
            get
            {
                return String.Empty;
            }
        }

        public bool ShouldShowHelpItem
        {
            get
            {
                // True if any of the three campaign windows holds. Example: on a date where
                // IsChristmasTime is true, the help item shows even when both Schirmespannen
                // checks are false. Only the Christmas check is given the current time.
                return (_campainService.IsChristmasTime(DateTime.Now) || _campainService.IsSchirmespannenPrereleaseTime()) ||
                    _campainService.IsSchirmespannenTime();
            }
        }
    }
}
