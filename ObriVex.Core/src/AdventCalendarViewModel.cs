/*
 * Backs the advent calendar screen. It picks the info texts by date and the button label by
 * platform, and routes the coupon button by platform. On iOS the coupon button goes through a
 * one-time push notification prompt, stored as a user preference. The prompt counts as already
 * shown when the notification settings service says those settings should be hidden. Commands are
 * rebuilt on every property read, and the date check runs again on every read.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Version;
using QuasaDex.Resources.Core;

namespace ObriVex.Core
{
  public class AdventCalendarViewModel : AbstractCustomerInfoViewModel
  {
    private readonly IAdventCalendarService _adventCalendarService;
    private readonly IUserPreferencesService _userPreferencesService;
    private readonly INotificationSettingsService _notificationSettingsService;

    public AdventCalendarViewModel(
      IExceptionReportingService exceptionReportingService,
      ICustomerProcessService customerProcessService,
      IAdventCalendarService adventCalendarService,
      IUserPreferencesService userPreferencesService, INotificationSettingsService notificationSettingsService)
      : base(exceptionReportingService, customerProcessService)
    {
      _adventCalendarService = adventCalendarService;
      _userPreferencesService = userPreferencesService;
      _notificationSettingsService = notificationSettingsService;
    }

    /// <summary>
    /// Reads as true if the preference is set or if notification settings are hidden, but writes
    /// only the preference, so reading back after setting false can still give true.
    /// </summary>
    public bool PushNotificationsPopupShown
    {
      get => _userPreferencesService.PushNotificationsPopupShown || _notificationSettingsService.ShouldHideNotificationsSettings;
      set => _userPreferencesService.PushNotificationsPopupShown = value;
    }

    public IMvxCommand CloseCommand => new MvxCommand(() => { Close(this); });

    /// <summary>
    /// On iOS the first tap shows the push motivation screen with the Coupons child type, and later
    /// taps open the deals host on Coupons directly. Other platforms open the coupons screen.
    /// </summary>
    public IMvxCommand CouponCommand => new MvxCommand(() =>
    {
      if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.iOS)
      {
        if (!PushNotificationsPopupShown)
        {
          // The flag is written before navigating so the motivation screen appears only once, even
          // if the user leaves it without acting.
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

    /// <summary>
    /// Uses local device time and is evaluated again on each read, so the info title and message
    /// switch as soon as the date check changes.
    /// </summary>
    public bool IsExtensionDate => _adventCalendarService.IsDateBetweenTheTwentyFifthAndTheThirtiesOfDecember(DateTime.Now);

    public string InfoTitle
    {
      get
      {
        if (IsExtensionDate)
        {
          return NMResources.GetString("AdventsCalendarViewModelInfoTitleExtensionDate");
        }
        return NMResources.GetString("AdventsCalendarViewModelInfoTitle");
      }
    }

    public string InfoMessage
    {
      get
      {
        if (IsExtensionDate)
        {
          return NMResources.GetString("AdventsCalendarViewModelInfoMessageExtensionDate");
        }
        return NMResources.GetString("AdventsCalendarViewModelInfoMessage");
      }
    }

    public string InfoButtonTitle
    {
      get
      {
        // Only Android gets the first label; iOS and every other platform get the iOS label.
        if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
        {
          return NMResources.GetString("AdventsCalendarViewModelInfoButtonTitle");
        }
        return NMResources.GetString("AdventsCalendarViewModelInfoButtonTitleIOS");
      }
    }
  }
}
