/*
 * Customer account data with status, address and loyalty cards. DigitalCard and PlasticCard pick
 * the active virtual or non-virtual card from LoyaltyCards, and both opt-in flags read and write
 * the inherited _userPreferences instead of fields of their own.
 */
namespace ObriVex.Core
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class Customer : Account
	{
		public String Id { get; set; }

		public CustomerStatus CustomerStatus { get; set; }

		public Address Address { get; set; }

		public IList<LoyalityCard> LoyaltyCards { get; set; }

		/// <summary>
		/// Excluded from JSON because it is derived from LoyaltyCards on every read.
		/// </summary>
		[JsonIgnore] 
		public LoyalityCard DigitalCard { get { return GetActiveCard(true); } }

		[JsonIgnore] 
		public LoyalityCard PlasticCard { get { return GetActiveCard(false); } }

		public bool GeneralOptin 
		{
			get 
			{ 
				return _userPreferences.GeneralOptin;
			}

			set
			{
				_userPreferences.GeneralOptin = value;
			}
		}

		public bool PromotionOptin 
		{
			get 
			{ 
				return _userPreferences.PromotionsOptin;
			}

			set
			{
				_userPreferences.PromotionsOptin = value;
			}
		}

		public override string ToString() 
		{
			return string.Format("[Customer: CustomerStatus={0}, Address={1}, LoyaltyCards={2}] Account {3}", CustomerStatus, Address, LoyaltyCards, base.ToString());
		}

		/// <summary>
		/// Gets the current loyalty card that is virtual (true) / real (false)
		/// </summary>
		/// <returns>The current loyality card.</returns>
		private LoyalityCard GetActiveCard(bool virtualCard)
		{
			// Without a card list both card properties return null instead of throwing.
			if (LoyaltyCards == null)
			{
				return null;
			}

			return LoyaltyCards.GetActiveCard(virtualCard);
		}
    }
}
