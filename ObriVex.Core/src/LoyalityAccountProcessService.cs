/*
 * Runs loyalty account actions under a session token and keeps the cached customer current after a
 * card is added. AddCard sends the card through the backend service and then forces a customer
 * refresh. GetLoyalityPointsHistory passes the backend result straight through.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public class LoyalityAccountProcessService : ILoyalityAccountProcessService
	{
		private readonly ISessionProcessService _sessionProcessService;
		private readonly ILoyalityAccountBackendService _loyalityAccountBackendService;
		private readonly ICustomerProcessService _customerProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;

		public LoyalityAccountProcessService(ISessionProcessService sessionProcessService, ILoyalityAccountBackendService loyalityAccountBackendService, ICustomerProcessService customerProcessService, IExceptionReportingService exceptionReportingService)
		{
			_sessionProcessService = sessionProcessService;
			_loyalityAccountBackendService = loyalityAccountBackendService;
			_customerProcessService = customerProcessService;
			_exceptionReportingService = exceptionReportingService;
		}

		public async Task AddCard(LoyalityCard loyalityCard)
		{
			// Backend failures here, such as a rejected or already registered card, propagate to
			// the caller before any refresh is tried.
			await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			{
				await _loyalityAccountBackendService.AddCard(token, loyalityCard).ConfigureAwait(false);
			}, false)
			                                                  .ConfigureAwait(false);

			// A failed refresh is reported rather than thrown. The caller therefore sees success
			// once the card is accepted, even if the cached customer and stored cards were not
			// updated.
			try
			{
				await _customerProcessService.FetchCustomerData(true).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex, true);
			}
		}

		public async Task<LoyaltyPointHistory> GetLoyalityPointsHistory()
		{
			return await _sessionProcessService.InvokeWithSessionToken(async (token) =>
			                                                           	{
			                                                           		return await _loyalityAccountBackendService.GetLoyalityPointsHistory(token).ConfigureAwait(false);
			                                                           	}, false)
			                                  .ConfigureAwait(false);
		}
	}
}
