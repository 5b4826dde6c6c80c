/*
 * Calls the backend's loyalty card endpoints with a session token and turns failed HTTP responses
 * into typed exceptions. Both methods follow the same pattern. A 500 or 503 status becomes
 * ServiceNotAvailableException. Any other failure reads a BackendResponseError from the body,
 * passes it to ThrowIfErrorIsNull, and maps its ErrorCode to an exception. AddCard returns nothing
 * on success, while the history call deserializes the success body.
 */
using QuasaDex.Network.Core;
using System.Net;
using System.Net.Http;
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public class LoyalityAccountBackendService : AbstractBackendService, ILoyalityAccountBackendService
	{
		private readonly IBackendService _backendService;
		private readonly IBackendUrlService _backendUrlService;

		public LoyalityAccountBackendService(IBackendService backendService, IBackendUrlService backendUrlService)
		{
			_backendService = backendService;
			_backendUrlService = backendUrlService;
		}

		public async Task AddCard(Token token, LoyalityCard loyalityCard)
		{
			// The card is sent as a JSON body, and its UniqueName is what the card-specific
			// exceptions carry.
			string json = await loyalityCard.ToJson();
			Uri url = _backendUrlService.GetLoyalityCardUrl();

			HttpResponseMessage request = await _backendService.PostJsonStringAsync(url, json, token).ConfigureAwait(false);

			if (!request.IsSuccessStatusCode)
			{
				switch (request.StatusCode)
				{
					case HttpStatusCode.InternalServerError:
					case HttpStatusCode.ServiceUnavailable:
						throw new ServiceNotAvailableException();
					default:
						var error = await request.Content.FromJsonToObject<BackendResponseError>();
						ThrowIfErrorIsNull(error);
						switch (error.ErrorCode)
						{
							// Here InvalidRequest is read as a bad card number, whereas the
							// history call maps the same code to ServiceNotAvailableException.
							case ErrorCode.InvalidRequest:
							case ErrorCode.LoyaltyCardNumberInvalid:
								throw new InvalidLoyaltyCardNumberException(loyalityCard.UniqueName);
							case ErrorCode.LimitReached:
								throw new CardsLimitReachedException();
							case ErrorCode.AlreadyRegisteredLoyaltyCard:
								throw new LoyalityCardAlreadyRegisteredException(loyalityCard.UniqueName);
							case ErrorCode.InternalError:
								throw new ServiceNotAvailableException();
							case ErrorCode.YearlyLimitReached:
								throw new YearlyLimitReachedException();
							default:
								throw new UnexpectedBackendException();
						}
				}
			}
		}

		public async Task<LoyaltyPointHistory> GetLoyalityPointsHistory(Token token)
		{
			Uri url = _backendUrlService.GetLoyalityCardActivityUrl();
			HttpResponseMessage request = await _backendService.GetAsync(url, token);
			if (!request.IsSuccessStatusCode)
			{
				switch (request.StatusCode)
				{
					case HttpStatusCode.InternalServerError:
					case HttpStatusCode.ServiceUnavailable:
						throw new ServiceNotAvailableException();
					default:
						var error = await request.Content.FromJsonToObject<BackendResponseError>();
						ThrowIfErrorIsNull(error);
						switch (error.ErrorCode)
						{
							case ErrorCode.CustomerNotFound:
								throw new CustomerNotFoundException();
							case ErrorCode.InvalidRequest:
							case ErrorCode.InternalError:
								throw new ServiceNotAvailableException();
							default:
								throw new UnexpectedBackendException();
						}
				}
			}
			// Reached only on a success status, because every failure branch above throws.
			return await request.Content.FromJsonToObject<LoyaltyPointHistory>();
		}
	}
}
