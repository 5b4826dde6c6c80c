/*
 * Portrait card management activity that installs a toolbar as its support action bar with a back
 * arrow and a fixed title, and sends the arrow's Home item to the view model's CloseCommand.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ObriVex.Core;
using MvvmCross.Droid.Platform;
using Android.Content;
using Java.Lang;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using QuasaDex.Resources.Core;
using Android.Content.PM;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ObriVex.UI.Droid
{
    [Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CardManagementView : LUActivity<CardManagementViewModel>
    {
        Toolbar _toolbar;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.CardManagementView);
            // Has to run after SetContentView, because the toolbar is looked up in the inflated
            // layout.
            SetSupportActionbar ();
        }

        void SetSupportActionbar ()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar (_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);
            // The title is a fixed literal string, not a localized resource.
            SupportActionBar.Title = "Deine Aktivität";
            SupportActionBar.SetHomeAsUpIndicator (Resource.Drawable.N_icon_back_arrow_1);
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
            // The up arrow arrives as the Home item and closes through the view model instead of
            // default up navigation; any other item falls through to the base.
            case Android.Resource.Id.Home:
                {
                    ViewModel.CloseCommand.Execute ();
                    return true;
                }
            }
            return base.OnOptionsItemSelected (item);
        }
    }
}
