/*
 * Resolves a reward's checkout Uri and a product count by reward name.
 */
using System;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface ITopRewardProcessService
	{
		Task<Uri> GetRewardCheckoutUrl (Reward reward);

		Task<int> GetTopRewardProductCount (string rewardName);
	}
}
