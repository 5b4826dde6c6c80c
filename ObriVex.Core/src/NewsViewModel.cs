/*
 * Builds the news screen's list of items from campaign checks and hands it to the view through a
 * bound property. On start and on each appear, the view model asks the campaign service which
 * time-limited campaigns are active and adds one item for each active campaign in a fixed order.
 * It then appends the points entry. Each item carries localized text chosen by platform and a
 * command that opens the details screen with a backend URL. The finished list replaces Items in
 * one assignment, which raises the change notification the view binds to, while the card command
 * and snowflake flag are separate bindings.
 */
namespace ObriVex.Core
{
    using System.Collections.Generic;

    using MvvmCross.Core.ViewModels;

    using QuasaDex.Misc.Core;
    using QuasaDex.Misc.Core.Device;
    using QuasaDex.Misc.Core.Url;
    using QuasaDex.Resources.Core;

    /// <summary>
    /// News list of active campaign entries followed by one permanent points entry.
    /// </summary>
    public class NewsViewModel : AbstractCustomerInfoViewModel
    {
        #region Properties
        /// <summary>
        /// Null until Start first builds the list, so a view that binds before then sees null.
        /// </summary>
        private IList<NewsViewItem> _items;
        /// <summary>
        /// The List built here raises no notifications of its own, so the view learns of a new list
        /// only through this setter.
        /// </summary>
        public IList<NewsViewItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                // The string must match the property name exactly, or bound views will not
                // refresh.
                RaisePropertyChanged("Items");
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// A new parameterless command is returned on each get; it opens the card screen.
        /// </summary>
        public IMvxCommand CardCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<CardViewModel>();
                });
            }
        }
        #endregion

        #region Methods

        public override void Start()
        {
            base.Start();
            // Built on Start and again on every appear, so campaign windows that open or close
            // take effect when the user returns.
            InitializeTableViewList();
        }

        /// <summary>
        /// Each appear discards the previous list and builds a new one, so the item commands from
        /// the old list are dropped with it.
        /// </summary>
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            InitializeTableViewList();
        }

        /// <summary>
        /// Not cached: each read asks the snowflake service again, and no change notification is
        /// raised for it, so the view sees a new value only when it reads the property again.
        /// </summary>
        public bool ShouldShowSnowFlakes
        {
            get
            {
                return _snowFlakeService.ShouldShowSnowFlakes();
            }
        }

        /// <summary>
        /// Builds a fresh list each time and assigns it once, so the view gets a single change
        /// notification.
        /// </summary>
        private void InitializeTableViewList()
        {
            // A new list is built rather than clearing Items, so the list the view already holds
            // stays untouched until the swap at the end.
            var items = new List<NewsViewItem>();

            // campaign news entries

            bool isFiftyYearsOfBigMac = _campainService.FiftyYearsOfBigMacTime();
            // Each campaign check adds at most one entry, and entries follow the order of these
            // checks.
            if (isFiftyYearsOfBigMac)
            {
                // Android uses a different button text and colour from other platforms; the same
                // pattern repeats below.
                items.Add(new NewsViewItem
                {
                    Title = NMResources.GetString("NewsFiftyYearsBicMacFirstTitle"),
                    SubTitle = NMResources.GetString("NewsFiftyYearsBicMacSubTitle"),
                    ButtonTitle = (_deviceInfoService.Platform == NMPlatform.Droid) ? NMResources.GetString("NewsFiftyYearsBicMacButtonTitle") : NMResources.GetString("NewsFiftyYearsBicMacButtonTitleIOS"),
                    Date = new System.DateTime(2016, 12, 31),
                    ColorHex = (_deviceInfoService.Platform == NMPlatform.Droid) ? 0x1AA5CB : 0x274E37,
                    Url = _backendUrlService.NewsFiftyYearsOfBicMacUrl,
                    Image = new ImageResource{ResourceName = "img_news_50_jahren"},
                    NewsDetailsCommand = new MvxCommand(() =>
                    {
                        // The lambda reads the URL property when tapped, not when the item is
                        // built, so it passes whatever the backend URL service returns at that
                        // moment.
                        ShowViewModel<NewsDetailsViewModel>(new { url = _backendUrlService.NewsFiftyYearsOfBicMacUrl });
                    })
                });
            }

            // The checks are independent, so several campaigns can be active together; for
            // example, if only this check and the deal check return true, the list holds three
            // items: this entry, the deal entry and the points entry.
            bool isMcFirstTime = _campainService.IsMcFirstTime();
            if (isMcFirstTime)
            {
                items.Add(new NewsViewItem
                {
                    Title = NMResources.GetString("NewsMcFirstTitle"),
                    SubTitle = NMResources.GetString("NewsMcFirstSubTitle"),
                    ButtonTitle = (_deviceInfoService.Platform == NMPlatform.Droid) ? NMResources.GetString("NewsMcFirstButtonTitle") : NMResources.GetString("NewsMcFirstButtonTitleIOS"),
                    Date = new System.DateTime(2016, 12, 31),
                    ColorHex = (_deviceInfoService.Platform == NMPlatform.Droid) ? 0x1AA5CB : 0x274E37,
                    Url = _backendUrlService.NewsMcFirstUrl,
                    Image = new ImageResource { ResourceName = "imgNewsMcfirst" },
                    NewsDetailsCommand = new MvxCommand(() =>
                    {
                        ShowViewModel<NewsDetailsViewModel>(new { url = _backendUrlService.NewsMcFirstUrl });
                    })
                });
            }

            bool isMcDealTime = _campainService.IsMcDealTime();
            if (isMcDealTime)
            {
                items.Add(new NewsViewItem
                {
                    Title = NMResources.GetString("NewsMcDealTitle"),
                    SubTitle = NMResources.GetString("NewsMcDealSubTitle"),
                    ButtonTitle = (_deviceInfoService.Platform == NMPlatform.Droid) ? NMResources.GetString("NewsMcDealButtonTitle") : NMResources.GetString("NewsMcDealButtonTitleIOS"),
                    Date = new System.DateTime(2016, 12, 31),
                    ColorHex = (_deviceInfoService.Platform == NMPlatform.Droid) ? 0x1AA5CB : 0x274E37,
                    Url = _backendUrlService.NewsMcDealUrl,
                    Image = new ImageResource { ResourceName = "img_news_mcdeal" },
                    NewsDetailsCommand = new MvxCommand(() =>
                    {
                        ShowViewModel<NewsDetailsViewModel>(new { url = _backendUrlService.NewsMcDealUrl });
                    })
                });
            }

            bool isSuperCombiTime = _campainService.IsSuperCombiTime();
            if (isSuperCombiTime)
            {
                // Url points to the bonus book page, but the command opens the SuperCombi URL; the
                // tap target is the command.
                items.Add(new NewsViewItem
                {
                    Title = NMResources.GetString("NewsSuperCombiTitle"),
                    SubTitle = NMResources.GetString("NewsSuperCombiSubTitle"),
                    ButtonTitle = (_deviceInfoService.Platform == NMPlatform.Droid) ? NMResources.GetString("NewsSuperCombiButtonTitle") : NMResources.GetString("NewsSuperCombiButtonTitleIOS"),
                    Date = new System.DateTime(2016, 12, 31),
                    ColorHex = (_deviceInfoService.Platform == NMPlatform.Droid) ? 0x1AA5CB : 0x274E37,
                    Url = _backendUrlService.NewsYourNewBonusBookUrl,
                    Image = new ImageResource { ResourceName = "img_news_food3" },
                    NewsDetailsCommand = new MvxCommand(() =>
                    {
                        // The details screen gets the SuperCombi URL, not the bonus book URL
                        // stored in Url above.
                        ShowViewModel<NewsDetailsViewModel>(new { url = _backendUrlService.NewsSuperCombiUrl });
                    })
                });
            }

            bool isHungryNewsTime = _campainService.IsHungryNewsTime();
            if (isHungryNewsTime)
            {
                // As above, Url and the command URL differ; the command decides where the details
                // go.
                items.Add(new NewsViewItem
                {
                    Title = NMResources.GetString("NewsHungryTitle"),
                    SubTitle = NMResources.GetString("NewsHungrySubTitle"),
                    ButtonTitle = (_deviceInfoService.Platform == NMPlatform.Droid) ? NMResources.GetString("NewsHungryButtonTitle") : NMResources.GetString("NewsHungryButtonTitleIOS"),
                    Date = new System.DateTime(2016, 12, 31),
                    ColorHex = (_deviceInfoService.Platform == NMPlatform.Droid) ? 0x1AA5CB : 0x274E37,
                    Url = _backendUrlService.NewsYourNewBonusBookUrl,
                    Image = new ImageResource { ResourceName = "img_news_royals1" },
                    NewsDetailsCommand = new MvxCommand(() =>
                    {
                        // The details screen gets the Hungry URL, not the bonus book URL stored in
                        // Url above.
                        ShowViewModel<NewsDetailsViewModel>(new { url = _backendUrlService.NewsHungryUrl });
                    })
                });
            }

            // Always added last, so the list is never empty.
            items.Add(new NewsViewItem
            {
                Title = NMResources.GetString("News1Title"),
                SubTitle = NMResources.GetString("News1SubTitle"),
                ButtonTitle = (_deviceInfoService.Platform == NMPlatform.Droid) ? NMResources.GetString("News1ButtonTitle") : NMResources.GetString("News1ButtonTitleIOS"),
                Date = new System.DateTime(2016, 12, 31),
                ColorHex = 0x1AA5CB,
                Url = _backendUrlService.PointsOverviewUrl,
                Image = new ImageResource { ResourceName = "img_news_food" },
                NewsDetailsCommand = new MvxCommand(() =>
                {
                    // The points entry opens the same URL it stores in Url, and its colour value
                    // is the same on every platform, unlike the campaign entries.
                    ShowViewModel<NewsDetailsViewModel>(new { url = _backendUrlService.PointsOverviewUrl });
                })
            });

            // Assigned through the property so the bound list refreshes.
            Items = items;
        }
        #endregion

        #region Constructor
        private readonly IAdventCalendarService _christmasTimeService;
        private readonly INMDeviceInfoService _deviceInfoService;
        /// <summary>
        /// URLs are read from this service both when an item is built and again when its command
        /// runs.
        /// </summary>
        private readonly IBackendUrlService _backendUrlService;
        private readonly INMUrlHelperService _urlHelperService;
        /// <summary>
        /// Queried once per campaign on every list build, so each rebuild reflects the service's
        /// current answers.
        /// </summary>
        private readonly ICampainService _campainService;
        /// <summary>
        /// Read only by ShouldShowSnowFlakes.
        /// </summary>
        private readonly ISnowFlakeService _snowFlakeService;

        /// <summary>
        /// The base class receives only the exception reporting and customer process services; the
        /// others are stored in the fields above.
        /// </summary>
        public NewsViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, IAdventCalendarService christmasTimeService, INMDeviceInfoService deviceInfoService, IBackendUrlService backendUrlService, INMUrlHelperService urlHelperService, ICampainService campainService, ISnowFlakeService snowFlakeService)
            : base(exceptionReportingService, customerProcessService)
        {
            _christmasTimeService = christmasTimeService;
            _deviceInfoService = deviceInfoService;
            _backendUrlService = backendUrlService;
            _urlHelperService = urlHelperService;
            _campainService = campainService;
            _snowFlakeService = snowFlakeService;
        }
        #endregion
    }
}
