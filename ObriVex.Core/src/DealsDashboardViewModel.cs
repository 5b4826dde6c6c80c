/*
 * Backs the deals dashboard screen in MvvmCross. It exposes coupon and reward counts, campaign and
 * contest flags, titles, images and navigation commands, and most flags and images are computed
 * from date checks on _campainService each time they are read. Nothing caches them, so Start,
 * OnViewModelWillAppear, the foreground message and the promotion-image refresh message each
 * re-raise property changes to make the view read them again. All commands share the _isLoading
 * flag. The game-opening commands hold it while awaiting a URL, and the other commands return
 * early during that time. The weekly gameplay badge lives in CampainGameWasNotPlayedThisWeek and
 * is kept in step with per-week flags in _userPreferencesService by two methods that must test the
 * weeks in the same order.
 */
using System;
using System.Threading.Tasks;

using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

using MvvmCross.Core.ViewModels;
using MvvmCross.Core;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

using Newtonsoft.Json;
using QuasaDex.MvvmCross.Core;

namespace ObriVex.Core 
{	
    /// <summary>
    /// Customer data arrives through the base class. OnCustomerInfoUpdated copies the coupon and
    /// reward counts from it, while every campaign-related getter asks _campainService again on
    /// each read.
    /// </summary>
    public class DealsDashboardViewModel : AbstractCustomerInfoViewModel
    {
        private readonly IPushNotificationService _pushNotificationService;
		private readonly INotificationSettingsService _notificationSettingsService;
        private readonly INMDeviceInfoService _deviceInfoService;
        private readonly IUserPreferencesService _userPreferencesService;
        private readonly ICampainService _campainService;
		private readonly IPromotionProcessService _promotionProcessService;
        private readonly ICampainGameOpenerService _campainGameOpenerService;
        /// <summary>
        /// Supplies the bonus book news URL that CampainCommand opens when no game branch applies.
        /// </summary>
        private readonly IBackendUrlService _backendUrlService;
        private readonly IMvxMessenger _messenger;
        private readonly ISnowFlakeService _snowFlakeService;

		/// <summary>
		/// The MvvmCross messenger keeps a subscription only while its token is referenced, so this
		/// field keeps the refresh handler alive. It is null while no refresh subscription is held.
		/// </summary>
		private MvxSubscriptionToken _refreshImageToken;
		/// <summary>
		/// Taken once in Start and kept for the life of the view model, so foreground messages
		/// reach OnAppWillEnterForeground even while the refresh subscription is released.
		/// </summary>
		private MvxSubscriptionToken _appWillEnterForegroundToken;

        /// <summary>
        /// Set only from customer status in OnCustomerInfoUpdated. It stays 0 until customer info
        /// first arrives with a non-null Customer.
        /// </summary>
        private int _couponsCount;
        private int _rewardsCount;

        /// <summary>
        /// Backing field for the gameplay badge. ShouldShowGameplayBadge sets it to true or false,
        /// and HideBadge clears it.
        /// </summary>
        private bool _campainGameWasNotPlayedThisWeek;
        private ImageResource _rewardImage;

        /// <summary>
        /// Shared busy flag. CampainCommand and ContestCommand set it before awaiting a game URL
        /// and clear it in finally. RewardsCommand, CouponsCommand, HelpCommand and
        /// HelpOrAdventCalendarCommand return at once while it is true.
        /// </summary>
        private bool _isLoading = false;

        /// <summary>
        /// The exception reporting and customer process services go to the base class. The
        /// remaining services are stored for the getters and commands below.
        /// </summary>
        public DealsDashboardViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, IPushNotificationService pushNotificationService, INotificationSettingsService notificationSettingsService, INMDeviceInfoService deviceInfoService, IUserPreferencesService userPreferencesService, ICampainService campainService, IPromotionProcessService promotionProcessService, ICampainGameOpenerService campainGameOpenerService, IBackendUrlService backendUrlService, IMvxMessenger messenger, ISnowFlakeService snowFlakeService) : base(exceptionReportingService, customerProcessService)
        {    
            _pushNotificationService = pushNotificationService;
			_notificationSettingsService = notificationSettingsService;
            _deviceInfoService = deviceInfoService;
            _userPreferencesService = userPreferencesService;
            _campainService = campainService;
			_promotionProcessService = promotionProcessService;
            _campainGameOpenerService = campainGameOpenerService;
            _backendUrlService = backendUrlService;
            _messenger = messenger;
            _snowFlakeService = snowFlakeService;
        }

