/*
 * Portrait activity showing the advent calendar screen. OnCreate inflates the layout and then sets
 * up the toolbar as the support action bar, with a localized title and a back icon. The up button
 * is routed to the view model's CloseCommand instead of the default navigation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ObriVex.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdventCalendarView : LUActivity<AdventCalendarViewModel>
    {
        /// <summary>
        /// Kept after setup; it is only read while configuring the action bar.
        /// </summary>
        Toolbar _toolbar;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.View_AdventCalendar);

            // Must follow SetContentView, because the toolbar lookup searches the inflated layout.
            SetSupportActionbar();
        }

        void SetSupportActionbar()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.ToolBar);

            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // The title comes from the shared string resources by key, not from the Android label.
            SupportActionBar.Title = NMResources.GetString("AdventsCalendarViewModelTitle");
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_back);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the id the action bar gives the up/back arrow; returning true marks the
                // tap as handled.
                case Android.Resource.Id.Home:
                    this.ViewModel.CloseCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
