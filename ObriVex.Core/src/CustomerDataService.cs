/*
 * Holds the current Customer in memory only, as a plain get/set property without persistence or
 * notification.
 */
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class CustomerDataService : ICustomerDataService
	{
		private Customer _customer;
		public Customer Customer
		{
			get
			{
				return _customer;
			}
			set
			{
				_customer = value;
			}
		}
	}
}
