/*
 * Portrait activity that only shows the card-replacement-not-allowed layout; its view model and
 * bindings are wired by the LUActivity base.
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
	[Activity (Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class CardReplacementNotAllowedView : LUActivity<CardReplacementNotAllowedViewModel>
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			this.SetContentView (Resource.Layout.CardReplacementNotAllowedView);
		}
	}
}
