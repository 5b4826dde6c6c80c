/*
 * Builds the reward pages of the deals screen from the customer's rewards, with special handling
 * for rewards whose name contains "Playstation" when configuration enables it. The first
 * InitializePages call builds the pages and fetches product counts; later calls only refresh the
 * counts. An unaffordable Playstation reward gets an info page showing the missing points, while
 * an affordable one gets a command that fetches a checkout URL and opens it. Counts load
 * asynchronously for each Playstation page and raise a change on Pages when they differ.
 */
namespace ObriVex.Core
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using QuasaDex.Misc.Core.Alerts;
    using QuasaDex.Misc.Core.Url;
    using QuasaDex.Resources.Core;

	public class RewardsViewModel : AbstractDealsViewModel
    {
        private const string PlaystationRewardString = "Playstation";
        private readonly IColorConverterService _colorConverterService;
        private readonly INMUrlHelperService _urlHelperService;
        private readonly IConfigurationService _configurationService;
        private readonly ITopRewardProcessService _topRewardProcessService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private DealsPageViewItem _playStationRewardViewItem;
        private string _token;
        /// <summary>
        /// Set after the first build, so later InitializePages calls keep the existing pages and
        /// only update the counts.
        /// </summary>
        private bool _arePagesInitialized = false;

		public RewardsViewModel(
            IExceptionReportingService exceptionReportingService,
            ICustomerProcessService customerProcessService,
            IColorConverterService colorConverterService,
            IPushNotificationService pushNotificationService, 
            INotificationSettingsService notificationSettingsService,
            INMUrlHelperService urlHelperService,
            IConfigurationService configurationService,
            ITopRewardProcessService topRewardProcessService) : base(exceptionReportingService, customerProcessService, pushNotificationService, notificationSettingsService)
		{
			_colorConverterService = colorConverterService;
            _urlHelperService = urlHelperService;
            _configurationService = configurationService;
            _topRewardProcessService = topRewardProcessService;
            _exceptionReportingService = exceptionReportingService;
		}

        public override string Alert
        {
            get
            {
                return NMResources.GetString("DealsViewNoDealsAlertLabelText");
            }
        }

		protected override void InitializePages()
        {
            if (!_arePagesInitialized)
            {
                SetRewards(Customer.CustomerStatus.Rewards);
                _arePagesInitialized = true;
            }
            else
            {
                // Update products count
                RefreshNonFoodRewardsProductCount();
            }
        }

        public void Init(string token)
        {
            _token = token;
        }

        public IMvxCommand PlaystationRewardInfoCommand
        {
            get
            {
                // Each read creates a new command, so every Playstation page gets its own instance
                // that opens the top-rewards info view.
                return new MvxCommand(() => ShowViewModel<TopRewardsInfoViewModel>());
            }
        }

        private void SetRewards(IList<Reward> rewards)
		{
			var listOfDealsPages = new List<DealsPageViewItem>();

            foreach (var reward in rewards)
			{
                // The match ignores case because both sides are lowered, so "My PLAYSTATION Pack"
                // qualifies. Because of &&, Name is read only while the switch is on; with the
                // switch off such rewards take the ordinary branch.
                if (_configurationService.EnablePlaystationRewardHandling && reward.Name.ToLower().Contains(PlaystationRewardString.ToLower()))
                {
                    // Unaffordable only when strictly more points are needed than held: for a
                    // reward of 500 and a balance of 300 the page shows 200 and has no purchase
                    // command.
                    if (reward.LoyaltyPoints > Customer.CustomerStatus.LoyaltyPoints)
                    {
                        listOfDealsPages.Add(new DealsPageViewItem
                        {
                            Title = reward.Name,
                            ColorHex = _colorConverterService.ConvertFromHex(reward.ColourCode).ARGB,
                            ImageUrl = new Uri(reward.ImageUrl),
                            PlaystationRewardInfoCommand = PlaystationRewardInfoCommand,
                            LoyalityPoints = reward.LoyaltyPoints - Customer.CustomerStatus.LoyaltyPoints,
                            IsPlaystationReward = true,
                            HasEnoughMSForPlayStationReward = false
                        });
                    }
                    else
                    {
                        // The affordable case: LoyalityPoints is zero or negative here, e.g. 500 -
                        // 700 = -200.
                        _playStationRewardViewItem = new DealsPageViewItem
                        {
                            Title = reward.Name,
                            ColorHex = _colorConverterService.ConvertFromHex(reward.ColourCode).ARGB,
                            ImageUrl = new Uri(reward.ImageUrl),
                            Command = new MvxCommand(async () =>
                            {
                                try
                                {
                                    var checkoutUrl = await Mvx.Resolve<ITopRewardProcessService>().GetRewardCheckoutUrl(reward);
                                    // The URL is opened only if the helper says it can be;
                                    // otherwise the tap has no effect.
                                    if (_urlHelperService.CanOpenUrl(checkoutUrl.ToString()))
                                    {
                                        _urlHelperService.OpenUrl(checkoutUrl.ToString());
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    if (ex is UnexpectedBackendException)
                                    {
                                        Mvx.Resolve<INMAlertService>().ShowInfoAlert(
                                              NMResources.GetString("TopRewardAlertTitle"),
                                              NMResources.GetString("TopRewardAlertMessage"),
                                              "OK",
                                              null,
                                              null);
                                    }
                                    else
                                    {
                                        _exceptionReportingService.ReportException(ex, true);
                                    }
                                }
                            }),
                            PlaystationRewardInfoCommand = PlaystationRewardInfoCommand,
                            LoyalityPoints = reward.LoyaltyPoints - Customer.CustomerStatus.LoyaltyPoints,
                            IsPlaystationReward = true,
                            HasEnoughMSForPlayStationReward = true
                        };
                        listOfDealsPages.Add(_playStationRewardViewItem);
                    }
                }
                else
                {
                    // Ordinary rewards share InfoCommand and show the point difference, which is
                    // negative when the balance exceeds the cost.
                    listOfDealsPages.Add(new DealsPageViewItem
                    {
                        Title = reward.Name,
                        ColorHex = _colorConverterService.ConvertFromHex(reward.ColourCode).ARGB,
                        ImageUrl = new Uri(reward.ImageUrl),
                        Command = InfoCommand,
                        LoyalityPoints = reward.LoyaltyPoints - Customer.CustomerStatus.LoyaltyPoints,
                        IsPlaystationReward = false
                    });
                }
			}

			// Pages is assigned before the counts are fetched, because the refresh iterates Pages.
			Pages = listOfDealsPages;

            // Get products count
            RefreshNonFoodRewardsProductCount();
		}

        public void RefreshCounts()
        {
            RefreshNonFoodRewardsProductCount();
        }

        /// <summary>
        /// As async void it cannot be awaited and returns at the first await, so counts arrive
        /// later; Playstation pages are queried one after another with the same lowered name.
        /// </summary>
        private async void RefreshNonFoodRewardsProductCount()
        {
            foreach (var page in Pages)
            {
                if (page.IsPlaystationReward)
                {
                    var productCount = await GetPlayStationRewardProductCount(PlaystationRewardString.ToLower());
                    // The two comparisons mean "differs": a shown 3 and a fetched 5 set the page
                    // to 5 and raise Pages, while equal values raise nothing.
                    if (page.TopRewardsProductCount > productCount || page.TopRewardsProductCount < productCount)
                    {
                        page.TopRewardsProductCount = productCount;
                        this.RaisePropertyChanged(() => Pages);
                    }
                }
            }
        }

        /// <summary>
        /// Any failure is reported and mapped to 0, so a page that showed another count is then
        /// updated to 0.
        /// </summary>
        private async Task<int> GetPlayStationRewardProductCount(string productName)
        {
            try
            {
                return await _topRewardProcessService.GetTopRewardProductCount(productName);
            }
            catch (System.Exception ex)
            {
                _exceptionReportingService.ReportException(ex);
            }

            return 0;
        }
    }
}
