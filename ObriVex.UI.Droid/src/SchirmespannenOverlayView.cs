/*
 * Overlay activity for SchirmespannenOverlayViewModel; the close image and the back key both
 * execute CloseCommand, and the back key does so only after the base back handling has run.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using Android.Widget;


namespace ObriVex.UI.Droid
{
	[Activity(Theme = "@style/ObriVex.Theme.NoActionBar.Overlay", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SchirmespannenOverlayView : LUActivity<SchirmespannenOverlayViewModel>
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.SchirmespannenOverlayView);

			// Its layout must hold an ImageView with the GlobalAppOverlayView_CloseButton id, the
			// same id the global app overlay uses.
			var closeButton = FindViewById<ImageView>(Resource.Id.GlobalAppOverlayView_CloseButton);
            closeButton.Click += (sender, e) =>
            {
                ViewModel.CloseCommand.Execute();
            };
		}

                public override void OnBackPressed()
        {
            base.OnBackPressed();
            ViewModel.CloseCommand.Execute();
        }
    }
}
