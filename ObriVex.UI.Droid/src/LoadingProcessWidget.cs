/*
 * Two custom views usable from layout XML under the Java names given in their Register attributes.
 * LoadingProcessWidget is a FrameLayout that, in every constructor, inflates the loading-process
 * layout into itself. EventDispatchingNMLazyLoadingImageView extends the lazy-loading image view
 * and turns its success and failure hooks into public .NET events. Subscribers get these events
 * after the base class has handled the image or the error.
 */
using System;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Views;
using Android.Content;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.App;
using Android.Runtime;
using MvvmCross.Platform;
using QuasaDex.LazyLoading.Droid.Widgets;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// This Java class name is the one to use for the element in layout XML.
    /// </summary>
    [Register("obrivex.ui.droid.LoadingProcessWidget")]
	public class LoadingProcessWidget : FrameLayout
	{
		public LoadingProcessWidget (Context context) : base(context)
		{
			Initialize(context);
		}
			
		/// <summary>
		/// Called when the widget is inflated from XML; attrs holds the XML attributes.
		/// </summary>
		public LoadingProcessWidget (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public LoadingProcessWidget (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		void Initialize (Context context) {
			var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			// attachToRoot true adds the inflated views directly as children of this FrameLayout.
			inflater.Inflate(Resource.Layout.Widget_LoadingProcess, this, true);
		}
			
	
	}

	[Register("obrivex.ui.droid.EventDispatchingNMLazyLoadingImageView")]
	public class EventDispatchingNMLazyLoadingImageView : NMLazyLoadingImageView
	{
		/// <summary>
		/// Raised after an image has been set on the view.
		/// </summary>
		public event EventHandler ImageLoaded;
		/// <summary>
		/// Raised with the exception that the base loader reported.
		/// </summary>
		public event EventHandler<Exception> ImageLoadingFailed;

		public EventDispatchingNMLazyLoadingImageView(Context context) : base(context)
		{
		}

		public EventDispatchingNMLazyLoadingImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// Used by the Xamarin runtime when it wraps an existing Java instance.
		/// </summary>
		public EventDispatchingNMLazyLoadingImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void OnImageSet(Drawable drawable)
		{
			// The base runs first, so the drawable is already applied when handlers run.
			base.OnImageSet(drawable);

			// The check skips raising the event when nothing has subscribed.
			if (ImageLoaded != null)	
            {
				ImageLoaded(this, EventArgs.Empty);
			}
		}

		protected override void OnImageLoadingFailed(Exception exception) {
			base.OnImageLoadingFailed(exception);

			// Same pattern as ImageLoaded: the base handles the failure first, then subscribers
			// are notified.
			if (ImageLoadingFailed != null) {
				ImageLoadingFailed(this, exception);
			}
		}
	}
}
