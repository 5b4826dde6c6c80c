/*
 * Shows a screen built from a fixed layout, with a toolbar used as the action bar. Its up arrow
 * closes the screen through the view model's close command. OnCreate sets the content view before
 * setting up the toolbar, because the toolbar is found inside that layout.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Support.V7.Widget;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class McCafeView: LUActivity<McCafeViewModel>
    {
        private Toolbar _toolbar;

        #region Lifecycle

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.McCafeView);
            // Must follow SetContentView, or FindViewById finds no toolbar.
            SetSupportActionbar();

           

        }

        #endregion

        #region GUI

        private void SetSupportActionbar()
        {
            this._toolbar = FindViewById<Toolbar>(Resource.Id.AppBarWidget);

            this.SetSupportActionBar(this._toolbar);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);


            // The title is fixed here, not taken from the view model.
            this.SupportActionBar.Title = "McCafe";
            this.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_action_back);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Up arrow closes through the view model.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Runs without a CanExecute check; returning true marks the tap as handled.
                this.ViewModel.CloseCommand.Execute();
                return true;
            }
            // Any other menu item goes to the base handling.
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
