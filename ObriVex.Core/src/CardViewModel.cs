/*
 * Shows the customer's digital loyalty card number. Each time the view is about to appear,
 * OnViewModelWillAppear loads all stored cards, picks the active one and copies its UniqueName
 * into DigitalCardNumber, which notifies the bound view.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ObriVex.Core
{
    public class CardViewModel : AbstractCustomerInfoViewModel
    {
        #region Constructors

        public CardViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService, ILoyalityCardDataService loyalityCardDataService) : base(exceptionReportingService, customerProcessService)
        {
            _loyalityCardDataService = loyalityCardDataService;
        }

        #endregion

        #region Properties

        public override bool IsLoyaltyPointsViewInteractive
        {
            get
            {
                return true;
            }
        }

        private string _digitalCardNumber;
        public string DigitalCardNumber
        {
            get
            { 
                return _digitalCardNumber; 
            }
            set
            { 
                _digitalCardNumber = value;
                this.RaisePropertyChanged(() => DigitalCardNumber);
            }
        }

        /// <summary>
        /// A new command instance is built on each read of the property.
        /// </summary>
        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() => {
                    Close(this);
                });
            }
        }

        #endregion

        #region Local Fields

        private readonly ILoyalityCardDataService _loyalityCardDataService;

        #endregion

        #region Methods
        /// <summary>
        /// This method is async void, so the card number can arrive after the view has appeared. If
        /// no cards are returned or no active card is found, DigitalCardNumber keeps its previous
        /// value.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            var cards = await _loyalityCardDataService.All();

            if (cards != null)
            {
                // True asks GetActiveCard for the digital card.
                var card = cards.GetActiveCard(true);

                if (card != null)
                {
                    DigitalCardNumber = card.UniqueName;
                }
            }
        }
        #endregion
    }
}
