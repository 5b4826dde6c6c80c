/*
 * Portrait activity that shows coupons in a bindable view pager with a parallax page transformer,
 * and a toolbar whose home button closes the screen. OnCreate inflates the layout, wires up the
 * pager, then installs the toolbar. The page-change callbacks are registered but do nothing.
 * Tapping the up indicator runs the view model's close command instead of the default navigation.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Activity(
        Label = "@string/AppName",
        Theme = "@style/ObriVex.Theme.NoActionBar",
        ScreenOrientation = ScreenOrientation.Portrait
        )]
    public class CouponsView : LUActivity<CouponsViewModel>, ViewPager.IOnPageChangeListener
    {
        Android.Support.V7.Widget.Toolbar _toolbar;
        BindableViewPager _pager;

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            // unused
        }

        public void OnPageScrollStateChanged(int state)
        {
           // unused
        }

        public void OnPageSelected(int position)
        {
            // unused
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The content view must be set before the FindViewById calls, or the lookups find
            // nothing.
            SetContentView(Resource.Layout.activity_coupons);

            _pager = FindViewById<BindableViewPager>(Resource.Id.coupons__detailed_view_view_pager);
            // Passing false draws pages in their normal order. The transformer moves page content
            // while pages scroll.
            _pager.SetPageTransformer(false, new ViewPagerParallaxTransformer());
            _pager.AddOnPageChangeListener(this);

            SetSupportActionbar();
        }

        void SetSupportActionbar()
        {
            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.coupons__toolbar);

            // The toolbar has to be installed as the support action bar before SupportActionBar is
            // used, because the no-action-bar theme gives no bar of its own.
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.close);

            ImageView toolbarTitle = FindViewById<ImageView>(Android.Resource.Id.Home);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the id the close indicator reports. Returning true stops the base class
                // from handling it as well.
                case Android.Resource.Id.Home:
                    ViewModel.CloseCommand.Execute();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
