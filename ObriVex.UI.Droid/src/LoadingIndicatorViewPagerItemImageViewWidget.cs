/*
 * Compound view that shows an image loaded from ImageUrl, with a progress bar and text that stay
 * visible while the image downloads. Each context constructor inflates the layout into the widget.
 * The image view's ImageLoaded and ImageLoadingFailed events set IsImageDownloading to false, and
 * its setter then hides the progress bar and the text together.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// The registered Java name lets layout XML refer to this widget by that name.
    /// </summary>
    [Register("obrivex.ui.droid.LoadingIndicatorViewPagerItemImageViewWidget")]
    public class LoadingIndicatorViewPagerItemImageViewWidget : RelativeLayout
	{
        #region Fields

        private readonly LayoutInflater _inflater;
        private EventDispatchingNMLazyLoadingImageView _imageView;
        private ProgressBar _loadingIndicator;
        private TextView _textView;
        private string _imageUrl;
        /// <summary>
        /// Starts true; only the two image events set it false, and nothing here sets it back to
        /// true.
        /// </summary>
        private bool _isImageDownloading = true;

		#endregion

        #region Constructors

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; it inflates nothing, so the view
		/// fields stay unset.
		/// </summary>
		public LoadingIndicatorViewPagerItemImageViewWidget(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public LoadingIndicatorViewPagerItemImageViewWidget(Context context) : base (context)
		{
			_inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			InflateLayout();
		}

		public LoadingIndicatorViewPagerItemImageViewWidget(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			InflateLayout();
		}

		public LoadingIndicatorViewPagerItemImageViewWidget(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			_inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			InflateLayout();
		}

		public LoadingIndicatorViewPagerItemImageViewWidget(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			_inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			InflateLayout();
		}

		#endregion

        #region Properties

        private bool IsImageDownloading {
			get { return _isImageDownloading; }
			set {
				_isImageDownloading = value;
				UpdateLoadingIndicatorVisibility();
			}
		}

		public string ImageUrl
		{
			get { return _imageUrl; }
			// Passes the URL straight to the image view; the widget reacts to the result only
			// through the events wired in InflateLayout.
			set 
			{ 
				_imageUrl = value;
				_imageView.ImageUrlString = _imageUrl;
			}
		}

        #endregion

        #region Methods

        private void InflateLayout()
		{
			// With attachToRoot true, the inflated children are added to this widget and the
			// returned view is the widget itself.
			var view = _inflater.Inflate(Resource.Layout.Widget_LoadingIndicatorViewPagerItemImageViewWidget, this, true);
			_loadingIndicator = view.FindViewById<ProgressBar>(Resource.Id.LoadingIndicatorViewPagerItemImageViewWidget_LoadingIndicator);
			_textView = view.FindViewById<TextView>(Resource.Id.LoadingIndicatorViewPagerItemImageViewWidget_Text);
			_imageView = view.FindViewById<EventDispatchingNMLazyLoadingImageView>(Resource.Id.LoadingIndicatorViewPagerItemImageViewWidget_ImageView);
			_imageView.ImageLoaded += (sender, e) =>
			{
				IsImageDownloading = false;
			};
			_imageView.ImageLoadingFailed += (sender, e) =>
			{
				// The broken-image icon replaces the image before the indicator is hidden, so a
				// failed load does not leave the spinner showing.
				_imageView.SetImageResource(Resource.Drawable.icon_broken_image);
				IsImageDownloading = false;
			};
		}

		private void UpdateLoadingIndicatorVisibility()
		{
			if(_isImageDownloading) {
				_textView.Visibility = ViewStates.Visible;
				_loadingIndicator.Visibility = ViewStates.Visible;
			} else {
				_loadingIndicator.Visibility = ViewStates.Gone;
				_textView.Visibility = ViewStates.Gone;
			}
		}

        #endregion
    }
}
