/*
 * Card-entry screen built on the shared card-adding logic. HasPlasticCard selects the header,
 * label and button texts, and an error also shows an info alert. With a plastic card, submit runs
 * the inherited submit command; without one, it opens the scan screen. On Android this screen is
 * closed in both cases. Init receives hasPlasticCard as a navigation parameter.
 */
using System.Linq.Expressions;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ObriVex.Core
{
    public class NewCardViewModel : AbstractCardAddingViewModel
    {
        private readonly INMAlertService _alertService;
        private readonly INMDeviceInfoService _deviceInfoService;
        
        public NewCardViewModel(
			ILoyalityAccountProcessService loyalityAccountProcessService,
			IExceptionReportingService exceptionReportingServices,
			INMAlertService alertService,
			INMDeviceInfoService deviceInfoService) 
			: base(loyalityAccountProcessService, exceptionReportingServices)
        {
			_alertService = alertService;
			_deviceInfoService = deviceInfoService;
        }
        
		public override bool HasError {
			get { return base.HasError; }
			set
			{
				// The base setter runs first, raising the notification and scheduling the reset;
				// the reset's false then passes through here without an alert.
				base.HasError = value;

				if(HasError){
					_alertService.ShowInfoAlert(
						NMResources.GetString("NewCardViewErrorTitle"),
						NMResources.GetString("NewCardViewErrorMessage"));
				}
			}
		}

        /// <summary>
        /// Backing field separate from the base one; base code reads HasPlasticCard through this
        /// virtual override, so it sees this value.
        /// </summary>
        private bool _hasPlasticCard;
        public override bool HasPlasticCard
        {
			get => _hasPlasticCard; 
			set
			{
				_hasPlasticCard = value;

                // Every display string below depends on HasPlasticCard, so each gets its own
                // notification.
                RaisePropertyChanged(() => HasPlasticCard);
                RaisePropertyChanged(() => HeaderLabelDisplayString);
                RaisePropertyChanged(() => OrLabelDisplayString);
                RaisePropertyChanged(() => ScanCardButtonDisplayString);
                RaisePropertyChanged(() => NewCardButtonDisplayString);
            }
        }

		public string HeaderLabelDisplayString
		{
			get
			{
				if(HasPlasticCard){
					return NMResources.GetString("NewCardViewHeaderLabelText");
				}
				return NMResources.GetString("NewCardViewHeaderLabelTextReplace");
			}
		}

		public string OrLabelDisplayString
		{
			get
			{
				if(HasPlasticCard){
					return NMResources.GetString("NewCardViewCardNumberTextField");
				}
				// Without a plastic card the or-label and scan button texts are empty strings.
				return "";
			}
		}

		public string ScanCardButtonDisplayString
		{
			get
			{
				if(HasPlasticCard){
					return NMResources.GetString("NewCardViewScanCardButtonText");
				}
				return "";
			}
		}

		public string NewCardButtonDisplayString
		{
			get
			{
				if(HasPlasticCard){
					return NMResources.GetString("CommonNext");
				}
				return NMResources.GetString("NewCardViewAddCardButtonText");
			}
		}
        
		public IMvxCommand ScanCardNumberCommand
        {
            get => new MvxCommand(() =>
            {
				ShowViewModel<ScanCardViewModel>(new { hasPlasticCard = HasPlasticCard });
            }); 
        }

		public IMvxCommand SubmitCommand
        {
            get => new MvxCommand(() =>
            {
                if(HasPlasticCard)
                {
					// Uses the inherited command, so its can-execute rule and error handling apply
					// here too.
					SubmitCardNumberCommand?.Execute();
                }
                else
                {
					// Without a plastic card the number is not submitted here; the scan screen
					// gets the same flag.
					ShowViewModel<ScanCardViewModel>(new { hasPlasticCard = HasPlasticCard });
                }

                // Runs after either branch, so on Droid this screen closes whether it submitted or
                // navigated.
                if(this._deviceInfoService.Platform == NMPlatform.Droid)
                {
                    this.Close(this);
                }
                
            });
        }

		/// <summary>
		/// Receives the hasPlasticCard navigation parameter, e.g. ReplaceCardConfirmationViewModel
		/// passes true.
		/// </summary>
		public void Init(bool hasPlasticCard)
        {
			HasPlasticCard = hasPlasticCard;
        }
    }
}
