/*
 * Serves as the base view model for outage screens. The campaign timing flags are answered by the
 * campaign service, and the digital card number is filled in once during Start. Start awaits the
 * card data service, takes its active card, stores that card's UniqueName and raises the change,
 * so until then the number reads null.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.File;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;


namespace ObriVex.Core
{
	/// <summary>
	/// Base for outage screens; subclasses supply the Description text.
	/// </summary>
	public abstract class ServiceNotAvailableViewModel : AbstractCustomerInfoViewModel
	{
		private readonly ILoyalityCardDataService _loyalityCardDataService;

		private readonly ICampainService _campainService;

		/// <summary>
		/// Only Start writes this field, and only when an active card is found.
		/// </summary>
		private string _digitalCardNumber;

		public abstract string Description { get; }

		public ServiceNotAvailableViewModel (IExceptionReportingService exceptionReportingService,
                                             ICustomerProcessService customerProcessService,
                                             ILoyalityCardDataService loyalityCardDataService,
		                                     ICampainService campainService) : base(exceptionReportingService, customerProcessService)
		{
			_loyalityCardDataService = loyalityCardDataService;
			_campainService = campainService;
		}

		public override bool IsAppUnavailableTime
		{
			// Both campaign flags are asked of the service on every read; nothing is cached here.
			get { return _campainService.IsAppUnavailableTime(); }
		}

		public override bool IsNewAppTime
		{
			get { return _campainService.IsNewAppTime(); }
		}

		public override string DigitalCardNumber
		{
			get { return _digitalCardNumber; }
		}

		// The card number comes from the locally stored cards, so it is there without the backend.
		public override async void Start()
		{
			base.Start();

			// If All() yields null, the null-conditional makes card null, so the number stays
			// unset and no change is raised.
			var card = (await _loyalityCardDataService.All())?.GetActiveCard(true);
			if (card != null)
			{
				_digitalCardNumber = card.UniqueName;
				// The value arrives after the await, after bindings may already have read null, so
				// the change must be raised for views to refresh.
				RaisePropertyChanged(() => DigitalCardNumber);
			}
		}

	}
}
