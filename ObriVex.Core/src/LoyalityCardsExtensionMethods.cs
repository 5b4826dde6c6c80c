/*
 * Returns the first card, in enumeration order, that is active and whose Virtual flag equals
 * virtualCard. It returns null when the sequence is null or empty or holds no such card.
 */
using System;
using QuasaDex.Resources.Core;
using System.Collections.Generic;
using System.Linq;

namespace ObriVex.Core
{
	public static class LoyalityCardsExtensionMethods
	{
		public static LoyalityCard GetActiveCard(this IEnumerable<LoyalityCard> loyaltyCards, bool virtualCard)
		{

  			if (loyaltyCards != null && loyaltyCards.Count() > 0)
   			{
				foreach (LoyalityCard card in loyaltyCards)
				{
					if (card.Active && card.Virtual == virtualCard)
					{
						return card;
					}
				}
			}

			return null;
		}

	}
}
