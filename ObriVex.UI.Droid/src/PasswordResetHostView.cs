/*
 * Hosts the password reset flow in a portrait activity whose fragment stack accepts the reset,
 * success and error view models. Closing the host's own view model finishes the whole activity,
 * and closing any other goes through the base stack. Showing success clears the stack first. The
 * toolbar's home button, and back when nothing can be popped, run the view model's
 * ShowLoginViewModelOrCloseCommand. Fragments toggle the loading widget through
 * IShowLoadingIndicatorActivity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName",
        Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PasswordResetHostView
        : LUNavigatingActivity<PasswordResetHostViewModel>, IShowLoadingIndicatorActivity
    {
        private Toolbar _toolbar;

        public PasswordResetHostView()
        {
            // Registered at construction, so the set is filled before OnCreate runs.
            var supportedVmTypes = new List<Type>
            {
                typeof(PasswordResetViewModel),
                typeof(PasswordResetSuccessViewModel),
                typeof(PasswordResetErrorViewModel)
            };
            this.SetSupportedViewModels(supportedVmTypes);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PasswordResetHostView);
        }

        public override bool CanCloseViewModel(IMvxViewModel viewModel)
        {
            // Compared by exact runtime type, so the host's own view model can always be closed
            // here.
            if (viewModel.GetType() == ViewModel.GetType())
            {
                return true;
            }

            return base.CanCloseViewModel(viewModel);
        }

        public override void CloseViewModel(IMvxViewModel viewModel)
        {
            if (viewModel.GetType() == ViewModel.GetType())
            {
                // Finishing the activity removes all of its fragments at once instead of popping
                // one.
                this.Finish();
                return;
            }

            base.CloseViewModel(viewModel);
        }

        protected override bool ShouldClearNavigationStackBeforeShowingRequest(
            MvxViewModelRequest request, Android.Support.V4.App.Fragment fragment)
        {
            // Only success clears the stack, so back from it cannot return to the reset form;
            // reset and error screens are pushed on top.
            return request.ViewModelType == typeof(PasswordResetSuccessViewModel);
        }

        protected override void OnNavigationStackChanged(object sender, EventArgs e)
        {
            // Runs on each stack change: the title is hidden and the up button always shows the
            // close icon.
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            if (CanPopNavigationStack)
            {
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.IconClose);
            }
            else
            {
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.IconClose);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The toolbar up button reports Android's Home id; returning true consumes the
                // event.
                case Android.Resource.Id.Home:
                    ViewModel.ShowLoginViewModelOrCloseCommand.Execute();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public void ShowLoadingIndicator(bool shouldShow)
        {
            var loadingIndicator = FindViewById<LoadingProcessWidget>(Resource.Id.loadingProcessWidget);
            if (shouldShow)
            {
                loadingIndicator.Visibility = ViewStates.Visible;
                return;
            }

            // Gone rather than Invisible, so the hidden widget takes no layout space.
            loadingIndicator.Visibility = ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            // If the stack can pop, the base handles back; otherwise the view model's command runs
            // in place of the base behaviour.
            if (NavigationStack.CanPopFragment)
            {
                base.OnBackPressed();
                return;
            }

            ViewModel.ShowLoginViewModelOrCloseCommand.Execute();
        }
    }
}
