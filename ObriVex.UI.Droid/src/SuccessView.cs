using Android.App;
using Android.Content.PM;
using Android.OS;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Success screen after an account edit; title, details and close button are bound in the layout.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SuccessView : LUActivity<SuccessViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SuccessView);
        }

        /// <summary>
        /// Back closes through the view model, as the close button does.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.CloseCommand.Execute();
        }
    }
}
