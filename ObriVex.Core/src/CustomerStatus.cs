/*
 * Loyalty points balance plus the offered coupons and rewards; the coupons and rewards view models
 * build their pages from these two lists.
 */
namespace ObriVex.Core
{
    using System;
    using System.Collections.Generic;    

    /// <summary>
    /// Represents the Loyality Status of a customer
    /// </summary>
    public class CustomerStatus : LUModel
	{
		public Int32 LoyaltyPoints { get; set; }

		public IList<Coupon> Coupons { get; set; }

		public IList<Reward> Rewards { get; set; }

		public override String ToString()
		{
			return $"[CustomerStatus: LoaltyPoints={LoyaltyPoints}, Coupons={Coupons}, Rewards={Rewards}]";
		}
    }
}
