/*
 * Scan screen on the shared card-adding logic. The overrides of HasPlasticCard and HasError keep
 * the base storage and behaviour and also notify the title and error texts derived from them. Init
 * takes hasPlasticCard from navigation, and Start clears any error.
 */
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
	public class ScanCardViewModel : AbstractCardAddingViewModel
    {
        public ScanCardViewModel(
			ILoyalityAccountProcessService loyalityAccountProcessService,
			IExceptionReportingService exceptionReportingServices) 
			: base(loyalityAccountProcessService, exceptionReportingServices)
        {
        }

        public override bool HasPlasticCard
        {
			get => base.HasPlasticCard; 
			set{
				base.HasPlasticCard = value;

				RaisePropertyChanged(() => TitleDisplayString);
			}
		}

        public override bool HasError
        {
			get => base.HasError; 
			set{
				base.HasError = value;

				RaisePropertyChanged(() => ErrorDisplayString);
			}
        }

		public string TitleDisplayString
		{
			get
			{
				if(HasPlasticCard)
				{
					return NMResources.GetString("ScanCardViewTitle1LabelText");
				}
				return NMResources.GetString("ScanCardViewTitle2LabelText");
			}
		}

		public string ErrorDisplayString
		{
			get
			{
				if(HasError)
				{
					return NMResources.GetString("ScanCardViewErrorLabel");
				}
				return "";
			}
		}
        
		public void Init(bool hasPlasticCard)
        {
			HasPlasticCard = hasPlasticCard;
        }

		public IMvxCommand CloseCommand
		{
			get => new MvxCommand(() => 
            {
				Close(this);
			});
		}

        public override void Start()
        {
            base.Start();
            // Goes through the override, so ErrorDisplayString is notified again; false schedules
            // no reset in the base setter.
            HasError = false;
        }
    }
}
