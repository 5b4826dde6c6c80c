/*
 * Asks the user to confirm deleting the account, with bindings in the layout. The toolbar becomes
 * the action bar with a close icon as its Up button, and pressing Up runs the view model's
 * CloseCommand instead of the default Up navigation.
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
    /// Asks whether the account should be deleted; the form is bound in the layout.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeleteAccountConfirmationView : LUActivity<DeleteAccountConfirmationViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DeleteAccountConfirmationView);

            // With the NoActionBar theme, SupportActionBar is only available after this call,
            // which the next lines need.
            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_close);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
