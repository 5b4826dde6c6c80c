/*
 * Hosts the registration steps, the step 5 detail page and the three result pages as fragments in
 * one navigation stack, and shows the loading indicator on request. Showing the confirmation or
 * step 1 clears the stack first, the toolbar's Up button acts as Back, and Back from the last page
 * clears the entered data before the base handler leaves the activity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Hosts the registration steps and their result pages as fragments and shows their loading
    // indicator.
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegistrationHostView : LUNavigatingActivity<RegistrationHostViewModel>, IShowLoadingIndicatorActivity
    {
        public RegistrationHostView()
        {
            // Requests for exactly these view model types are shown as fragments inside this
            // activity.
            SetSupportedViewModels(new[]
            {
                typeof(RegisterStep1ViewModel),
                typeof(RegisterStep2ViewModel),
                typeof(RegisterStep3ViewModel),
                typeof(RegisterStep4ViewModel),
                typeof(RegisterStep5ViewModel),
                typeof(RegisterStep5DetailViewModel),
                typeof(RegisterConfirmationViewModel),
                typeof(RegisterInvalidAgeViewModel),
                typeof(RegisterEmailAlreadyExistViewModel)
            });
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RegistrationHostView);
        }

        // The confirmation ends the registration and step 1 starts a new one, so Back cannot
        // return to the pages before them.
        protected override bool ShouldClearNavigationStackBeforeShowingRequest(
            MvxViewModelRequest request, Android.Support.V4.App.Fragment fragment)
        {
            // Example: showing step 2 keeps step 1 on the stack, while showing the confirmation
            // empties the stack first.
            return request.ViewModelType == typeof(RegisterConfirmationViewModel)
                || request.ViewModelType == typeof(RegisterStep1ViewModel);
        }

        protected override void OnNavigationStackChanged(object sender, EventArgs e)
        {
            // Runs on every stack change, so each page keeps the title hidden and the Up arrow
            // shown.
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // Routing Up through OnBackPressed gives it the same pop-or-leave behaviour and
                // data clearing as the Back key.
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        // Leaving the registration drops the data entered so far.
        public override void OnBackPressed()
        {
            // Checked before the base call, which pops a page or leaves; with no page left to pop,
            // Back leaves the registration, so the data is cleared.
            if (!CanPopNavigationStack)
                ViewModel.ClearDataCommand.Execute();
            base.OnBackPressed();
        }

        public void ShowLoadingIndicator(bool shouldShow)
        {
            var loadingIndicator = FindViewById<LoadingProcessWidget>(Resource.Id.loadingProcessWidget);
            loadingIndicator.Visibility = shouldShow ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
