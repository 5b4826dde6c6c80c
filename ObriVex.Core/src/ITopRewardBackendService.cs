/*
 * Top reward backend calls: GetTransactionId needs a Token; checkout URL and product count
 * requests take customer and product strings only.
 */
using System.Threading.Tasks;
using System.Net.Http;
using QuasaDex.Network.Core;
using Newtonsoft.Json;

namespace ObriVex.Core
{
	public interface ITopRewardBackendService
	{
		Task<string> GetTransactionId (Token token, string rewardName);

        Task<TopRewardTransactionResponse> GetRewardCheckoutUrl (string transactionId, string customerId, string customerEmail, string rewardName);

        Task<TopRewardProductCountResponse> GetTopRewardProductCount (string product);
	}
}
