using System;
using System.Threading.Tasks;

namespace QuasaDex.Network.Core.Reachability
{
    /// <summary>
    /// Answers whether the internet can be reached and reports each change with the new value.
    /// </summary>
    public interface INMReachabilityService
    {
        event EventHandler<bool> InternetConnectionAvailabilityChanged;

        Task<bool> IsInternetConnectionAvailableAsync();
    }
}
