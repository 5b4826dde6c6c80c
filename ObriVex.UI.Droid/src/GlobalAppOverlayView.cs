/*
 * Overlay activity for GlobalAppOverlayViewModel whose close image and back key both end by
 * executing the view model's CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
	[Activity(Theme = "@style/ObriVex.Theme.NoActionBar.Overlay.GlobalApp", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GlobalAppOverlayView : LUActivity<GlobalAppOverlayViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.GlobalAppOverlayView);

			var closeButton = FindViewById<ImageView>(Resource.Id.GlobalAppOverlayView_CloseButton);
            closeButton.Click += (sender, e) =>
            {
                ViewModel.CloseCommand.Execute();
            };
		}

        public override void OnBackPressed()
        {
            // The base back handling runs first, so CloseCommand executes after the activity has
            // started finishing.
            base.OnBackPressed();
            ViewModel.CloseCommand.Execute();
        }
    }
}
