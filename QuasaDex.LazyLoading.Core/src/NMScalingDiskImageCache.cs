/*
 * Disk image cache that maps a key built from URL or prefix, plus size when scaling is on, to an
 * image file path held by the file cache service. Lookups load the stored file at the requested
 * size and return it with its path and last write time. Puts are shared per cache key through a
 * task collapser. In scaled mode a put writes a scaled copy of the given file into a new temp file
 * and stores that path. Otherwise it stores the given file's path under a size-independent key.
 */
using MvvmCross.Platform;
using MvvmCross.Plugins.File;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Backup;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.Data.Core.Caching;
using QuasaDex.Data.Core.FileSystem;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.LazyLoading.Core
{
    public class NMScalingDiskImageCache<TImage> : INMImageCache<TImage> where TImage : class
    {
        private const string TempDirectory = "temp";

        private readonly IMvxFileStore _fileStore;
        private readonly INMBackupService _backupService;
        private readonly INMFileCacheService _fileCacheService;
        private readonly INMFileSystemService _fileSystemService;
        private readonly INMImageLoadingService<TImage> _imageLoadingService;
        private readonly INMImageScalingService _imageScalingService;

        /// <summary>
        /// Shares concurrent puts for the same cache key; the put itself runs with a token that is
        /// never cancelled.
        /// </summary>
        private readonly NMTaskCollapser _putImageTaskCollapser = new NMTaskCollapser("NMScalingDiskImageCache");

        public NMScalingDiskImageCache()
        {
            _fileStore = Mvx.Resolve<IMvxFileStore>();
            _backupService = Mvx.Resolve<INMBackupService>();
            _fileCacheService = Mvx.Resolve<INMFileCacheService>();
            _fileSystemService = Mvx.Resolve<INMFileSystemService>();
            _imageLoadingService = Mvx.Resolve<INMImageLoadingService<TImage>>();
            _imageScalingService = Mvx.Resolve<INMImageScalingService>();
            SaveScaledImages = true;
        }

        /// <summary>
        /// Changes the key format, so entries written in one mode are not found in the other; it
        /// defaults to true.
        /// </summary>
        public bool SaveScaledImages { get; set; }

        private string LogTag => string.Format("[{0}, {1}]", GetType().Name, (SaveScaledImages)? "scaled" : "original");
        public bool EnableLogging { get; set; }

        /// <summary>
        /// Returns null on a miss; a hit decodes the stored file at the requested size rather than
        /// at the size the file was saved with.
        /// </summary>
        public async Task<NMCachedImage<TImage>> GetImage(Uri sourceUrl, string cacheKeyPrefix, NMImageSize requiredSize, CancellationToken cancellationToken)
        {
            var cacheKey = GetCacheKey(sourceUrl, cacheKeyPrefix, requiredSize);
            string absoluteCachedFilePath = null;
            if (_fileCacheService.TryGetObject(cacheKey, out absoluteCachedFilePath))
            {
                var absoluteImagePath = _fileStore.NativePath(absoluteCachedFilePath);
                var image = await _imageLoadingService.LoadImage(absoluteImagePath, requiredSize, cancellationToken).ConfigureAwait(false);
                var fileModificationDate = _fileSystemService.GetLastWriteTime(absoluteImagePath);
                // Checked after the load, so a cancelled hit throws OperationCanceledException
                // instead of returning the image it already loaded.
                cancellationToken.ThrowIfCancellationRequested();
                if (EnableLogging)
                    NMLog.Log("{0}", "cache hit for {1} at {2} resolution", LogTag, sourceUrl, requiredSize);
                return new NMCachedImage<TImage>
                {
                    Image = image,
                    AbsoluteCacheFilePath = absoluteImagePath,
                    LastFileModificationDate = fileModificationDate
                };
            }
            cancellationToken.ThrowIfCancellationRequested();
            if (EnableLogging)
                NMLog.Log("{0}", "cache **miss** for {1} at {2} resolution", LogTag, sourceUrl, requiredSize);
            return null;
        }

        /// <summary>
        /// In scaled mode a size of 0x0 or any non-positive dimension cannot be cached; unscaled
        /// mode only needs a file path.
        /// </summary>
        public bool CanPutImage(NMImageSize size, string absoluteFilePath, TImage image)
        {
            return absoluteFilePath != null && (!SaveScaledImages || size.IsValid);
        }

        /// <summary>
        /// Does not call CanPutImage itself; an invalid size in scaled mode leads DoPutImage to
        /// store nothing.
        /// </summary>
        public Task PutImage(Uri sourceUrl, string cacheKeyPrefix, NMImageSize size, string absoluteFilePath, TImage image,
            CancellationToken cancellationToken)
        {
            var cacheKey = GetCacheKey(sourceUrl, cacheKeyPrefix, size);
            return _putImageTaskCollapser.RunCollapsed(cacheKey,
                () => DoPutImage(cacheKey, sourceUrl, size, absoluteFilePath, image, new CancellationToken()), cancellationToken);
        }

        public Task<bool> TryRemoveImage(Uri sourceUrl, string cacheKeyPrefix, NMImageSize size)
        {
            var cacheKey = GetCacheKey(sourceUrl, cacheKeyPrefix, size);
            // Only the key mapping is removed through the file cache service; the result is
            // already complete when returned.
            return Task.FromResult(_fileCacheService.TryRemoveObject(cacheKey));
        }

        public string GetCachedImageFilePathForUrl(Uri imageUrl, string cacheKeyPrefix, NMImageSize size)
        {
            var cacheKey = GetCacheKey(imageUrl, cacheKeyPrefix, size);
            string absoluteCachedFilePath = null;
            if (_fileCacheService.TryGetObject(cacheKey, out absoluteCachedFilePath))
            {
                return _fileStore.NativePath(absoluteCachedFilePath);
            }
            return null;
        }

        /// <summary>
        /// The image argument is not used here; scaling reads the source file from
        /// absoluteFilePath.
        /// </summary>
        private async Task DoPutImage(string cacheKey, Uri sourceUrl, NMImageSize size, string absoluteFilePath, TImage image,
            CancellationToken cancellationToken)
        {
            // The scaled copy goes to a fresh temp file, and the cache entry points to it, not to
            // the downloaded file.
            if (SaveScaledImages && size.IsValid)
            {
                var absoluteTempFilePath = GetAbsoluteTempFilePathForUrl(sourceUrl);
                _backupService.SetSkipBackupAttribute(Path.GetDirectoryName(absoluteTempFilePath), true);
                await _imageScalingService.ScaleImage(absoluteFilePath, absoluteTempFilePath, size,
                    cancellationToken).ConfigureAwait(false);
                _fileCacheService.PutObject(cacheKey, absoluteTempFilePath);
            }
            else if (!SaveScaledImages)
            {
                _fileCacheService.PutObject(cacheKey, absoluteFilePath);
            }
        }

        private string GetCacheKey(Uri url, string cacheKeyPrefix, NMImageSize imageSize)
        {
            // With prefix null, scaling on and size 200x100, the key is the URL's AbsoluteUri plus
            // "_200-100"; with scaling off it is just the AbsoluteUri, so all sizes share one
            // entry.
            return GetCacheKeyPrefix(url, cacheKeyPrefix) + GetCacheKeyPostfix(SaveScaledImages, imageSize);
        }
        private static string GetCacheKeyPrefix(Uri url, string cacheKeyPrefix)
        {
            return (cacheKeyPrefix != null) ? cacheKeyPrefix : url.AbsoluteUri;
        }

        private static string GetCacheKeyPostfix(bool saveScaledImages, NMImageSize imageSize)
        {
            return (!saveScaledImages) ? "" : "_" + imageSize.Width + "-" + imageSize.Height;
        }

        /// <summary>
        /// Makes sure the temp folder exists and returns a native path with a new GUID file name
        /// and the URL's extension.
        /// </summary>
        private string GetAbsoluteTempFilePathForUrl(Uri url)
        {
            var tempFilePath = TempDirectory + "/" + Guid.NewGuid() + Path.GetExtension(url.AbsoluteUri);
            _fileStore.EnsureFolderExists(Path.GetDirectoryName(tempFilePath));
            return _fileStore.NativePath(tempFilePath);
        }
    }
}
