using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Start screen of a logged-out user: the login form and the way to registration, bound in the layout.
    // Also hosts the password reset pages as fragments over that form; with none shown it is the plain form.
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class IntroView : LUNavigatingActivity<IntroViewModel>, IShowLoadingIndicatorActivity
    {
        public IntroView()
        {
            SetSupportedViewModels(new[] { typeof(PasswordResetEmailViewModel), typeof(PasswordResetConfirmationViewModel) });
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.IntroView);
        }

        // As in PasswordResetRequestHostView: Back on the confirmation does not reopen the email form.
        protected override bool ShouldClearNavigationStackBeforeShowingRequest(MvxViewModelRequest request, Android.Support.V4.App.Fragment fragment)
        {
            return request.ViewModelType == typeof(PasswordResetConfirmationViewModel);
        }

        // The fragment container covers the form only while a page is shown.
        protected override void OnNavigationStackChanged(object sender, EventArgs e)
        {
            FindViewById(Resource.Id.fragmentContainer).Visibility = NavigationStack.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        // Closing or leaving a page returns to the form, not out of the app.
        public override void CloseViewModel(IMvxViewModel viewModel)
        {
            NavigationStack.PopFragment();
        }

        public override void OnBackPressed()
        {
            if (NavigationStack.CanPopFragment)
                NavigationStack.PopFragment();
            else
                base.OnBackPressed();
        }

        public void ShowLoadingIndicator(bool shouldShow)
        {
            FindViewById<LoadingProcessWidget>(Resource.Id.loadingProcessWidget).Visibility = shouldShow ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
