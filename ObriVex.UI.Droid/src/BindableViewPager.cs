using System.Collections;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using MvvmCross.Binding.Droid.ResourceHelpers;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// View pager of the app's layouts (coupons): its pages are the items of ItemsSource, each
    /// inflated from the layout's local:MvxItemTemplate.
    /// </summary>
    [Register("obrivex.ui.droid.BindableViewPager")]
    public class BindableViewPager : ViewPager
    {
        public BindableViewPager(Context context) : this(context, null)
        {
        }

        public BindableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Adapter = new BindablePagerAdapter(context) { ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs) };
        }

        public IEnumerable ItemsSource
        {
            get { return ((BindablePagerAdapter)Adapter).ItemsSource; }
            set { ((BindablePagerAdapter)Adapter).ItemsSource = value; }
        }
    }
}
