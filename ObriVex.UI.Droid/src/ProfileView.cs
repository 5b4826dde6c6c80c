/*
 * Portrait profile activity that lists profile data in a recycler view and switches between
 * viewing and editing through action bar menu items. OnCreate binds a callback to the view model's
 * IsEditMode. Each change swaps which of the edit and save items is visible and updates the bar
 * title, and leaving edit mode also hides the keyboard. The menu is stored once Android creates
 * it, and the callback checks for it first, because the binding is applied in OnCreate and its
 * first value can arrive before OnCreateOptionsMenu has run.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ObriVex.Core;
using MvvmCross.Droid.Platform;
using Android.Content;
using Java.Lang;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Views;
using QuasaDex.Resources.Core;
using Android.Content.PM;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using System;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ObriVex.UI.Droid
{
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProfileView : LUActivity<ProfileViewModel>
    {
        Toolbar _toolbar;
        /// <summary>
        /// Null until OnCreateOptionsMenu has run.
        /// </summary>
        IMenu _optionsMenu;

        /// <summary>
        /// Checks both that the menu exists and that it holds the profile items, so the later
        /// FindItem calls get non-null items.
        /// </summary>
        private bool IsOptionsMenuInflated {
            get {
                return _optionsMenu != null && _optionsMenu.FindItem (Resource.Id.profile_edit_button) != null;
            }
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.ProfileView);

            // The registration makes this activity's binding context current while the adapter is
            // created, so the adapter picks it up. Disposing the registration undoes this.
            using (var bindingContext = new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                var adapter = new ProfilViewAdapter ();
                var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.recylerView);
                recyclerView.Adapter = adapter;
            }

            SetSupportActionbar ();


            Action<object> action = obj => {
                // A null value is read as false, so the screen falls back to the non-edit state.
                var editMode = obj != null && (bool)obj;
                if (IsOptionsMenuInflated) {
                    HandleOptionsMenuItemVisiblity(editMode);

                }
                // Hides the soft keyboard whenever the value is not edit mode.
                if (!editMode) {
                    this.CloseSoftKeyboard ();
                }
            };

            var set = this.CreateBindingSet<ProfileView, ProfileViewModel> ();
            // IsEditMode is bound to the action through the "Object" target name, and the action
            // receives the value as obj.
            set.Bind (action)
                .For ("Object")
                .To (vm => vm.IsEditMode);
                
            set.Apply ();
        }

        
        protected override void OnResume ()
        {
            base.OnResume ();
            // Notifies the view model each time the activity comes back to the foreground.
            ViewModel.OnViewModelWillResume ();
        }

        protected override void OnPause ()
        {
            base.OnPause ();
            // Hides any open soft keyboard whenever the activity leaves the foreground.
            this.CloseSoftKeyboard ();
        }

        void SetSupportActionbar ()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar (_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);
            SupportActionBar.Title = NMResources.GetString ("ProfileViewTitleTextDroid");
            SupportActionBar.SetHomeAsUpIndicator (Resource.Drawable.N_icon_close);
        }

        public override bool OnCreateOptionsMenu (IMenu menu)
        {
            MenuInflater.Inflate (Resource.Menu.profile_menu, menu);

            // Kept so that the edit-mode callback can swap item visibility later.
            _optionsMenu = menu;

            return true;
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
            case Android.Resource.Id.Home:
                {
                    ViewModel.CloseCommand.Execute ();
                    return true;
                }
            case Resource.Id.profile_edit_button:
                {
                    ViewModel.EditModeCommand.Execute ();
                    return true;
                }
            case Resource.Id.profile_save_button:
                {
                    ViewModel.SaveCommand.Execute ();
                    return true;
                }
            }
            return base.OnOptionsItemSelected (item);
        }

        /// <summary>
        /// Exactly one of save and edit is visible after each call, and the title text changes with
        /// it. Callers must check IsOptionsMenuInflated first.
        /// </summary>
        void HandleOptionsMenuItemVisiblity (bool isInEditMode)
        {
            if (isInEditMode) {
                _optionsMenu.FindItem (Resource.Id.profile_save_button).SetVisible (true);
                _optionsMenu.FindItem (Resource.Id.profile_edit_button).SetVisible (false);
                SetActionBarTitle (NMResources.GetString ("ProfileViewEditBarButtonItemTitleDroid"));
            } else {
                _optionsMenu.FindItem (Resource.Id.profile_edit_button).SetVisible (true);
                _optionsMenu.FindItem (Resource.Id.profile_save_button).SetVisible (false);
                SetActionBarTitle (NMResources.GetString ("ProfileViewTitleTextDroid"));
            }
        }

        void SetActionBarTitle (string title)
        {
            // Writes to a TextView in the layout, not to SupportActionBar.Title, which
            // SetSupportActionbar set only once.
            FindViewById<TextView> (Resource.Id.profile_bartitle).Text = title;
        }
    }
}
