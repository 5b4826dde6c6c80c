using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Popup over the current screen (translucent theme); its buttons are bound in the layout and
    /// the view model dismisses it with a DismissPopupPresentationHint.
    /// </summary>
    [Activity(Theme = "@style/ObriVex.Theme.NoActionBar.Overlay", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PushNotificationMotivationView : LUActivity<PushNotificationMotivationViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PushNotificationMotivationView);
        }
    }
}
