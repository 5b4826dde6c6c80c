/*
 * Loads an image cache-first for the lazy-loading base class. It asks the subclass's cache for the
 * URL at the requested size. On a miss it downloads the URL to a file, decodes that file at the
 * requested size, stores the result in the cache and returns the decoded image. The download and
 * decode services are resolved from the MvvmCross container when the object is constructed, and
 * the cache comes from the subclass.
 */
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.LazyLoading.Core
{
    public abstract class AbstractCachingNMLazyLoadingService<TImage, TImageView> : AbstractNMLazyLoadingService<TImage, TImageView>
        where TImage : class
        where TImageView : class
    {
        private const string LogTag = "AbstractCachingLazyLoadingService";

        private readonly INMImageDownloadingService _imageDownloadingService;

        /// <summary>
        /// Supplied by the subclass and read on every load, both for the lookup and for storing a
        /// freshly downloaded image.
        /// </summary>
        protected abstract INMImageCache<TImage> Cache { get; }
        private readonly INMImageLoadingService<TImage> _imageLoadingService;

        protected AbstractCachingNMLazyLoadingService()
        {
            _imageDownloadingService = Mvx.Resolve<INMImageDownloadingService>();
            _imageLoadingService = Mvx.Resolve<INMImageLoadingService<TImage>>();
        }

        protected override Task<TImage> LoadAndResizePlatformImageAsync(Uri url, NMImageSize size, bool allowCachedResult,
            string cacheKeyPrefix, CancellationToken cancellationToken)
        {
            // The lookup and the download run inside Task.Run on the thread pool, and
            // ConfigureAwait(false) keeps every continuation off the caller's synchronization
            // context.
            return Task.Run(async () =>
            {
                NMCachedImage<TImage> cachedImage = null;
                // When cached results are not allowed the lookup is skipped, but the downloaded
                // image is still written to the cache below, which refreshes the entry.
                if (allowCachedResult)
                    cachedImage = await Cache.GetImage(url, cacheKeyPrefix, size, cancellationToken).ConfigureAwait(false);
                if (cachedImage == null)
                {
                    NMLog.Log(LogTag, "downloading image {0} at size {1}", url, size);
                    // The downloading service returns the absolute path of the file it wrote, not
                    // the image bytes, so decoding is a separate step.
                    var absoluteImagePath = await _imageDownloadingService.GetUrlContentsAsync(url, cancellationToken).ConfigureAwait(false);
                    NMLog.Log(LogTag, "loading downloded image {0} from {1} at size {2}", url, absoluteImagePath, size);
                    var image = await _imageLoadingService.LoadImage(absoluteImagePath, size, cancellationToken).ConfigureAwait(false);
                    NMLog.Log(LogTag, "caching downloaded image {0} from {1} at size {2}", url, absoluteImagePath, size);
                    // The entry is stored under the same URL, prefix and size that the lookup
                    // used, so a later load with those values can be served from the cache.
                    await Cache.PutImage(url, cacheKeyPrefix, size, absoluteImagePath, image, cancellationToken).ConfigureAwait(false);
                    NMLog.Log(LogTag, "returning downloaded image {0} at size {1}", url, size);
                    return image;
                }
                else
                {
                    NMLog.Log(LogTag, "returning cached image {0} at size {1} from {2}", url, size, cachedImage.AbsoluteCacheFilePath);
                    return cachedImage.Image;
                }
            });
        }
    }
}
