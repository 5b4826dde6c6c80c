/*
 * Login with credentials, or TryToLogin without arguments; both report success as bool.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface ILoginProcessService
	{
		Task<bool> Login (string username, string password);

		Task<bool> TryToLogin ();
	}
}
