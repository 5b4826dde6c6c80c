/*
 * Exception for a rejected loyalty card number, which is passed to the base constructor.
 */
namespace ObriVex.Core
{
	public class InvalidLoyaltyCardNumberException : LUReportableException
	{
		public InvalidLoyaltyCardNumberException(string number)
			: base(number) { }
	}
}
