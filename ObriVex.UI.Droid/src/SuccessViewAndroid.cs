/*
 * Portrait activity that only shows the SuccessViewAndroid layout. Its SuccessViewModelAndroid and
 * any bindings in that layout are wired through the LUActivity base, and no further behaviour is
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
    [Activity (Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SuccessViewAndroid : LUActivity<SuccessViewModelAndroid>
    {
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.SuccessViewAndroid);
		}
    }
}
