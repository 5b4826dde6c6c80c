/*
 * Base view model for a paged deals screen. It holds a list of page items and a selected index,
 * and derives the previous and next flags from both. Each setter also raises the derived
 * properties that read its field, so bound views refresh. When customer info updates, a subclass
 * rebuilds the pages through InitializePages, then the stored notification setting is read, which
 * picks the alert text. The commands step through pages within bounds or open the help, settings
 * and top-rewards info screens.
 */
using System;
using QuasaDex.Network.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using QuasaDex.Notifications.Firebase.Core;

namespace ObriVex.Core {
    public abstract class AbstractDealsViewModel : AbstractCustomerInfoViewModel {
        private readonly IPushNotificationService _pushNotificationService;
        private readonly ITopRewardProcessService _topRewardProcessService;
        private INotificationSettingsService _notificationSettingsService;
        private bool _pushNotificationEnabled;
        private int _selectedPageIndex;
        private int _productCount;
        /// <summary>
        /// Starts non-null, and the constructor adds one item, so the Pages and HasPages reads have
        /// content before any subclass fills it.
        /// </summary>
        private IList<DealsPageViewItem> _pages = new List<DealsPageViewItem>();

        protected AbstractDealsViewModel(IExceptionReportingService exceptionReportingService,
                               ICustomerProcessService customerProcessService,
                               IPushNotificationService pushNotificationService,
                               INotificationSettingsService notificationSettingsService) : base(exceptionReportingService, customerProcessService) {
            _pushNotificationService = pushNotificationService;
            _notificationSettingsService = notificationSettingsService;

            // With this single empty item, HasPages is true and, at index 0, both HasPreviousPage
            // and HasNextPage are false until InitializePages runs.
            _pages.Add(new DealsPageViewItem());
        }

        /// <summary>
        /// Called from OnCustomerInfoUpdated after the base handler, so it runs again on every
        /// customer info update.
        /// </summary>
        protected abstract void InitializePages();

        public int ProductCount {
            get { return _productCount; }
            // TopRewardsProductsAvailable is raised too because it is computed from this count;
            // setting 0 then 3 flips it from false to true.
            set {
                _productCount = value;
                RaisePropertyChanged(() => ProductCount);
                RaisePropertyChanged(() => TopRewardsProductsAvailable);
            }
        }

        public bool TopRewardsProductsAvailable {
            get {
                return _productCount > 0;
            }
        }

        public bool HasPages {
            get { return Pages != null && Pages.Count > 0; }
        }

        public IList<DealsPageViewItem> Pages {
            get { return _pages; }
            // Only the page count flags are raised; SelectedPageIndex keeps its value when the
            // list is replaced.
            set {
                _pages = value;
                RaisePropertyChanged(() => Pages);
                RaisePropertyChanged(() => HasPreviousPage);
                RaisePropertyChanged(() => HasNextPage);
                RaisePropertyChanged(() => HasPages);
            }
        }

        public int SelectedPageIndex {
            get { return _selectedPageIndex; }
            // The value is not bounded here; the page commands check HasPreviousPage or
            // HasNextPage before moving, which keeps it within 0 to Count - 1.
            set {
                _selectedPageIndex = value;
                RaisePropertyChanged(() => SelectedPageIndex);
                RaisePropertyChanged(() => HasPreviousPage);
                RaisePropertyChanged(() => HasNextPage);
            }
        }

        public bool PushNotificationEnabled {
            get {
                return _pushNotificationEnabled;
            }
            // Alert is raised as well because its text is chosen from this flag.
            set {
                _pushNotificationEnabled = value;
                RaisePropertyChanged(() => PushNotificationEnabled);
                RaisePropertyChanged(() => Alert);
            }
        }

        /// <summary>
        /// Picks between two resource strings on the notification flag; subclasses may override the
        /// choice.
        /// </summary>
        public virtual string Alert {
            get {
                if (PushNotificationEnabled) {
                    return NMResources.GetString("DealsViewNoDealsAlertLabelText");
                } else {
                    return NMResources.GetString("DealsViewNoDealsOrPushNotificationAlertLabelText");
                }
            }
        }

        public bool HasPreviousPage {
            get {
                return Pages != null && Pages.Count > 0 && SelectedPageIndex > 0;
            }
        }

        public bool HasNextPage {
            get {
                // With 3 pages, index 1 gives 1 < 2, true; index 2 gives 2 < 2, false, so the last
                // page has no next page.
                return Pages != null && Pages.Count > 0 && SelectedPageIndex < Pages.Count - 1;
            }
        }

        /// <summary>
        /// Each read of the property builds a new command, and each command re-checks the flag at
        /// execution time.
        /// </summary>
        public IMvxCommand PreviousPageCommand => new MvxCommand(() => {
            if (HasPreviousPage) {
                SelectedPageIndex--;
            }
        });

        public IMvxCommand NextPageCommand => new MvxCommand(() => {
            if (HasNextPage) {
                SelectedPageIndex++;
            }
        });

        public IMvxCommand InfoCommand => new MvxCommand(() => {
           // The anonymous object is passed as navigation parameters, so HelpViewModel receives
           // isDealInfo set to true.
           ShowViewModel<HelpViewModel>(new { isDealInfo = true });
        });

        public IMvxCommand SettingsCommand => new MvxCommand(() => {
            ShowViewModel<SettingsViewModel>();
        });

        public IMvxCommand CloseCommand => new MvxCommand(() => {
            Close(this);
        });

        public IMvxCommand PlaystationRewardInfoCommand => new MvxCommand(() => {
            ShowViewModel<TopRewardsInfoViewModel>();
        });

        /// <summary>
        /// Runs the base handler, then rebuilds pages, then reads the setting; a failing read is
        /// reported and leaves PushNotificationEnabled and Alert unchanged.
        /// </summary>
        protected override async void OnCustomerInfoUpdated() {
            base.OnCustomerInfoUpdated();
            InitializePages();

            try {
                PushNotificationEnabled = _notificationSettingsService.NotificationsEnabled;
            } catch (Exception e) {
                e.ReportException();
            }
        }
    }
}
