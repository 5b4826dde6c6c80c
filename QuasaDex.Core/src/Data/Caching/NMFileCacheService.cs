/*
 * Stores files under string keys in one folder of the MvvmCross file store and evicts the oldest
 * files when the folder grows past a size limit. PutObject copies a file in and stamps its write
 * time, TryGetObject and TryRemoveObject find it again through the same key hash, and TrimAsync
 * and ClearAsync run their file work on the thread pool. Put, remove, trim and clear share one
 * lock per instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Plugins.File;

namespace QuasaDex.Data.Core.Caching
{
    /// <summary>
    /// Keeps each entry as a copy in one file store folder, named by a hash of its key, so the
    /// cache outlives the process. The age of an entry is the time it was put.
    /// </summary>
    public class NMFileCacheService : INMFileCacheService
    {
        /// <summary>
        /// Folder inside the file store that holds every entry; GetStorePath and GetCacheFiles both
        /// build on it.
        /// </summary>
        private const string CacheDirectory = "NMFileCache";

        private readonly IMvxFileStore _fileStore;
        /// <summary>
        /// Serializes put, remove, trim and clear within this instance, so trimming never deletes a
        /// file while it is being copied in.
        /// </summary>
        private readonly object _lock = new object();

        public NMFileCacheService(IMvxFileStore fileStore)
        {
            _fileStore = fileStore;
            // Default limit; TrimAsync turns 50 MB into 52,428,800 bytes.
            MaxCacheSizeInMegabytes = 50f;
        }

        public float MaxCacheSizeInMegabytes { get; set; }

        public bool TryGetObject(string key, out string storeRelativePath)
        {
            // The path is computed before the check and reset after a miss, so the out value is
            // null whenever false is returned.
            storeRelativePath = GetStorePath(key);
            if (File.Exists(_fileStore.NativePath(storeRelativePath)))
                return true;
            storeRelativePath = null;
            return false;
        }

        public void PutObject(string key, string absoluteFilePath)
        {
            lock (_lock)
            {
                _fileStore.EnsureFolderExists(CacheDirectory);
                var cacheFilePath = _fileStore.NativePath(GetStorePath(key));
                // Copied, not moved: the same source file may be put into several caches.
                File.Copy(absoluteFilePath, cacheFilePath, true);
                // Sets the write time to the moment of the put, whatever time the copy carried,
                // because TrimAsync orders entries by this value.
                File.SetLastWriteTimeUtc(cacheFilePath, DateTime.UtcNow);
            }
        }

        public bool TryRemoveObject(string key)
        {
            lock (_lock)
            {
                var cacheFilePath = _fileStore.NativePath(GetStorePath(key));
                if (!File.Exists(cacheFilePath))
                    return false;
                File.Delete(cacheFilePath);
                return true;
            }
        }

        public Task TrimAsync()
        {
            return Task.Run(() =>
            {
                lock (_lock)
                {
                    // The cast truncates, so a fractional limit such as 0.5 MB gives 524,288
                    // bytes.
                    var maxBytes = (long)(MaxCacheSizeInMegabytes * 1024 * 1024);
                    // Example with a 50 MB limit: files of 30, 20 and 10 MB, oldest first, total
                    // 60 MB; the 30 MB file is deleted, 30 MB remain and the loop stops.
                    var files = GetCacheFiles().OrderBy(file => file.LastWriteTimeUtc).ToList();
                    var cacheSize = files.Sum(file => file.Length);
                    foreach (var file in files)
                    {
                        // Checked before each deletion, so a cache already within the limit, or an
                        // empty one, loses nothing.
                        if (cacheSize <= maxBytes)
                            break;
                        cacheSize -= file.Length;
                        file.Delete();
                    }
                }
            });
        }

        public Task ClearAsync()
        {
            return Task.Run(() =>
            {
                lock (_lock)
                {
                    foreach (var file in GetCacheFiles())
                        file.Delete();
                }
            });
        }

        private FileInfo[] GetCacheFiles()
        {
            var directory = new DirectoryInfo(_fileStore.NativePath(CacheDirectory));
            // A missing folder, as before the first put, counts as an empty cache instead of
            // throwing.
            return directory.Exists ? directory.GetFiles() : new FileInfo[0];
        }

        private static string GetStorePath(string key)
        {
            // SHA-256 of the UTF-8 key as 64 uppercase hex characters, so any key, even one with
            // slashes, maps to one flat file name and equal keys always share a file.
            return CacheDirectory + "/" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key)));
        }
    }
}
