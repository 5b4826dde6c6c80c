/*
 * View model for the loyalty-card screen. Each time the view appears, it loads every card from the
 * data service, picks the active card for each kind and shows each card's UniqueName after a
 * resource label. HasPlasticCard is the shared switch. It chooses the footer text and the
 * plastic-card title, and it decides whether AddOrReplaceCardCommand opens the replace
 * confirmation or the new-card screen. Setters raise change notifications for the display strings
 * derived from them, so bindings refresh without the view polling. A failed load is reported, and
 * the values already shown stay as they were.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ObriVex.Core
{
    public class CardManagementViewModel : LUViewModel
    {
        private readonly ILoyalityCardDataService _loyalityCardDataService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private bool _hasPlasticCard;
        private string _digitalCardNumber;
        private string _plasticCardNumber;

        public CardManagementViewModel(ILoyalityCardDataService loyalityCardDataService, IExceptionReportingService exceptionReportingService)
        {
            _loyalityCardDataService = loyalityCardDataService;
            _exceptionReportingService = exceptionReportingService;
        }

        /// <summary>
        /// Raises notifications for FooterDisplayString and PlasticCardTitleDisplayString as well,
        /// because both are computed from this flag and would otherwise show stale text.
        /// </summary>
        public bool HasPlasticCard
        {
            get
            {
                return _hasPlasticCard;
            }
            set
            {
                _hasPlasticCard = value;
                RaisePropertyChanged("HasPlasticCard");
                RaisePropertyChanged(() => FooterDisplayString);
                RaisePropertyChanged(() => PlasticCardTitleDisplayString);
            }
        }

        /// <summary>
        /// Uses the starred label variant when no plastic card is present; otherwise it uses the
        /// plain label.
        /// </summary>
        public string PlasticCardTitleDisplayString
        {
            get
            {
                if (HasPlasticCard)
                {
                    return NMResources.GetString("CardManagementViewPlasticCardTitleLabelText");
                }
                return NMResources.GetString("CardManagementViewPlasticCardTitleLabelTextStarred");
            }
        }

        /// <summary>
        /// Label followed by the number. While DigitalCardNumber is still null, string
        /// concatenation treats null as empty, so only the label is shown.
        /// </summary>
        public string DigitalCardDisplayString
        {
            get
            {
                return NMResources.GetString("CardManagementViewDigitalCardNumberLabelText") + DigitalCardNumber;
            }
        }


        /// <summary>
        /// The setter also notifies DigitalCardDisplayString, since that string embeds this value.
        /// </summary>
        public string DigitalCardNumber
        {
            get
            {
                return _digitalCardNumber;
            }
            set
            {
                _digitalCardNumber = value;
                RaisePropertyChanged("DigitalCardNumber");
                RaisePropertyChanged(() => DigitalCardDisplayString);
            }
        }

        public string PlasticCardDisplayString
        {
            get
            {
                return NMResources.GetString("CardManagementViewPlasticCardNumberLabelText") + PlasticCardNumber;
            }
        }


        /// <summary>
        /// The setter also notifies PlasticCardDisplayString, which embeds this value.
        /// </summary>
        public string PlasticCardNumber
        {
            get
            {
                return _plasticCardNumber;
            }
            set
            {
                _plasticCardNumber = value;
                RaisePropertyChanged("PlasticCardNumber");
                RaisePropertyChanged(() => PlasticCardDisplayString);
            }
        }

        public string FooterDisplayString
        {
            get
            {
                if (HasPlasticCard)
                {
                    return NMResources.GetString("CardManagementView2FooterLabelText");
                }
                return NMResources.GetString("CardManagementView1FooterLabelText");
            }
        }

        /// <summary>
        /// A new command is built on each read. It passes the current HasPlasticCard to
        /// NewCardViewModel as the navigation parameter hasPlasticCard.
        /// </summary>
        public IMvxCommand AddCardCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<NewCardViewModel>(new { hasPlasticCard = HasPlasticCard });
                });
            }
        }

        public IMvxCommand ReplaceCardCommand
        {
            get
            {
                return new MvxCommand(OnReplaceCardClicked);
            }
        }

        private void OnReplaceCardClicked()
        {
            ShowViewModel<ReplaceCardConfirmationViewModel>();
        }

        /// <summary>
        /// Dispatches on HasPlasticCard: true runs the replace flow, false runs the add flow. The
        /// return keeps both from running.
        /// </summary>
        public IMvxCommand AddOrReplaceCardCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (HasPlasticCard)
                    {
                        ReplaceCardCommand.Execute();
                        return;
                    }
                    AddCardCommand.Execute();
                });
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Close(this);
                });
            }
        }

        /// <summary>
        /// Adds nothing to the base start. Card data is loaded in OnViewModelWillAppear instead, so
        /// it refreshes on every appearance.
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// async void because it overrides a void lifecycle method; a failure of All() is reported
        /// here and the card list is reloaded each time the view appears.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            // Stays null if All() throws, so the block below is skipped and the earlier card
            // numbers and flag are kept.
            IEnumerable<LoyalityCard> cards = null;
            try
            {
                cards = await _loyalityCardDataService.All();
            }
            catch (Exception exception)
            {
                _exceptionReportingService.ReportException(exception);
            }
            if (cards != null)
            {
                LoyalityCard digitalCard = cards.GetActiveCard(true);
                // With no card found for true, DigitalCardNumber is not cleared and keeps any
                // earlier value.
                if (digitalCard != null)
                {
                    DigitalCardNumber = digitalCard.UniqueName;
                }
				LoyalityCard plasticCard = cards.GetActiveCard(false);
				if (plasticCard != null)
				{
					PlasticCardNumber = plasticCard.UniqueName;
					// Setting the number before the flag means both display strings are current
					// when the footer and title notifications fire.
					HasPlasticCard = true;
				}
				else
				{
					// The plastic number is not cleared here, so a number from an earlier load
					// stays in PlasticCardNumber while the flag reads false.
					HasPlasticCard = false;
				}
            }
        }


    }
}
