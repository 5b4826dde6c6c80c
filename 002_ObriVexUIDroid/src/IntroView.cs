using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Start screen of a logged-out user: the login form and the way to registration, bound in the layout.
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class IntroView : LUActivity<IntroViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.IntroView);
        }
    }
}
