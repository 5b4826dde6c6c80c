/*
 * Three quick action targets: card, rewards and coupons.
 */
namespace ObriVex.Core
{
	public enum QuickActionType
	{
		Card,
		Rewards,
		Coupons
	}
}
