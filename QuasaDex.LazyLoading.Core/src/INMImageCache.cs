/*
 * Declares an image cache keyed by source URL, key prefix and size, where CanPutImage lets callers
 * check whether an image would be accepted before calling PutImage, and removal reports its
 * outcome as a boolean.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.LazyLoading.Core
{
    public interface INMImageCache<TImage>
        where TImage : class
    {
        bool EnableLogging { get; set; }
        Task<NMCachedImage<TImage>> GetImage (Uri sourceUrl, string cacheKeyPrefix, NMImageSize requiredSize, CancellationToken cancellationToken);
        bool CanPutImage (NMImageSize size, string absoluteFilePath, TImage image);
        Task PutImage (Uri sourceUrl, string cacheKeyPrefix, NMImageSize size, string absoluteFilePath, TImage image, CancellationToken cancellationToken);
        Task<bool> TryRemoveImage (Uri sourceUrl, string cacheKeyPrefix, NMImageSize size);
    }
}
