using Android.App;
using Android.Content.PM;
using Fragment = Android.Support.V4.App.Fragment;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Shows no screen of its own. Its view model's Start requests Coupons and Rewards (both
    /// activities) before the view model is set here, so both requests wait until OnResume; then only
    /// the selected child's activity is started and this one finishes.
    /// </summary>
    [Activity(Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DealsHostView : LUActivity<DealsHostViewModel>
    {
        public override bool CanShowRequest(MvxViewModelRequest request)
        {
            return request.ViewModelType == typeof(CouponsViewModel) || request.ViewModelType == typeof(RewardsViewModel);
        }

        /// <summary>
        /// No fragment is loaded for the children: the request alone is queued.
        /// </summary>
        public override bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request)
        {
            ShowRequest(request, null);
            return true;
        }

        public override void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        {
            var selected = ViewModel.SelectedChildViewModelType == DealsHostViewModel.ChildViewModelType.Rewards
                ? typeof(RewardsViewModel)
                : typeof(CouponsViewModel);
            if (request.ViewModelType == selected)
            {
                StartActivity(Mvx.Resolve<IMvxAndroidViewModelRequestTranslator>().GetIntentFor(request));
                Finish();
            }
        }
    }
}
