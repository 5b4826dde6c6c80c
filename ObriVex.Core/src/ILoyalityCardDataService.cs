/*
 * Card store adding a synchronous DeleteAll to the generic async data operations.
 */
namespace ObriVex.Core
{
	public interface ILoyalityCardDataService : IDataService<LoyalityCard>
	{
		void DeleteAll();
	}
}
