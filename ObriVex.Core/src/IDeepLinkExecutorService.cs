/*
 * CanExecuteDeepLink tests path components; ExecuteDeepLink runs a link with its host and path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface IDeepLinkExecutorService
	{
		bool CanExecuteDeepLink (IList<string> pathComponents);

		Task ExecuteDeepLink (NMDeepLink deepLink, string host, IList<string> pathComponents);
	}
}
