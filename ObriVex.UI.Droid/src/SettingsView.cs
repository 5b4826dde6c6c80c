/*
 * Portrait settings activity that installs a toolbar with a back arrow as its action bar and sends
 * both the arrow and the hardware back button to the view model's CloseCommand.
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
    [Activity (Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsView : LUActivity<SettingsViewModel>
    {
        Toolbar _toolbar;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.SettingsView);
            // Runs after SetContentView because the toolbar is found in the inflated layout.
            SetSupportActionbar ();
        }

        void SetSupportActionbar ()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            this.SetSupportActionBar (_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);
            // No title is set here, so the bar keeps the activity's default label.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_back_arrow_1);
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        this.ViewModel.CloseCommand.Execute();
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

		/// <summary>
		/// Base OnBackPressed is skipped, so back does not finish the activity by itself; closing
		/// goes through the view model, the same way as the toolbar arrow.
		/// </summary>
		public override void OnBackPressed ()
		{
			this.ViewModel.CloseCommand.Execute ();
		}

    }
}
