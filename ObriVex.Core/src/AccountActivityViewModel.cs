/*
 * Loads the customer's loyalty-points history when the view model starts and turns it into
 * AccountActivityViewItem rows for binding. Start awaits LoadLoyalityPointsActivity, which fetches
 * the history into _loyaltyPointHistory and then calls InitializeTableViewList to build Items. Any
 * exception in either step is reported and the view model closes itself. The commands open the
 * card screen, close this screen, or open the FAQ page at the backend's account-help URL.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;

namespace ObriVex.Core
{
	public class AccountActivityViewModel : AbstractCustomerInfoViewModel
    {
        #region Constructors

        public AccountActivityViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ILoyalityAccountProcessService loyalityAccountProcessService, IBackendUrlService backendUrlService) : base(exceptionReportingService, customerProcessService)
        {
            _loyalityAccountProcessService = loyalityAccountProcessService;
            _backendUrlService = backendUrlService;
        }

        #endregion

        #region Local Fields

        private readonly IBackendUrlService _backendUrlService;
        private readonly ILoyalityAccountProcessService _loyalityAccountProcessService;
        private LoyaltyPointHistory _loyaltyPointHistory;
        private string _token;

        #endregion

        #region Properties

        private IList<AccountActivityViewItem> _items;
        public IList<AccountActivityViewItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                this.RaisePropertyChanged(() => Items);
            }
        }

        public override bool IsLoyaltyPointsViewInteractive
        {
            get
            {
                return true;
            }
        }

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

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() => {
                    Close(this);
                });
            }
        }

        public IMvxCommand ShowHelpCommand
        {
            get
            {
                return new MvxCommand(() => {
                    // The anonymous object's url property reaches FaqViewModel as a navigation
                    // parameter.
                    ShowViewModel<FaqViewModel>(new { url = _backendUrlService.FaqMyAccountUrl });
                });
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Start is async void, so it returns to its caller before the history arrives, and Items
        /// stays unset until the load finishes; base.Start runs first.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            await LoadLoyalityPointsActivity();
        }

        /// <summary>
        /// MvvmCross calls Init with the navigation parameters before Start; the token is only
        /// stored here.
        /// </summary>
        public void Init(string token)
        {
            _token = token;
        }

        private void InitializeTableViewList()
        {
            var items = new List<AccountActivityViewItem>();

            // Items is first replaced with an empty collection, which raises a change
            // notification, and is replaced again by the filled list at the end.
            Items = new ObservableCollection<AccountActivityViewItem>();

            // The expiring-points row, when present, is added before every activity row.
            // ExpiryPoints and ExpiryDate are read through .Value, which throws if either is null;
            // that throw is caught in LoadLoyalityPointsActivity, which reports it and closes the
            // screen.
            if (_loyaltyPointHistory.HasExpiringPoints)
            {
                var details = string.Format(NMResources.GetString("ExpiringPointsAccountActivityViewItem"), _loyaltyPointHistory.ExpiryPoints.Value, _loyaltyPointHistory.ExpiryDate.Value.ToDotNotation());

                ExpiringPointsAccountActivityViewItem expiredPointItem = new ExpiringPointsAccountActivityViewItem()
                {
                    Points = _loyaltyPointHistory.ExpiryPoints.Value,
                };

                // On Android the formatted expiry text goes into Details, and Date is set to the
                // default DateTime. On other platforms Date carries the local expiry date, and the
                // formatted text is not attached.
                if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Droid)
                {
                    expiredPointItem.Details = details;
                    expiredPointItem.Date = new DateTime();
                }
                else
                {
                    expiredPointItem.Date = _loyaltyPointHistory.ExpiryDate.Value.ToLocalTime();
                }

                items.Add(expiredPointItem);
            }

            // Activity rows keep the order the service returned. An activity without an Address
            // gets null Details, so its HasMoreDetails is false.
            foreach (var item in _loyaltyPointHistory.LoyaltyPointActivities)
            {
                items.Add(new AccountActivityViewItem()
                    {
                        Points = item.Points,
                        Date = item.DateTime.ToLocalTime(),
                        Details = item.Address?.FullAddress
                    }
                );
            }
            Items = items;
        }

        private async Task LoadLoyalityPointsActivity()
        {
            // Failures from the fetch or from building the list both land in this catch.
            try
            {
                _loyaltyPointHistory = await _loyalityAccountProcessService.GetLoyalityPointsHistory();
                InitializeTableViewList();
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e, true);
                Close(this);
            }
        }

        #endregion
    }
}