		/// <summary>
		/// Runs each time a RefreshPromotionImageMessage arrives while the refresh subscription is
		/// held. Because it is async void, its caller does not wait for the image fetch to finish.
		/// </summary>
		private async void RefreshImage(RefreshPromotionImageMessage message)
		{
			try
			{
				var image = await _promotionProcessService.GetPromotionImage();

				RewardImage = image;
			}
			catch (Exception ex)
			{
				// The fetch failure is reported, and RewardImage keeps its previous value.
				ExceptionReportingService.ReportException(ex, false);
			}

			// These raises run whether or not the fetch succeeded, so campaign bindings re-read
			// the date-based flags even when the image could not be loaded. This list does not
			// include IsBonusBookPreviewTime, ContestBackground or BonusBookPreviewBadge, which
			// Start and the appear handler do raise.
			RaisePropertyChanged(() => IsContestTime);
			RaisePropertyChanged(() => IsPreviewOrBonusBookTime);
			RaisePropertyChanged(() => IsSchirmespannenTime);
			RaisePropertyChanged(() => IsSchirmespannenPrereleaseTime);
			RaisePropertyChanged(() => IsSchirmespannenTeaserTime);
			RaisePropertyChanged(() => IsSchirmespannenStartTime);
			RaisePropertyChanged(() => IsContestTimeAndNotBonusBookTime);
			RaisePropertyChanged(() => ContestImageResource);
			RaisePropertyChanged(() => ContestTitle);
			RaisePropertyChanged(() => AdventsCalendarFlagBadge);
            RaisePropertyChanged(() => AdventsCalendarDayBadgeImage);
            RaisePropertyChanged(() => IsChristmasTime);
			RaisePropertyChanged(() => ShowFallBackImage);
			RaisePropertyChanged(() => IsCampainTime);
			RaisePropertyChanged(() => CampainTitle);
			RaisePropertyChanged(() => CampainBackground);
			RaisePropertyChanged(() => CampainImage);
			RaisePropertyChanged(() => CampainCommand);
			RaisePropertyChanged(() => CardTitle);
			RaisePropertyChanged(() => CardImageResource);
			RaisePropertyChanged(() => CardOrRewardsCommand);
			RaisePropertyChanged(() => ShouldShowSnowFlakes);
			RaisePropertyChanged(() => ShouldShowHelpItem);
		}

		/// <summary>
		/// Runs once when the view model starts. The base start comes first, then the foreground
		/// subscription, then the badge. After that it awaits the promotion image and raises every
		/// bound flag.
		/// </summary>
		public override async void Start()
		{
			base.Start();

			_appWillEnterForegroundToken = _messenger.Subscribe<NMAppWillEnterForegroundMessage>(OnAppWillEnterForeground);

            // Computed before the first await, so the badge value is ready before the image fetch
            // returns.
            ShouldShowGameplayBadge();

            try
			{
				var image = await _promotionProcessService.GetPromotionImage();

				RewardImage = image;
			}
			catch (Exception ex)
			{
				// A failed fetch does not stop the property raises below, so the view still binds
				// to the campaign state.
				ExceptionReportingService.ReportException(ex, false);
			}

			RaisePropertyChanged(() => IsContestTime);
			RaisePropertyChanged(() => IsPreviewOrBonusBookTime);
			RaisePropertyChanged(() => IsSchirmespannenTime);
			RaisePropertyChanged(() => IsSchirmespannenPrereleaseTime);
			RaisePropertyChanged(() => IsSchirmespannenTeaserTime);
			RaisePropertyChanged(() => IsSchirmespannenStartTime);
			RaisePropertyChanged(() => IsContestTimeAndNotBonusBookTime);
			RaisePropertyChanged(() => IsBonusBookPreviewTime);
			RaisePropertyChanged(() => ContestImageResource);
			RaisePropertyChanged(() => ContestBackground);
			RaisePropertyChanged(() => ContestTitle);
			RaisePropertyChanged(() => AdventsCalendarFlagBadge);
            RaisePropertyChanged(() => AdventsCalendarDayBadgeImage);
            RaisePropertyChanged(() => IsChristmasTime);
			RaisePropertyChanged(() => ShowFallBackImage);
			RaisePropertyChanged(() => IsCampainTime);
			RaisePropertyChanged(() => CampainTitle);
			RaisePropertyChanged(() => CampainBackground);
			RaisePropertyChanged(() => CampainImage);
			RaisePropertyChanged(() => CampainCommand);
			RaisePropertyChanged(() => CardTitle);
			RaisePropertyChanged(() => CardImageResource);
			RaisePropertyChanged(() => CardOrRewardsCommand);
			RaisePropertyChanged(() => ShouldShowSnowFlakes);
			RaisePropertyChanged(() => ShouldShowHelpItem);

			// Start shows the overlays only on Android, while OnViewModelWillAppear calls the same
			// two methods on every platform.
			if (_deviceInfoService.Platform == NMPlatform.Droid)
			{
				ShowSchirmespannenOverlayIfNecessary();
				ShowGlobalAppOverlayIfNecessary();
            }
        }

        /// <summary>
        /// True when no image has been loaded or its resource name is null or empty. For example,
        /// RewardImage null gives true, ResourceName "" gives true, and any non-empty name gives
        /// false.
        /// </summary>
        public bool ShowFallBackImage
        {
            get
            { 
                return RewardImage == null || string.IsNullOrEmpty(RewardImage.ResourceName);
            }
        }
		        
        public bool ShouldShowSnowFlakes
        {
            get
            {
                return _snowFlakeService.ShouldShowSnowFlakes();
            }
        }


		/// <summary>
		/// The getter reads true when either the stored preference is set or notification settings
		/// are hidden. Setting false therefore still reads back true while
		/// ShouldHideNotificationsSettings is true. The setter writes only the preference.
		/// </summary>
		public bool PushNotificationsPopupShown
		{
			get 
			{ 
				return _userPreferencesService.PushNotificationsPopupShown || _notificationSettingsService.ShouldHideNotificationsSettings;
			}
			set
			{
				_userPreferencesService.PushNotificationsPopupShown = value;
			}
		}

