/*
 * A RelativeLayout that inflates a layout holding a badge image and a badge text, and exposes both
 * through its own members. Both constructors call InflateLayout, which attaches the inflated
 * children to this view and caches the two child views in fields. Text, SetImageResource and
 * SetTextColor all use those cached fields, so they only work after construction has finished.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using static Android.Views.ViewGroup;

namespace ObriVex.UI.Droid
{
    [Register("obrivex.ui.droid.BadgeableImageView")]
    public class BadgeableImageView : RelativeLayout
    {
        TextView _badgeTextView;
        ImageView _badgeImageView;

        /// <summary>
        /// Reads back null whenever the badge text is hidden, so setting null or an empty string
        /// later reads back as null, not as the old text.
        /// </summary>
        public string Text
        {
            get
            {
                if (_badgeTextView.Visibility == ViewStates.Gone)
                {
                    return null;
                }
                else
                {
                    return _badgeTextView.Text;
                }
            }
            set
            {
                // A null or empty value hides the badge entirely; the previous text stays in the
                // TextView but is not reported by the getter.
                if (string.IsNullOrEmpty(value))
                {
                    _badgeTextView.Visibility = ViewStates.Gone;
                }
                else
                {
                    _badgeTextView.Visibility = ViewStates.Visible;
                    _badgeTextView.Text = value;
                }

                // Switching to or from Gone changes how much space the badge takes, so both a
                // redraw and a new layout pass are requested.
                Invalidate();
                RequestLayout();
            }
        }
    
        public BadgeableImageView(Context context)
            :base(context)
        {
            InflateLayout(context);
        }

        public BadgeableImageView(Context context, IAttributeSet attrs)
            :base(context, attrs)
        {
            InflateLayout(context);
        }

        private void InflateLayout(Context context)
        {

            var inflater = context.GetSystemService(Android.Content.Context.LayoutInflaterService) as LayoutInflater;

            // Passing true attaches the inflated children to this view, so the FindViewById calls
            // below find them among its own children.
            inflater.Inflate(ObriVex.UI.Droid.Resource.Layout.BadgeableImageView, this, true);
            this.Clickable = true;
            _badgeTextView = FindViewById<TextView>(Resource.Id.action_badge_textview);
            _badgeImageView = FindViewById<ImageView>(Resource.Id.action_badge_imageview);
        }

        public void SetImageResource(int resId)
        {
            // The drawable becomes the ImageView's background, not its image source.
            _badgeImageView.Background = Resources.GetDrawable(resId);

            Invalidate();
            RequestLayout();
        }

        public void SetTextColor(int resourceId)
        {
            _badgeTextView.SetTextColor(Resources.GetColor(resourceId));
        }
    }
}
