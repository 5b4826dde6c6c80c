/*
 * Portrait activity showing the account deletion success layout, where the hardware back button is
 * routed to the view model's CloseCommand.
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

namespace ObriVex.UI.Droid
{
    [Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeleteAccountSuccessView : LUActivity<DeleteAccountSuccessViewModel>
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.DeleteAccountSuccessView);
        }

        /// <summary>
        /// Base OnBackPressed is not called, so back does not finish the activity by itself;
        /// leaving depends on what CloseCommand does.
        /// </summary>
        public override void OnBackPressed ()
        {
            base.ViewModel.CloseCommand.Execute ();
        }
    }
}
