/*
 * Hosts the coupons and rewards child views of the deals screen. Init records the selected child
 * and a token, and Start shows CouponsViewModel and then RewardsViewModel after the base start.
 * Setting the selection raises a property change so bound views can update; CardCommand navigates
 * to the card view.
 */
namespace ObriVex.Core
{
    using MvvmCross.Core;
    using MvvmCross.Core.ViewModels;

    public class DealsHostViewModel : AbstractCustomerInfoViewModel
    {
		/// <summary>
		/// CouponsViewModel passes Coupons as the selected child when it opens the notification
		/// prompt.
		/// </summary>
		public enum ChildViewModelType
        {
            Coupons,
            Rewards
        }

        private ChildViewModelType _selectedChildViewModelType;
        private string _token;

        public DealsHostViewModel(IExceptionReportingService exceptionReportingService,
                                  ICustomerProcessService customerProcessService) :
            base(exceptionReportingService, customerProcessService)
        {
        }

        public ChildViewModelType SelectedChildViewModelType
        {
            get
            {
                return _selectedChildViewModelType;
            }

            set
            {
                _selectedChildViewModelType = value;
                RaisePropertyChanged(() => SelectedChildViewModelType);
            }
        }

        public IMvxCommand CardCommand
        {
            get
            {
                // Each read of the property creates a new command instance.
                return new MvxCommand(() => ShowViewModel<CardViewModel>());
            }
        }

        public void Init(ChildViewModelType selectedChildViewModelType, string token)
        {
            SelectedChildViewModelType = selectedChildViewModelType;
            _token = token;
        }

        public override void Start()
        {
            base.Start();

            ShowViewModel<CouponsViewModel>();
            ShowViewModel<RewardsViewModel>();
        }
    }
}
