using System;
using System.Runtime.CompilerServices;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace ObriVex.Core
{
	// Base of the screens that show customer data: loads the customer on Start and again after
	// each synchronization.
	public abstract class AbstractCustomerInfoViewModel : LUViewModel
	{
		protected readonly IExceptionReportingService _exceptionReportingService;
		protected readonly ICustomerProcessService _customerProcessService;
		private Customer _customer;
		private MvxSubscriptionToken _synchronizationCompletedToken;

		protected AbstractCustomerInfoViewModel(IExceptionReportingService exceptionReportingService, ICustomerProcessService customerProcessService)
		{
			_exceptionReportingService = exceptionReportingService;
			_customerProcessService = customerProcessService;
		}

		#region Properties

		public IExceptionReportingService ExceptionReportingService
		{
			get { return _exceptionReportingService; }
		}

		public Customer Customer
		{
			get { return _customer; }
			private set
			{
				_customer = value;
				RaisePropertyChanged(() => Customer);
				RaisePropertyChanged(() => DigitalCardNumber);
			}
		}

		public virtual bool IsLoyaltyPointsViewInteractive
		{
			get { return false; }
		}

		public virtual bool ShouldFetchCustomerData
		{
			get { return true; }
		}

		// Read by the platform's service-unavailable screen; ServiceNotAvailableViewModel supplies them.
		public virtual bool IsAppUnavailableTime
		{
			get { return false; }
		}

		public virtual bool IsNewAppTime
		{
			get { return false; }
		}

		// The customer's active digital card
		public virtual string DigitalCardNumber
		{
			get { return Customer?.DigitalCard?.UniqueName; }
		}

		#endregion

		public override void Start()
		{
			base.Start();

			if (ShouldFetchCustomerData)
			{
				// The token is kept in a field because the messenger holds subscriptions weakly.
				_synchronizationCompletedToken = Mvx.Resolve<IMvxMessenger>().Subscribe<SynchronizationCompletedMessage>(_ =>
				{
					UpdateCustomerInfo();
					OnCustomerDataRefreshed();
				});
				UpdateCustomerInfo();
			}
		}

		// Failures are logged only; the screen keeps its previous customer.
		protected async void UpdateCustomerInfo()
		{
			try
			{
				Customer = await _customerProcessService.FetchCustomerData();
				OnCustomerInfoUpdated();
			}
			catch (Exception exception)
			{
				ReportException(exception, false);
			}
		}

		protected virtual void OnCustomerInfoUpdated()
		{
		}

		// Called after each synchronization, which has already refreshed the cached customer; the
		// screen's own customer is updated before it.
		protected virtual void OnCustomerDataRefreshed()
		{
		}

		protected void ReportException(Exception exception, bool showAlert = true, [CallerMemberName] string memberName = "")
		{
			_exceptionReportingService.ReportException(exception, showAlert, memberName);
		}
	}
}
