/*
 * Sends an email with recipient, subject and body, returning a bool.
 */
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface ISharingService
	{
		Task<bool> SendEmail(string recipient, string subject, string body);
	}
}
