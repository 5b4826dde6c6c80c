using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using ObriVex.Core;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Launcher: runs the setup and starts the app. It is also the view of the app start's
    /// SplashViewModel: as a host of the presenter it takes that request itself instead of
    /// starting a second splash screen.
    /// </summary>
    [Activity(Label = "@string/AppName", MainLauncher = true, NoHistory = true, Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashView : MvxSplashScreenActivity, IMvxView, INMSupportFragmentHost
    {
        public SplashViewModel ViewModel { get; set; }

        IMvxViewModel IMvxView.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (SplashViewModel)value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>().RegisterHost(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel?.OnViewModelWillDisappear();
        }

        protected override void OnDestroy()
        {
            Mvx.Resolve<INMSupportFragmentHostsSupportingPresenter>().UnregisterHost(this);
            base.OnDestroy();
        }

        #region INMSupportFragmentHost

        public bool CanShowRequest(MvxViewModelRequest request)
        {
            return request.ViewModelType == typeof(SplashViewModel);
        }

        /// <summary>
        /// Loads the view model into this activity, which is already on screen, so no fragment is
        /// created.
        /// </summary>
        public bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request)
        {
            ViewModel = (SplashViewModel)Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            ViewModel.OnViewModelWillAppear();
            return true;
        }

        public void ShowRequest(MvxViewModelRequest request, Android.Support.V4.App.Fragment fragment)
        {
        }

        public bool CanCloseViewModel(IMvxViewModel viewModel)
        {
            return false;
        }

        public void CloseViewModel(IMvxViewModel viewModel)
        {
        }

        public bool ChangePresentation(MvxPresentationHint hint)
        {
            return false;
        }

        #endregion
    }
}
