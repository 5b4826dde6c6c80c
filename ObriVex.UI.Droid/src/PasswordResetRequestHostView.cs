/*
 * Hosts the password reset flow as a navigating activity whose fragments show the email entry and
 * the confirmation view models. The constructor registers those two types with the base before any
 * request arrives. A confirmation request clears the navigation stack before it is shown, and
 * closing any view model finishes the whole activity. The class also implements
 * IShowLoadingIndicatorActivity by toggling a loading widget in its layout.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Support.V4.App;
using System;
using Android.Runtime;
using System.Collections.Generic;
using Android.Content.PM;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    [Activity (Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PasswordResetRequestHostView : LUNavigatingActivity<PasswordResetRequestHostViewModel>, IShowLoadingIndicatorActivity
    {
        public PasswordResetRequestHostView ()
        {
            // Registered in the constructor, which runs before OnCreate, so the list is already in
            // place when the base handles the first request.
            var supportedVmTypes = new List<Type> ();
            supportedVmTypes.Add (typeof(PasswordResetEmailViewModel));
            supportedVmTypes.Add (typeof(PasswordResetConfirmationViewModel));
            SetSupportedViewModels (supportedVmTypes);
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.PasswordResetRequestHostView);
        }

        protected override void OnStart ()
        {
            base.OnStart ();
            // No toolbar is set in this class, so SupportActionBar must already exist by the time
            // OnStart runs.
            SetSupportActionbar ();
        }

        protected override bool ShouldClearNavigationStackBeforeShowingRequest (MvvmCross.Core.ViewModels.MvxViewModelRequest request, Android.Support.V4.App.Fragment fragment)
        {
            // True only for the confirmation view model, so the stack is cleared and the email
            // step is not left beneath the confirmation.
            return (request.ViewModelType == typeof(PasswordResetConfirmationViewModel));
        }

        protected override void OnNavigationStackChanged (object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any close request, whatever the view model, ends the activity and with it the whole
        /// reset flow.
        /// </summary>
        public override void CloseViewModel (MvvmCross.Core.ViewModels.IMvxViewModel viewModel)
        {
            Finish ();
        }

        void SetSupportActionbar ()
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_close_1);
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
            case Android.Resource.Id.Home: {
                this.ViewModel.CloseCommand.Execute ();
                return true;
            }
            }
            return base.OnOptionsItemSelected (item);
        }

        public void ShowLoadingIndicator(bool shouldShow)
        {
            var progressWidget = FindViewById<LoadingProcessWidget>(Resource.Id.loading_pswd);
            
            // Hiding uses Gone, so the hidden widget takes no space in the layout.
            if(shouldShow)
            {
                progressWidget.Visibility = ViewStates.Visible;
            } else {
                progressWidget.Visibility = ViewStates.Gone;
            }
        }
    }
}
