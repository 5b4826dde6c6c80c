/*
 * Builds the coupon pages of the deals screen from the current customer's coupons and, on the
 * Droid platform, shows a one-time push-notification prompt when the view model starts.
 * InitializePages overrides a base hook and maps each Coupon into a DealsPageViewItem with
 * converted color, image URI, the shared InfoCommand and a localized validity line. The prompt
 * flag is kept in the user preferences service, not in this object.
 */
namespace ObriVex.Core
{
    using System;
    using System.Collections.Generic;
    using QuasaDex.Misc.Core;
    using QuasaDex.Misc.Core.Device;
    using QuasaDex.Resources.Core;

    public class CouponsViewModel : AbstractDealsViewModel
    {
        private readonly IColorConverterService _colorConverterService;
        private readonly IUserPreferencesService _userPreferencesService;
        private readonly INMDeviceInfoService _deviceInfoService;
        private readonly INotificationSettingsService _notificationSettingsService;
        private string _token;

        public CouponsViewModel(
            IExceptionReportingService exceptionReportingService,
            ICustomerProcessService customerProcessService,
            IColorConverterService colorConverterService,
            IPushNotificationService pushNotificationService,
            INotificationSettingsService notificationSettingsService,
            IUserPreferencesService userPreferencesService,
            INMDeviceInfoService deviceInfoService) : base(exceptionReportingService, customerProcessService, pushNotificationService, notificationSettingsService)
        {
            _colorConverterService = colorConverterService;
            _userPreferencesService = userPreferencesService;
            _deviceInfoService = deviceInfoService;
            _notificationSettingsService = notificationSettingsService;
        }

        public Boolean PushNotificationsPopupShown
        {
            get
            {
                // Counts as shown when either the stored flag is set or notification settings are
                // to be hidden, so the prompt is skipped in both cases; the setter writes only the
                // stored flag.
                return _userPreferencesService.PushNotificationsPopupShown || _notificationSettingsService.ShouldHideNotificationsSettings;
            }

            set
            {
                _userPreferencesService.PushNotificationsPopupShown = value;
            }
        }

        public override void Start()
        {
            base.Start();

            // The flag is set before navigating, so a later Start, or any other reader of the
            // preference, skips the prompt.
            if (_deviceInfoService.Platform == NMPlatform.Droid && !PushNotificationsPopupShown)
            {
                PushNotificationsPopupShown = true;

                // The Coupons enum value is passed under the parameter name "selectedChildViewModelType".
                ShowViewModel<PushNotificationMotivationViewModel>(new
                {
                    selectedChildViewModelType = DealsHostViewModel.ChildViewModelType.Coupons,
                    notificationSettingsRequested = true
                });
            }
        }

        public void Init(string token)
        {
            _token = token;
        }

        protected override void InitializePages()
        {
            // A null Customer, CustomerStatus or Coupons list throws here; an empty list yields no
            // pages.
            SetCoupons(Customer.CustomerStatus.Coupons);
        }

        private void SetCoupons(IList<Coupon> coupons)
        {
            // A fresh list replaces Pages as a whole on every call instead of changing the old
            // one.
            var listOfDealsPages = new List<DealsPageViewItem>();

            foreach (var coupon in coupons)
            {
                listOfDealsPages.Add(new DealsPageViewItem
                {
                    Title = coupon.Name,
                    CouponDetails = coupon.Description,
                    ColorHex = _colorConverterService.ConvertFromHex(coupon.ColourCode).ARGB,
                    ImageUrl = new Uri(coupon.ImageUrl),
                    Command = InfoCommand,                    
                    Validation = string.Format(NMResources.GetString("DealsPageViewItemValidation"),
                    coupon.ValidTillDate.ToGermanDateOnlyStringWithLeadingZerosInLocalTime())
                });
            }

            Pages = listOfDealsPages;
        }
    }
}
