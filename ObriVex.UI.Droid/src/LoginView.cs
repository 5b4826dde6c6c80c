/*
 * Portrait activity for the login form; it only sets its layout, and the layout's bindings to the
 * view model do the rest.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // The login form, bound in the layout.
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginView : LUActivity<LoginViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LoginView);
        }
    }
}
