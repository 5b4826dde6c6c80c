/*
 * Portrait activity that only inflates the "email verification expired" layout; everything else is
 * handled by bindings and the view model.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Platform;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
	[Activity (Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegisterEmailVerificationExpiredView : LUActivity<RegisterEmailVerificationExpiredViewModel>
	{
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);
			// Any commands or text come from bindings in this layout.
			SetContentView (Resource.Layout.View_RegisterEmailVerificationExpired);
		}
	}
}
