/*
 * Portrait activity for the top rewards info screen. OnCreate inflates the layout, sets up the
 * toolbar with the view model's title and a close icon, and attaches a TopRewardsInfoViewAdapter
 * to the recycler view. The adapter is created inside the activity's binding context. The up
 * button runs CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ObriVex.Core;
using QuasaDex.Misc.Core;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TopRewardsInfoView : LUActivity<TopRewardsInfoViewModel>
    {
        Toolbar _toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_TopRewardsInfo);

            SetSupportActionbar();

            var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.TopRewardsInfoView_RecyclerView);

            // Pushing this activity's binding context lets the adapter created inside the using
            // block bind its rows against it; the context is popped on dispose.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var topRewardsAdapter = new TopRewardsInfoViewAdapter();

                // The recycler view gets its items through its own binding; the adapter only
                // supplies row layouts.
                recyclerView.Adapter = topRewardsAdapter;
            }
        }

        void SetSupportActionbar()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.ToolBar);

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // Needs the ViewModel to be loaded by base.OnCreate, which runs before this method.
            SupportActionBar.Title = ViewModel.ViewTitle;
            // The up button uses an X icon because the screen is closed rather than navigated back
            // from.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_x_button);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Returning true stops the base class from also handling the up button.
                case Android.Resource.Id.Home:
                    this.ViewModel.CloseCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

    }
}
