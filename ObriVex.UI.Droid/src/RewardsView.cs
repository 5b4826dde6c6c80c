/*
 * Shows rewards in the coupon screen's layout: a bindable view pager with a parallax page
 * transformer, plus a toolbar set as the action bar with a close icon. Pressing Up runs the view
 * model's CloseCommand rather than the default navigation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Rewards as deal pages, like CouponsView (whose layout it shares); locked to portrait.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RewardsView : LUActivity<RewardsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_coupons);
            // Passing false keeps the normal drawing order of the pages; the transformer is
            // applied as they scroll.
            FindViewById<BindableViewPager>(Resource.Id.coupons__detailed_view_view_pager).SetPageTransformer(false, new ViewPagerParallaxTransformer());

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.coupons__toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.close);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Closing goes through the view model rather than finishing the activity here.
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
