using System;
using System.Runtime.CompilerServices;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using QuasaDex.LazyLoading.Core;

namespace QuasaDex.LazyLoading.Droid
{
    /// <summary>
    /// Loads Bitmaps into ImageViews through two disk caches: the images scaled to the view's size,
    /// backed by the original downloads. Images are assigned on the main thread, and only for the
    /// load request the view last asked for.
    /// </summary>
    public class NMLazyLoadingService : AbstractCachingNMLazyLoadingService<Bitmap, ImageView>, INMDiskCachingLazyLoadingService
    {
        private readonly NMScalingDiskImageCache<Bitmap> _originalImageCache;
        private readonly INMImageCache<Bitmap> _cache;
        private readonly ConditionalWeakTable<ImageView, object> _loadRequestIdentifiers = new ConditionalWeakTable<ImageView, object>();

        public NMLazyLoadingService()
        {
            _originalImageCache = new NMScalingDiskImageCache<Bitmap> { SaveScaledImages = false };
            _cache = new NMCompositeImageCache<Bitmap>
            {
                ImageCache = new NMScalingDiskImageCache<Bitmap>(),
                BackupImageCache = _originalImageCache
            };
        }

        protected override INMImageCache<Bitmap> Cache => _cache;

        public string GetCachedImageFilePathForUrl(Uri imageUrl, string cacheKeyPrefix = null)
        {
            return _originalImageCache.GetCachedImageFilePathForUrl(imageUrl, cacheKeyPrefix, new NMImageSize());
        }

        protected override void PrepareImageViewForLoadRequest(ImageView imageView, int loadRequestIdentifier)
        {
            _loadRequestIdentifiers.AddOrUpdate(imageView, loadRequestIdentifier);
        }

        protected override void PrepareImageViewForLoadRequestCancellation(ImageView imageView)
        {
            _loadRequestIdentifiers.Remove(imageView);
        }

        protected override NMImageSize GetSizeOfImageView(ImageView imageView)
        {
            return new NMImageSize { Width = imageView.Width, Height = imageView.Height };
        }

        protected override void AssignImageToImageView(Bitmap image, ImageView imageView, int loadRequestIdentifier = 0)
        {
            Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
            {
                // Identifier 0 clears the view; a loaded image is dropped once the view asked for
                // another one.
                object current;
                if (loadRequestIdentifier != 0 &&
                    (!_loadRequestIdentifiers.TryGetValue(imageView, out current) || (int)current != loadRequestIdentifier))
                    return;
                imageView.SetImageBitmap(image);
            });
        }
    }
}
