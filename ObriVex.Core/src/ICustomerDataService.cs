/*
 * Holds the current Customer as a settable property.
 */
namespace ObriVex.Core
{
	public interface ICustomerDataService
	{
		Customer Customer { get; set; }
	}
}
