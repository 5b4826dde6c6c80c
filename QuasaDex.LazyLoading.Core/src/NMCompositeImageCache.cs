/*
 * Layers a primary image cache over a backup cache behind the same cache interface. Reads try the
 * primary first and, on a miss, fall back to the backup, copying a backup hit into the primary
 * when the primary accepts it. Writes, removals and put checks go to both caches, primary first.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace QuasaDex.LazyLoading.Core
{
    public class NMCompositeImageCache<TImage> : INMImageCache<TImage>
        where TImage : class
    {
        public INMImageCache<TImage> ImageCache { get; set; }
        public INMImageCache<TImage> BackupImageCache { get; set; }
        /// <summary>
        /// The getter reports only the primary cache's flag, while the setter writes the flag to
        /// both caches.
        /// </summary>
        public bool EnableLogging
        {
            get { return ImageCache.EnableLogging; }
            set
            {
                ImageCache.EnableLogging = value;
                BackupImageCache.EnableLogging = value;
            }
        }

        public async Task<NMCachedImage<TImage>> GetImage (Uri sourceUrl, string cacheKeyPrefix, NMImageSize requiredSize, CancellationToken cancellationToken)
        {
            var imageCacheResult = await ImageCache.GetImage (sourceUrl, cacheKeyPrefix, requiredSize, cancellationToken).ConfigureAwait(false);
            // A null result from the primary is treated as a miss, and only then is the backup
            // consulted.
            if (imageCacheResult == null)
            {
                var backupCacheResult = await BackupImageCache.GetImage (sourceUrl, cacheKeyPrefix, requiredSize, cancellationToken).ConfigureAwait(false);
                if (backupCacheResult != null)
                {
                    // When the primary accepts the backup's image, it is stored and then read
                    // back, so the caller gets the primary's entry; otherwise the backup's entry
                    // is returned as is.
                    if (ImageCache.CanPutImage (requiredSize, backupCacheResult.AbsoluteCacheFilePath, backupCacheResult.Image))
                    {
                        await ImageCache.PutImage (sourceUrl, cacheKeyPrefix, requiredSize, backupCacheResult.AbsoluteCacheFilePath, backupCacheResult.Image, cancellationToken).ConfigureAwait(false);
                        imageCacheResult = await ImageCache.GetImage (sourceUrl, cacheKeyPrefix, requiredSize, cancellationToken).ConfigureAwait(false);
                    }
                    else
                        imageCacheResult = backupCacheResult;
                }
            }
            return imageCacheResult;
        }

        public bool CanPutImage (NMImageSize size, string absoluteFilePath, TImage image)
        {
            // A put is allowed only if both caches accept it, matching PutImage writing to both.
            return ImageCache.CanPutImage (size, absoluteFilePath, image) && 
                BackupImageCache.CanPutImage (size, absoluteFilePath, image);
        }

        public async Task PutImage (Uri sourceUrl, string cacheKeyPrefix, NMImageSize size, string absoluteFilePath, TImage image, CancellationToken cancellationToken)
        {
            // The awaits run in order, so if the primary's put throws, the backup is not written.
            await ImageCache.PutImage (sourceUrl, cacheKeyPrefix, size, absoluteFilePath, image, cancellationToken).ConfigureAwait(false);
            await BackupImageCache.PutImage (sourceUrl, cacheKeyPrefix, size, absoluteFilePath, image, cancellationToken).ConfigureAwait(false);
        }

        public async Task<bool> TryRemoveImage (Uri sourceUrl, string cacheKeyPrefix, NMImageSize size)
        {
            var imageCacheResult = await ImageCache.TryRemoveImage (sourceUrl, cacheKeyPrefix, size);
            // Removal is attempted in both caches whatever the first result, and success is
            // reported only if both report true.
            var backupCacheResult = await BackupImageCache.TryRemoveImage (sourceUrl, cacheKeyPrefix, size);
            return imageCacheResult && backupCacheResult;
        }
    }
}