        /// <summary>
        /// The setter raises even when the value is unchanged, and it also raises HasCoupons
        /// because that property is derived from this count.
        /// </summary>
        public int CouponsCount
        {
            get 
            { 
                return _couponsCount; 
            }
            set
            {
                _couponsCount = value;

                RaisePropertyChanged(() => CouponsCount);
                RaisePropertyChanged(() => HasCoupons);
            }
        }

        public int BigMacRocksNotificationCount
        {
            get 
            { 
                return 1;
            }
        }

        /// <summary>
        /// Zero or any negative count gives false.
        /// </summary>
        public bool HasCoupons
        {
            get
            {
                return CouponsCount > 0;
            }
        }

        /// <summary>
        /// Like CouponsCount, setting this raises both the count and HasRewards on every
        /// assignment.
        /// </summary>
        public int RewardsCount
        {
            get 
            { 
                return _rewardsCount; 
            }
            set
            {
                _rewardsCount = value;

                RaisePropertyChanged(() => RewardsCount);
                RaisePropertyChanged(() => HasRewards);
            }
        }

        public bool HasRewards
        {
            get
            {
                return RewardsCount > 0;
            }
        }

        /// <summary>
        /// Passes the local DateTime.Now to the service. The other campaign checks in this class
        /// take no time argument.
        /// </summary>
        public bool IsChristmasTime
        {
            get 
            {
                return _campainService.IsChristmasTime(DateTime.Now);
            }
        }

        /// <summary>
        /// True when any one of five service checks holds. HelpOrAdventCalendarCommand uses it to
        /// choose between CampainCommand and HelpCommand.
        /// </summary>
        public bool IsCampainTime
        {
            get
            {
                return IsChristmasTime || _campainService.IsEasterPreviewTime() || _campainService.IsEasterTime() || _campainService.BigMacRocksTime() || _campainService.IsBonusBookTime();
            }
        }

        public bool IsBonusBookTime
        {
            get { return _campainService.IsBonusBookTime(); }
        }

         public bool IsMcCafeTassenTime
        {
            get { return _campainService.IsMcCafeTassenTime(); }
        }

        public bool CampainGameWasNotPlayedThisWeek
        {
            get
            {
                return _campainGameWasNotPlayedThisWeek;
            }
            set
            {
                _campainGameWasNotPlayedThisWeek = value;

                RaisePropertyChanged(() => CampainGameWasNotPlayedThisWeek);
            }
        }

		public string GameCount
		{
			get
			{
				return "1";
			}
		}

        /// <summary>
        /// Setting this raises only RewardImage. ShowFallBackImage depends on it and is raised
        /// separately by Start and RefreshImage after they assign it.
        /// </summary>
        public ImageResource RewardImage
        {
            get
            {
                return _rewardImage;
            }
            set
            {
                _rewardImage = value;

                RaisePropertyChanged(() => RewardImage);
            }
        }

        /// <summary>
        /// True during Christmas time by the current local date, or during the Schirmespannen
        /// prerelease or main period as the service reports them.
        /// </summary>
        public bool ShouldShowHelpItem
        {
            get
            {
                return (_campainService.IsChristmasTime(DateTime.Now) || _campainService.IsSchirmespannenPrereleaseTime()) || _campainService.IsSchirmespannenTime();
			}
		}


