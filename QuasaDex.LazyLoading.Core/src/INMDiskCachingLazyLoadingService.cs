/*
 * Maps an image URL and optional key prefix to a cached file path.
 */
using System;

namespace QuasaDex.LazyLoading.Core
{
    public interface INMDiskCachingLazyLoadingService
    {
        string GetCachedImageFilePathForUrl (Uri imageUrl, string cacheKeyPrefix = null);
    }
}
