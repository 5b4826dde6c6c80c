/*
 * Loyalty card backend calls, each taking a Token: add a card, fetch point history.
 */
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Newtonsoft.Json;
using QuasaDex.Network.Core;

namespace ObriVex.Core
{
	public interface ILoyalityAccountBackendService
	{
		Task AddCard(Token token, LoyalityCard loyalityCard);

		Task<LoyaltyPointHistory> GetLoyalityPointsHistory (Token token);
	}
}
