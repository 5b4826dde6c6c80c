using System.Threading.Tasks;

namespace QuasaDex.Data.Core.Caching
{
    /// <summary>
    /// Keeps files by key. TryGetObject yields a file store path, which callers turn into a native
    /// path; PutObject takes an absolute path.
    /// </summary>
    public interface INMFileCacheService
    {
        float MaxCacheSizeInMegabytes { get; set; }

        bool TryGetObject(string key, out string storeRelativePath);

        void PutObject(string key, string absoluteFilePath);

        bool TryRemoveObject(string key);

        /// <summary>
        /// Removes the oldest entries until the cache fits MaxCacheSizeInMegabytes.
        /// </summary>
        Task TrimAsync();

        Task ClearAsync();
    }
}
