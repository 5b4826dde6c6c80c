/*
 * Connectivity monitor with Initialize and Deinitialize, an async availability check, and offline
 * view display tracking.
 */
using System.Threading.Tasks;

namespace ObriVex.Core
{
	public interface INetworkConnectionMonitorService
	{
		bool IsOfflineViewModelShown { get; set; }

        bool IsAppInForeground { get; }

		void Initialize();

		void Deinitialize();

		Task<bool> IsInternetConnectionAvailable();

		void ShowOfflineViewModelIfNecessary ();
	}
}
