/*
 * Holds an unregistered account and clears it with Clear.
 */
namespace ObriVex.Core
{
	public interface IUnregisteredUserDataService
	{
		UnregisteredUserAccount UnregisteredUserAccount { get; set; }
		void Clear();
	}
}
