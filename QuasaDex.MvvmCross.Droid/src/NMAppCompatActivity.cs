using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using QuasaDex.MvvmCross.Core;

namespace QuasaDex.MvvmCross.Droid
{
    /// <summary>
    /// Activity of an NMViewModel: it tells its view model when it appears and disappears, and, as a
    /// fragment host of the presenter, shows the fragment requests it accepts.
    /// </summary>
    public abstract class NMAppCompatActivity<TViewModel>
        : MvxAppCompatActivity,
          INMSupportFragmentHost
        where TViewModel : NMViewModel
    {
        /// <summary>
        /// Requests that arrive while the activity is not resumed wait here, because fragment
        /// transactions need the activity's views and state.
        /// </summary>
        private readonly List<(MvxViewModelRequest Request, Fragment Fragment)> _pendingRequests = new List<(MvxViewModelRequest, Fragment)>();
        private bool _isResumed;

        public new TViewModel ViewModel
        {
            get { return (TViewModel) base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Registered before the view model is loaded, so requests made by its Start reach this
            // host (they wait until the activity is resumed).
            Presenter?.RegisterHost(this);
            base.OnCreate(bundle);
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel.OnViewModelWillAppear();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _isResumed = true;

            var pendingRequests = _pendingRequests.ToArray();
            _pendingRequests.Clear();
            foreach (var pending in pendingRequests)
                ShowRequestImmediately(pending.Request, pending.Fragment);
        }

        protected override void OnPause()
        {
            _isResumed = false;
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
            ViewModel.OnViewModelWillDisappear();
        }

        protected override void OnDestroy()
        {
            Presenter?.UnregisterHost(this);
            base.OnDestroy();
        }

        private static INMSupportFragmentHostsSupportingPresenter Presenter
        {
            get
            {
                return Mvx.TryResolve<IMvxAndroidViewPresenter>(out var presenter)
                    ? presenter as INMSupportFragmentHostsSupportingPresenter
                    : null;
            }
        }

        #region INMSupportFragmentHost

        public virtual bool CanShowRequest(MvxViewModelRequest request)
        {
            return false;
        }

        public virtual bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request)
        {
            return false;
        }

        public virtual void ShowRequest(MvxViewModelRequest request, Fragment fragment)
        {
            if (_isResumed)
                ShowRequestImmediately(request, fragment);
            else
                _pendingRequests.Add((request, fragment));
        }

        public virtual void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        {
        }

        public virtual bool CanCloseViewModel(IMvxViewModel viewModel)
        {
            return false;
        }

        public virtual void CloseViewModel(IMvxViewModel viewModel)
        {
        }

        public virtual bool ChangePresentation(MvxPresentationHint hint)
        {
            return false;
        }

        #endregion
    }
}
