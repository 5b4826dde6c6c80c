/*
 * Declares loading an image from a URL into a view, with options for scaling, a callback once the
 * image is set, reuse of cached results, a key prefix and clearing the view first, plus
 * cached-only loads and cancellation.
 */
using System;
using System.Threading.Tasks;

namespace QuasaDex.LazyLoading.Core
{
    public interface INMLazyLoadingService<TImage, TImageView>
        where TImage : class
        where TImageView : class
    {
        Task LoadImageAsync (Uri imageUrl, TImageView imageView, bool scaleImage = true, 
                             Action<TImage> onImageSet = null, bool allowCachedResult = true, 
                             string cacheKeyPrefix = null, bool clearImageViewBeforeLoad = true);

        Task<TImage> LoadCachedImageAsync (Uri imageUrl, string cacheKeyPrefix = null);
        void CancelLoading ();
        void CancelLoading (TImageView imageView);
    }

}
