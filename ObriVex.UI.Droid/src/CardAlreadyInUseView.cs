/*
 * Translucent portrait activity that shows the card-already-in-use layout; its view model and
 * bindings come from the generic LUActivity base, and nothing more is added here.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using ObriVex.Core;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace ObriVex.UI.Droid
{
	[Activity (Label = "@string/AppName", Theme = "@style/Theme.AppCompat.Translucent", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]			
	public class CardAlreadyInUseView : LUActivity<CardAlreadyInUseViewModel>
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			this.SetContentView (Resource.Layout.CardAlreadyInUseView);
		}
	}
}
