/*
 * Registers the Android image loading, scaling and lazy loading services as lazy singletons.
 */
using Android.Graphics;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.LazyLoading.Core;

namespace QuasaDex.LazyLoading.Droid
{
    /// <summary>
    /// Android adaption of QuasaDex.LazyLoading: loads Bitmaps into ImageViews. The downloading
    /// service comes from the app.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMImageLoadingService<Bitmap>, NMImageLoadingService>();
            Mvx.LazyConstructAndRegisterSingleton<INMImageScalingService, NMImageScalingService>();
            Mvx.LazyConstructAndRegisterSingleton<NMLazyLoadingService, NMLazyLoadingService>();
            // Both interface registrations resolve the concrete singleton, so all three
            // registrations hand out one shared instance.
            Mvx.LazyConstructAndRegisterSingleton<INMLazyLoadingService<Bitmap, ImageView>>(Mvx.Resolve<NMLazyLoadingService>);
            Mvx.LazyConstructAndRegisterSingleton<INMDiskCachingLazyLoadingService>(Mvx.Resolve<NMLazyLoadingService>);
        }
    }
}
