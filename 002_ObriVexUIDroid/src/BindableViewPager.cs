using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// View pager of the app's layouts (coupons).
    /// </summary>
    [Register("obrivex.ui.droid.BindableViewPager")]
    public class BindableViewPager : ViewPager
    {
        public BindableViewPager(Context context) : base(context)
        {
        }

        public BindableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
