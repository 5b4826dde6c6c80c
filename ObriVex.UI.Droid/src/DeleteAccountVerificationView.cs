/*
 * An activity that shows the delete-account password form from its layout, with a toolbar whose up
 * button shows a close icon; tapping it runs the view model's CloseCommand rather than finishing
 * the activity here.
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
    /// Takes the password that confirms the deletion; the form is bound in the layout.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeleteAccountVerificationView : LUActivity<DeleteAccountVerificationViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.DeleteAccountVerificationView);

            // The toolbar is looked up in the inflated layout, so this must follow SetContentView,
            // and SupportActionBar is only used after it is set here.
            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_close);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The view model leaves through a dismiss-modal hint.
                ViewModel.CloseCommand.Execute();
                return true;
            }
            // Any other menu item keeps the default handling.
            return base.OnOptionsItemSelected(item);
        }
    }
}
