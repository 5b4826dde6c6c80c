/*
 * Executes a deep link with host and path, like IDeepLinkExecutorService but without
 * CanExecuteDeepLink.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace ObriVex.Core
{
	public interface INMDeepLinkExecutorService
	{
		Task ExecuteDeepLink(NMDeepLink deepLink, string host, IList<string> pathComponents);
	}
}
