/*
 * Deals dashboard fragment that shows a fallback image while the header image downloads. The
 * lazy-loading header view raises events on success and on failure. Both events clear
 * IsDownloadingImage, whose setter hides the fallback view. A failure also puts a bundled fallback
 * drawable into the header itself.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    public class DealsDashboardView : LUFragment<DealsDashboardViewModel>
    {

        /// <summary>
        /// Starts true, so a download counts as in progress until one of the header events fires.
        /// </summary>
        bool _isDownloadingImage = true;
        ImageView _fallBackImageView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater,container,savedInstanceState);

            View view = this.BindingInflate(Resource.Layout.view_deals_dashboard, container, false);

            _fallBackImageView = view.FindViewById<ImageView>(Resource.Id.deals__dashboard_fall_back_image_view);
            var bigMacImageView = view.FindViewById<EventDispatchingNMLazyLoadingImageView>(Resource.Id.deals__dashboard_header_image_view);
            bigMacImageView.ImageLoaded += (sender, e) => IsDownloadingImage = false;
            bigMacImageView.ImageLoadingFailed += (sender, e) =>
            {
                // On failure the header still shows something, because the bundled drawable
                // replaces the missing download.
                bigMacImageView.SetImageResource(Resource.Drawable.deals_dashboard_fallback_image);
                IsDownloadingImage = false;
            };

            return view;
        }

        public bool IsDownloadingImage
        {
            get
            {
                return _isDownloadingImage;
            }

            set
            {
                // Every assignment refreshes the fallback view's visibility, even when the value
                // has not changed.
                _isDownloadingImage = value;

                UpdateFallBackImageViewVisiblity();
            }
        }

        void UpdateFallBackImageViewVisiblity()
        {
            if (_isDownloadingImage)
            {
                _fallBackImageView.Visibility = ViewStates.Visible;
            }
            else
            {
                // Gone rather than Invisible, so the fallback takes up no layout space once
                // loading ends.
                _fallBackImageView.Visibility = ViewStates.Gone;
            }
        }
    }

}
