/*
 * Token-free counterparts of the loyalty backend calls: point history and adding cards.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface ILoyalityAccountProcessService
	{
		Task<LoyaltyPointHistory> GetLoyalityPointsHistory ();

		Task AddCard (LoyalityCard loyalityCard);
	}
}
