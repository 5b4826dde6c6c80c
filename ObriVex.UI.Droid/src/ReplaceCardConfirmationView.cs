/*
 * Translucent portrait activity that shows the card replacement confirmation layout. Its view
 * model and any bindings in the layout are wired by the LUActivity base, and no extra behaviour is
 * added here.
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
    [Activity (Theme = "@style/Theme.AppCompat.Translucent", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReplaceCardConfirmationView : LUActivity<ReplaceCardConfirmationViewModel>
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.ReplaceCardConfirmationView);
        }
    }
}
