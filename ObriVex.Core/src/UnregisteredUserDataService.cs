/*
 * Holds one unregistered user account in memory; after Clear the property returns null until it is
 * set again.
 */
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace ObriVex.Core
{
	public class UnregisteredUserDataService : IUnregisteredUserDataService
	{
		private UnregisteredUserAccount _unregisteredUserAccount;
		public UnregisteredUserAccount UnregisteredUserAccount
		{
			get
			{
				return _unregisteredUserAccount;
			}
			set
			{
				_unregisteredUserAccount = value;
			}
		}

		public void Clear()
		{
			_unregisteredUserAccount = null;
		}
	}
}
