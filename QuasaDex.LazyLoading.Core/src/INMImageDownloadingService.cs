/*
 * Declares fetching a URL's contents asynchronously as a string, with cancellation.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace QuasaDex.LazyLoading.Core
{
    public interface INMImageDownloadingService
    {
        Task<string> GetUrlContentsAsync (Uri url, CancellationToken cancellationToken);
    }
}
