/*
 * Sends the app's current version asynchronously; no result is returned.
 */
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IAppVersionService
	{
		Task SendCurrentAppVersion();
	}
}