        /// <summary>
        /// A new command is built on each read. It sends the tap to RewardsCommand while the
        /// campaign flag that CardTitle also tests is set, and to CardCommand otherwise. Only the
        /// rewards path checks _isLoading.
        /// </summary>
        public IMvxCommand CardOrRewardsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (IsMcCafeTassenTime)
                    {
                        RewardsCommand.Execute();
                    }
                    else
                    {
                        CardCommand.Execute();
                    }
                });
            }
        }

        /// <summary>
        /// On Android it opens the deals host with the Rewards child selected, and on other
        /// platforms it opens RewardsViewModel directly.
        /// </summary>
        public IMvxCommand RewardsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_isLoading) return;

                    if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                    {
                        ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Rewards });
                    }
                    else
                    {
                        ShowViewModel<RewardsViewModel>();
                    }
                });
            }
        }

        /// <summary>
        /// On Android the first tap opens the push notification motivation screen with the Coupons
        /// child requested, and later taps open the deals host on Coupons. Other platforms always
        /// open CouponsViewModel.
        /// </summary>
        public IMvxCommand CouponsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_isLoading) return;

                    if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                    {
                        if (!PushNotificationsPopupShown)
                        {
							// The flag is stored before navigating, so the motivation screen
							// appears only once even if navigation does not complete.
							PushNotificationsPopupShown = true;

                            ShowViewModel<PushNotificationMotivationViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Coupons });
                        }
                        else
                        {
                            ShowViewModel<DealsHostViewModel>(new { selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Coupons });
                        }
                    }
                    else
                    {
                        ShowViewModel<CouponsViewModel>();
                    }
                });
            }
        }

		/// <summary>
		/// Opens help with isDealInfo set to false, unless a game URL is being loaded.
		/// </summary>
		public IMvxCommand HelpCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					if (_isLoading) return;

					ShowViewModel<HelpViewModel>(new { isDealInfo = false });
				});
			}
		}

        /// <summary>
        /// CampainCommand and HelpCommand are built without a can-execute predicate, so their
        /// CanExecute returns true and the choice rests on IsCampainTime alone. Tapping during
        /// Easter preview time does nothing here, because IsCampainTime includes that check but
        /// CampainCommand has no preview branch.
        /// </summary>
        public IMvxCommand HelpOrAdventCalendarCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_isLoading) return;

                    if (IsCampainTime)
                    {
                        if (CampainCommand.CanExecute())
                        {
                            CampainCommand.Execute();
                        }
                    }
                    else
                    {
                        if (HelpCommand.CanExecute())
                        {
                            HelpCommand.Execute();
                        }
                    }
                });
            }
        }

		/// <summary>
		/// Only the first matching branch runs, in this order: advent game, Easter game, the
		/// week-based game, then the bonus book news page. If none match, the tap does nothing.
		/// </summary>
		public IMvxCommand CampainCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					// Requires December as well as Christmas time. On a Christmas-time day in
					// another month, the tap falls through to the later branches.
					if (IsChristmasTime && DateTime.Now.Month == 12)
					{
						if (!_isLoading)
						{
							// Set before the await, so a second tap during the load is ignored
							// rather than opening the game twice.
							_isLoading = true;

							try
							{
								var url = await _campainGameOpenerService.OpenAdventGame();

								ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
							}
							catch (Exception ex)
							{
								// Reported failures leave the screen where it is, and the finally
								// below still releases _isLoading.
								ExceptionReportingService.ReportException(ex);
							}
							finally
							{
								_isLoading = false;
							}
						}
					}
                    else if (_campainService.IsEasterTime())
                    {
                        if (!_isLoading) {
                            _isLoading = true;

                            try
                            {
                                // The badge is re-checked first so it reflects today's week.
                                // HideBadge then records that week as played before the game
                                // opens, so the week is marked as played even if opening the game
                                // fails.
                                ShouldShowGameplayBadge();
                                HideBadge();

                                var url = await _campainGameOpenerService.OpenEasterGame();

                                ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
                            }
                            catch (Exception ex)
                            {
                                ExceptionReportingService.ReportException(ex);
                            }
                            finally
                            {
                                _isLoading = false;
                            }
                        }
                    }
					else if (_campainService.BigMacRocksTime())
                    {
						// Follows the same badge, URL and navigation sequence as the Easter
						// branch, but opens the week-based game.
						if (!_isLoading)
						{
							_isLoading = true;

                            try
                            {
                                ShouldShowGameplayBadge();
                                HideBadge();
                                
                                var url = await _campainGameOpenerService.OpenBigMacRocksGame();

                                ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
                            }
                            catch (Exception ex)
                            {
                                ExceptionReportingService.ReportException(ex);
                            }
                            finally
                            {
                                _isLoading = false;
                            }
                        }
					}
                    else if (_campainService.IsBonusBookTime())
                    {
                        // The URL is read synchronously, so this branch neither checks nor sets
                        // _isLoading.
                        var url = _backendUrlService.NewsYourNewBonusBookUrl;

                        ShowViewModel<NewsDetailsViewModel>(new { url = url });
                    }
				});
			}
		}   

        /// <summary>
        /// The outer check accepts contest time or Schirmespannen start time, but the inner check
        /// opens the second game only during Schirmespannen time. If start time holds while neither
        /// contest time nor Schirmespannen time does, _isLoading is set and cleared and nothing is
        /// shown.
        /// </summary>
        public IMvxCommand ContestCommand
        {
            get
            {
                return new MvxCommand(async () =>
				{
                    if (_campainService.IsContestTime() || _campainService.IsSchirmespannenStartTime())
					{
                        if (!_isLoading)
						{
							try
							{
								// Set inside the try, so the finally clears it even if the game
								// opener throws.
								_isLoading = true;

                                if (_campainService.IsContestTime())
                                {
                                    var url = await _campainGameOpenerService.OpenContestGame();

                                    ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
                                }
                                else if (_campainService.IsSchirmespannenTime())
                                {
                                    var url = await _campainGameOpenerService.OpenSchirmeSpannenGame();

                                    ShowViewModel<FullScreenWebViewViewModel>(new { url = url });
                                }
							}
							catch (Exception ex)
							{
								ExceptionReportingService.ReportException(ex);
							}
							finally
							{
								_isLoading = false;
							}
						}
					}
				});
            }
        }

        /// <summary>
        /// Branches are checked in this order: Christmas, bonus book preview or bonus book, Easter
        /// preview or Easter, then the week-based campaign. Android returns the localized text as
        /// stored, other platforms uppercase it, and the bonus book title is uppercased on every
        /// platform.
        /// </summary>
        public string CampainTitle
        {
            get
            {
                if (_campainService.IsChristmasTime(DateTime.Now))
                {
					if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
					{
						return NMResources.GetString("DealsDashboardViewAdventCalendarLabelText");
					}
					else
					{
						return NMResources.GetString("DealsDashboardViewAdventCalendarLabelText").ToUpper();
					}
                }
				else if (IsPreviewOrBonusBookTime)
				{
					return NMResources.GetString("DealsDashboardViewBonusBookLabelText").ToUpper();
				}
				else if (_campainService.IsEasterPreviewTime() || _campainService.IsEasterTime())
				{
					if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
					{
						return NMResources.GetString("DealsDashboardViewEasterLabelText");
					}
					else
					{
						return NMResources.GetString("DealsDashboardViewEasterLabelText").ToUpper();
					}
				}
				else if (_campainService.BigMacRocksTime())
                {
					if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
					{
						return NMResources.GetString("DealsDashboardViewBigMacRocksLabelText");
					}
					else
					{
						return NMResources.GetString("DealsDashboardViewBigMacRocksLabelText").ToUpper();
					}
				}

                // No campaign applies, so the title is empty.
                return string.Empty;
			}
		}

        /// <summary>
        /// Both titles are uppercased on every platform. The first applies while the same flag that
        /// routes CardOrRewardsCommand to rewards is set.
        /// </summary>
        public string CardTitle
        {
            get
            {
                if (IsMcCafeTassenTime)
                {
                    return NMResources.GetString("DealsDashboardViewMcCafeTassenTimeLabelText").ToUpper();
                }

                return NMResources.GetString("DealsDashboardViewCardLabelText").ToUpper();
            }
        }

        /// <summary>
        /// During the week-based campaign, the first week check that holds picks the color. Weeks
        /// one and five share the lilac image, and weeks two and six share the blue one. If no week
        /// check holds, the plain campaign background is used. Bonus book time has its own image,
        /// and every other case returns null.
        /// </summary>
        public ImageResource CampainBackground
        {
            get
            {              
                if (_campainService.BigMacRocksTime())
                {
                    if (_campainService.FirstBigMacRocksWeek())
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_lila_bg",
                        };
                    }
                    if (_campainService.SecondBigMacRocksWeek())
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_blue_bg",
                        };
                    }
                    if (_campainService.ThirdBigMacRocksWeek())
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_green_bg",
                        };
                    }
                    if (_campainService.FourthBigMacRocksWeek())
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_darkgrey_bg",
                        };
                    }
                    if (_campainService.FifthBigMacRocksWeek())
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_lila_bg",
                        };
                    }
                    if (_campainService.SixthBigMacRocksWeek())
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_blue_bg",
                        };
                    }
                    else
                    {
                        return new ImageResource
                        {
                            ResourceName = "element_bgrocks_bg",
                        };
                    }
                }
                else if (_campainService.IsBonusBookTime())
                {
                    return new ImageResource
                    {
                        ResourceName = "bg_elements_advent_2017",
                    };
                }

				return null; 
            }
        }

        /// <summary>
        /// Bonus book preview and bonus book time share one card image. CampainBackground covers
        /// only bonus book time, so during preview this image is set while the background is null.
        /// </summary>
        public ImageResource CampainImage
        {
            get
            {
                if (_campainService.BigMacRocksTime())
                {                    
                    return new ImageResource
                    {
                        ResourceName = "img_bgrocks_card",
                    };
                }
                else if (_campainService.IsBonusBookPreviewTime() || _campainService.IsBonusBookTime())
                {
                    return new ImageResource
                    {
                        ResourceName = "img_angebote_2505",
                    };
                }
                else
                {
                    return null;
                }
            }
        }   

        /// <summary>
        /// Builds the name from the local day of the month without padding. On 5 December it gives
        /// img_labels_5, and on 24 December it gives img_labels_24. Outside December, or when the
        /// service does not report Christmas time, it returns null.
        /// </summary>
        public ImageResource AdventsCalendarDayBadgeImage
        {
            get
            {
                var currentMonth = DateTime.Now.Month;

                if (currentMonth == 12 && IsChristmasTime)
                {
                    var campainBadgeResourceName = string.Format("img_labels_{0}", DateTime.Now.Day);

                    return new ImageResource
                    {
                        ResourceName = campainBadgeResourceName
                    };
                }

                return null;
            }
        }

        public ImageResource AdventsCalendarFlagBadge
        {
            get { return null; }
        }

        /// <summary>
        /// Combines three service checks. The teaser check here comes from the service, whereas
        /// this class's own IsSchirmespannenTeaserTime property uses the 2 July date test.
        /// </summary>
        public bool IsContestTime
        {
            get
            {
                if (_campainService.IsContestTime() || _campainService.IsSchirmespannenTime() || _campainService.IsSchirmespannenTeaserTime())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false unless the service's week-based campaign check holds, which is the same
        /// check that selects the backgrounds in CampainBackground. When that check holds, the
        /// result equals IsContestTime.
        /// </summary>
        public bool IsContestTimeAndNotBonusBookTime
        {
            get
            {
                if (!_campainService.BigMacRocksTime())
                {
                    return false;
                }

                return IsContestTime;
            }
        }

		public bool IsPreviewOrBonusBookTime
		{
			get
			{
				if (_campainService.IsBonusBookPreviewTime() || _campainService.IsBonusBookTime())
				{
					return true;
				}

				return false;
			}
		}

        public bool IsSchirmespannenTime
        {
            get
            {
                if (_campainService.IsSchirmespannenTime())
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsSchirmespannenPrereleaseTime
        {
            get
            {
                if (_campainService.IsSchirmespannenPrereleaseTime())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Decided by the local date alone, so it is true only on 2 July and does not ask the
        /// service.
        /// </summary>
        public bool IsSchirmespannenTeaserTime
        {
            get
            {
                if (IsTheSecondOfJuly())
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsSchirmespannenStartTime
        {
            get
            {
                if (_campainService.IsSchirmespannenStartTime())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uppercased on every platform. The Schirmespannen title wins whenever the service reports
        /// Schirmespannen time.
        /// </summary>
        public string ContestTitle
        {
            get
            {
                if (IsSchirmespannenTime)
                {
                    return NMResources.GetString("DealsDashboardViewContestSchirmespannenLabelText").ToUpper();
                }

                return NMResources.GetString("DealsDashboardViewContestLabelText").ToUpper();
            }
        }

        /// <summary>
        /// On 2 July or during Schirmespannen time, the service color checks are tried in the order
        /// pink, red, green, with blue as the default. Every other day gets the card background, so
        /// this property never returns null.
        /// </summary>
        public ImageResource ContestBackground
        {
            get
            {
                if (IsTheSecondOfJuly() || IsSchirmespannenTime)
                {
                    if (_campainService.IsSchirmespannenPinkTime())
                    {
                        return new ImageResource
                        {
                            ResourceName = "bg_summer18_pink",
                        };
                    }

                    if (_campainService.IsSchirmespannenRedTime())
                    {
                        return new ImageResource
                        {
                            ResourceName = "bg_summer18_red",
                        };
                    }

                    if (_campainService.IsSchirmespannenGreenTime())
                    {
                        return new ImageResource
                        {
                            ResourceName = "bg_summer18_green",
                        };
                    }

                    return new ImageResource
                    {
                        ResourceName = "bg_summer18_blue",
                    };
                }
             
                return new ImageResource { ResourceName = "element_card_karte" };
            }
        }

		/// <summary>
		/// A new ImageResource with the same name is returned on each read.
		/// </summary>
		public ImageResource CardImageResource
		{
			get
			{
				return new ImageResource { ResourceName = "img_digitale_karte" };
			}
		}
        
        /// <summary>
        /// During contest time, the first sub-contest check that holds picks the image.
        /// </summary>
        public ImageResource ContestImageResource
        {
            get
            {
				if (_campainService.IsContestTime())
				{
					if (_campainService.IsMercedesContest())
					{
						return new ImageResource { ResourceName = "img_gewinnspiel_mercedes" };
					}
					if (_campainService.IsSamsungContest())
					{
						return new ImageResource { ResourceName = "img_gewinnspiel_samsung" };
					}
                    if (_campainService.IsActiveVacationContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_aktiva" };
                    }
                    if (_campainService.IsHahnenkammRacingContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_redbull" };
                    }
                    if (_campainService.IsHasbroContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_hasbro" };
                    }
                    if (_campainService.IsWinterVacationContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_ski" };
                    }
                    if (_campainService.IsSonyContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_ps4" };
                    }
                    if (_campainService.IsMcDeliveryContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_mcd" };
                    }
                    if (_campainService.IsBarcelonaContest())
                    {
                        return new ImageResource { ResourceName = "img_gewinnspiel_football" };
                    }

                    // Contest time with no matching sub-contest returns null, even if
                    // Schirmespannen time also holds, because this return comes before the summer
                    // image check.
                    return null;
				}

                if (IsSchirmespannenTime || IsSchirmespannenTeaserTime)
                {
                    return new ImageResource { ResourceName = "img_summer_2018" }; 
                }

				return null;
			}
        }

		/// <summary>
		/// Raised only by the appear and foreground handlers. Start and RefreshImage do not raise
		/// it.
		/// </summary>
		public ImageResource BonusBookPreviewBadge
		{
			get
			{
				if (_campainService.IsBonusBookPreviewTime())
				{
					return new ImageResource
					{
						ResourceName = "ic_badge_ab2812",
					};
				}
				else
				{
					return null;
				}
			}
		}

		public bool IsBonusBookPreviewTime
		{
			get
			{
				return _campainService.IsBonusBookPreviewTime();
			}
		}

		/// <summary>
		/// The base hook runs first. A null Customer leaves both counts at their previous values
		/// rather than resetting them.
		/// </summary>
		protected override void OnCustomerInfoUpdated()
		{
			base.OnCustomerInfoUpdated();

			if (Customer != null)
			{
				// Each assignment raises the count and its derived Has property through the
				// setters.
				CouponsCount = Customer.CustomerStatus.Coupons.Count;
				RewardsCount = Customer.CustomerStatus.Rewards.Count;
			}
		}

        /// <summary>
        /// Overrides the base hook with an empty body, so data refreshes trigger nothing here.
        /// </summary>
        protected override void OnCustomerDataRefreshed()
        {

        }

		/// <summary>
		/// Runs on every appearance. It re-subscribes to refresh messages if needed, may start push
		/// registration, raises every bound flag, recomputes the badge and may show overlays.
		/// </summary>
		public async override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// Each appearance subscribes unless a subscription is held. The token is cleared on
			// disappear so the handler does not run for a hidden screen.
			_refreshImageToken = _refreshImageToken ?? _messenger.Subscribe<RefreshPromotionImageMessage>(RefreshImage);

			// Because && binds tighter than ||, this reads as (iOS and notifications enabled) or
			// (Android and settings hidden). For example, Android with settings hidden starts the
			// flow whether or not notifications are enabled.
			if (_deviceInfoService.Platform == NMPlatform.iOS &&
				_notificationSettingsService.NotificationsEnabled ||
				_deviceInfoService.Platform == NMPlatform.Droid &&
				_notificationSettingsService.ShouldHideNotificationsSettings)
			{
				StartPushNotificationRegistrationFlow();
			}

			RaisePropertyChanged(() => IsContestTime);
			RaisePropertyChanged(() => IsPreviewOrBonusBookTime);
			RaisePropertyChanged(() => IsSchirmespannenTime);
			RaisePropertyChanged(() => IsSchirmespannenPrereleaseTime);
			RaisePropertyChanged(() => IsSchirmespannenTeaserTime);
			RaisePropertyChanged(() => IsSchirmespannenStartTime);
			RaisePropertyChanged(() => IsContestTimeAndNotBonusBookTime);
			RaisePropertyChanged(() => IsBonusBookPreviewTime);
			RaisePropertyChanged(() => ContestImageResource);
			RaisePropertyChanged(() => ContestBackground);
			RaisePropertyChanged(() => BonusBookPreviewBadge);
			RaisePropertyChanged(() => ContestTitle);
			RaisePropertyChanged(() => AdventsCalendarFlagBadge);
			RaisePropertyChanged(() => AdventsCalendarDayBadgeImage);
			RaisePropertyChanged(() => IsChristmasTime);
			RaisePropertyChanged(() => IsCampainTime);
			RaisePropertyChanged(() => CampainTitle);
			RaisePropertyChanged(() => CampainBackground);
			RaisePropertyChanged(() => CampainImage);
			RaisePropertyChanged(() => CampainCommand);
			RaisePropertyChanged(() => ShouldShowSnowFlakes);
			RaisePropertyChanged(() => ShouldShowHelpItem);

            // The badge recomputation raises its own change through the
            // CampainGameWasNotPlayedThisWeek setter. The overlay checks run here on every
            // platform.
            ShouldShowGameplayBadge();
            ShowSchirmespannenOverlayIfNecessary();
			ShowGlobalAppOverlayIfNecessary();
        }

		/// <summary>
		/// Releases the refresh subscription so promotion-image messages stop updating a hidden
		/// screen. The foreground subscription stays active.
		/// </summary>
		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			if (_refreshImageToken != null)
			{
				_messenger.Unsubscribe<RefreshPromotionImageMessage>(_refreshImageToken);

				_refreshImageToken = null;
			}
		}

		/// <summary>
		/// Handles the app returning to the foreground. It repeats the push check and the raises of
		/// OnViewModelWillAppear, but it does not recompute the badge or show overlays.
		/// </summary>
		private async void OnAppWillEnterForeground(NMAppWillEnterForegroundMessage message)
		{
			// This subscribes only when no subscription is held, so a single token exists and
			// OnViewModelWillDisappear releases it.
			_refreshImageToken = _refreshImageToken ?? _messenger.Subscribe<RefreshPromotionImageMessage>(RefreshImage);

			// Uses the same precedence as the appear handler: (iOS and enabled) or (Android and
			// hidden).
			if (_deviceInfoService.Platform == NMPlatform.iOS &&
				_notificationSettingsService.NotificationsEnabled ||
				_deviceInfoService.Platform == NMPlatform.Droid &&
				_notificationSettingsService.ShouldHideNotificationsSettings)
			{
				StartPushNotificationRegistrationFlow();
			}

			RaisePropertyChanged(() => IsContestTime);
			RaisePropertyChanged(() => IsPreviewOrBonusBookTime);
			RaisePropertyChanged(() => IsSchirmespannenTime);
			RaisePropertyChanged(() => IsSchirmespannenPrereleaseTime);
			RaisePropertyChanged(() => IsSchirmespannenTeaserTime);
			RaisePropertyChanged(() => IsSchirmespannenStartTime);
			RaisePropertyChanged(() => IsContestTimeAndNotBonusBookTime);
			RaisePropertyChanged(() => IsBonusBookPreviewTime);
			RaisePropertyChanged(() => ContestImageResource);
			RaisePropertyChanged(() => ContestBackground);
			RaisePropertyChanged(() => BonusBookPreviewBadge);
			RaisePropertyChanged(() => ContestTitle);
			RaisePropertyChanged(() => AdventsCalendarFlagBadge);
			RaisePropertyChanged(() => AdventsCalendarDayBadgeImage);
			RaisePropertyChanged(() => IsChristmasTime);
			RaisePropertyChanged(() => IsCampainTime);
			RaisePropertyChanged(() => CampainTitle);
			RaisePropertyChanged(() => CampainBackground);
			RaisePropertyChanged(() => CampainImage);
			RaisePropertyChanged(() => CampainCommand);
			RaisePropertyChanged(() => ShouldShowSnowFlakes);
			RaisePropertyChanged(() => ShouldShowHelpItem);
		}

		/// <summary>
		/// Because it is async void, callers continue at once. If registration throws, the opt-in
		/// update is skipped and the error is reported.
		/// </summary>
		private async void StartPushNotificationRegistrationFlow()
		{
			try
			{
				await _pushNotificationService.StartPushRegistrationFlow();
			    await SetPushOptInEnabled();
			}
			catch (Exception e)
			{
				ExceptionReportingService.ReportException(e);
			}
		}

		private async Task SetPushOptInEnabled()
		{
            // Set before the customer fetch, so the local setting stays true even if the fetch or
            // the opt-in update later fails.
            _notificationSettingsService.NotificationsEnabled = true;

			// ConfigureAwait(false) lets the rest of the method continue off the captured context.
			// The general and promotion opt-ins are passed back unchanged, with true as the third
			// argument.
			var customer = await _customerProcessService.FetchCustomerData(false).ConfigureAwait(false);

            await _customerProcessService.UpdateOptIns(customer.GeneralOptin, customer.PromotionOptin, true);
		}

        /// <summary>
        /// The three Old weeks are tested first, then weeks one to six. The first week that is
        /// current and not yet played sets the badge. A week that is current but already played
        /// does not end the search, so a later overlapping week can still set it. If no week
        /// qualifies, the badge is cleared.
        /// </summary>
        private void ShouldShowGameplayBadge()
        {            
            if (_campainService.OldFirstBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheOldFirstCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.OldSecondBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheOldSecondCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.OldThirdBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheOldThirdCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.FirstBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheFirstCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.SecondBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheSecondCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.ThirdBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheThirdCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.FourthBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheFourthCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.FifthBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheFifthCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else if (_campainService.SixthBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheSixthCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = true;
            }
            else
            {
                CampainGameWasNotPlayedThisWeek = false;
            }
        }

        /// <summary>
        /// This uses the same branch order as ShouldShowGameplayBadge, so it marks as played
        /// exactly the week that set the badge. Changing the order in one method but not the other
        /// would clear a different week's flag.
        /// </summary>
        private void HideBadge()
        {
            // If no week is current with its played flag unset, no branch runs and the badge keeps
            // its value.
            if (_campainService.OldFirstBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheOldFirstCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                // The played flag is stored in preferences, so on later calls
                // ShouldShowGameplayBadge skips this week and the badge stays off.
                _userPreferencesService.HasPlayedInTheOldFirstCampainWeek = true;
            }
            else if (_campainService.OldSecondBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheOldSecondCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheOldSecondCampainWeek = true;
            }
            else if (_campainService.OldThirdBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheOldThirdCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheOldThirdCampainWeek = true;
            }
            else if (_campainService.FirstBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheFirstCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheFirstCampainWeek = true;
            }
            else if (_campainService.SecondBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheSecondCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheSecondCampainWeek = true;
            }
            else if (_campainService.ThirdBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheThirdCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheThirdCampainWeek = true;
            }
            else if (_campainService.FourthBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheFourthCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheFourthCampainWeek = true;
            }
            else if (_campainService.FifthBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheFifthCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheFifthCampainWeek = true;
            }
            else if (_campainService.SixthBigMacRocksWeek() && !_userPreferencesService.HasPlayedInTheSixthCampainWeek)
            {
                CampainGameWasNotPlayedThisWeek = false;
                _userPreferencesService.HasPlayedInTheSixthCampainWeek = true;
            }
        }

        /// <summary>
        /// Teaser time takes precedence over the main period. The method only reads the DidShow
        /// flags, so the overlay opens again on each call while the matching flag stays false.
        /// </summary>
        private void ShowSchirmespannenOverlayIfNecessary()
        {
            if (_campainService.IsSchirmespannenTeaserTime() && !_userPreferencesService.DidShowSchirmespannenPrerelease)
            {
                ShowViewModel<SchirmespannenOverlayViewModel>(new { isPrerelease = true });
            }
            else if (_campainService.IsSchirmespannenTime() && !_userPreferencesService.DidShowSchirmespannen)
            {
                ShowViewModel<SchirmespannenOverlayViewModel>(new { isPrerelease = false });
            }
        }

		/// <summary>
		/// Opens the global app overlay during its period until the preference reports that it was
		/// shown. Like the Schirmespannen overlay, it is checked on Start for Android and on every
		/// appearance.
		/// </summary>
		private void ShowGlobalAppOverlayIfNecessary()
		{
			if (_campainService.IsPresentGlobalAppTime() && !_userPreferencesService.DidShowNewGlobalAppOverlay)
			{
				ShowViewModel<GlobalAppOverlayViewModel>();
			}
		}

        /// <summary>
        /// Uses local device time, so the result changes at local midnight rather than at any fixed
        /// time zone.
        /// </summary>
        private bool IsTheSecondOfJuly()
        {
            var now = DateTime.Now;

            return now.Month == 7 && now.Day == 2;
        }
    }
}
