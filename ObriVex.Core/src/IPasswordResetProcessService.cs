/*
 * Password reset steps reporting success as bool instead of returning the account.
 */
using QuasaDex.Misc.Core;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IPasswordResetProcessService
	{
		Task<bool> RequestPasswordReset (string email);

		Task<bool> ResetPassword (string token, string password);
	}
}
