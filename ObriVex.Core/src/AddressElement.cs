/*
 * Names the parts of a postal contact address, phone number included.
 */
namespace ObriVex.Core
{
	public enum AddressElement
	{
		Phone,
		Street,
		StreetNumber,
		Zip,
		City
	}
}
