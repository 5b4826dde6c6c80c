using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Edits the name; the form is bound in the layout.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditAccountNameView : LUActivity<EditAccountNameViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.EditAccountNameView);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_back_arrow_1);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The view model has no close command, so the screen simply finishes.
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
