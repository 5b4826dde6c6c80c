/*
 * Subtype of InvalidLoyaltyCardNumberException for an already registered card, so catches of the
 * base type also catch it.
 */
using QuasaDex.Resources.Core;
namespace ObriVex.Core
{
    public class LoyalityCardAlreadyRegisteredException : InvalidLoyaltyCardNumberException
    {
        public LoyalityCardAlreadyRegisteredException(string cardNumber) : base(cardNumber)
        {
        }
    }
}
