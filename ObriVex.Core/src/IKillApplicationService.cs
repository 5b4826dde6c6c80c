/*
 * Terminates the running application; takes no arguments and returns nothing.
 */
namespace ObriVex.Core
{
	public interface IKillApplicationService
	{
		void KillApplication ();
	}
}
