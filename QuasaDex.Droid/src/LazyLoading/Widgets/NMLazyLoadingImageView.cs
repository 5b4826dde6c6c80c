/*
 * ImageView whose ImageUrlString setter starts a load through the shared lazy loading service,
 * reporting the result through virtual hooks. Loading and error handling stay inside an async void
 * method, and both hooks are dispatched to the main thread.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using QuasaDex.LazyLoading.Core;

namespace QuasaDex.LazyLoading.Droid.Widgets
{
    /// <summary>
    /// ImageView that loads the image at ImageUrlString; an empty address clears it. OnImageSet
    /// follows the image's assignment on the main thread, OnImageLoadingFailed any failure.
    /// </summary>
    public class NMLazyLoadingImageView : ImageView
    {
        private string _imageUrlString;

        public NMLazyLoadingImageView(Context context) : base(context)
        {
        }

        public NMLazyLoadingImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Needed by Xamarin.Android when a Java-side instance is wrapped in a managed peer.
        /// </summary>
        public NMLazyLoadingImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string ImageUrlString
        {
            get { return _imageUrlString; }
            set
            {
                _imageUrlString = value;
                // Every assignment starts a load, even with the same address.
                LoadImage(value);
            }
        }

        protected virtual void OnImageSet(Drawable drawable)
        {
        }

        protected virtual void OnImageLoadingFailed(Exception exception)
        {
        }

        private async void LoadImage(string imageUrlString)
        {
            var dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();
            try
            {
                // Null or empty gives a null address; an invalid address makes the Uri constructor
                // throw, which the catch reports.
                var imageUrl = string.IsNullOrEmpty(imageUrlString) ? null : new Uri(imageUrlString);
                await Mvx.Resolve<INMLazyLoadingService<Bitmap, ImageView>>().LoadImageAsync(imageUrl, this,
                    onImageSet: image => dispatcher.RequestMainThreadAction(() => OnImageSet(Drawable)));
            }
            catch (Exception exception)
            {
                // Exceptions are caught here because an async void method would otherwise crash
                // the app.
                dispatcher.RequestMainThreadAction(() => OnImageLoadingFailed(exception));
            }
        }
    }
}
