/*
 * First registration step fragment, where the user enters an email. It inflates the bound layout
 * and links IsLoading to the host activity's loading indicator. Pressing Done on the email field
 * submits through SetEmailCommand. It also adds a FAQ menu item that runs ShowFaqHelpCommand.
 */
using System;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using Android.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace ObriVex.UI.Droid
{
	public class RegisterStep1View : LUFragment<RegisterStep1ViewModel>
	{
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
            // Without this flag Android never calls OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;

            var view = this.BindingInflate (Resource.Layout.View_RegisterStep1, null);

            var set = this.CreateBindingSet<RegisterStep1View, RegisterStep1ViewModel>();
            set.Bind(new Action<object>(obj => {
                // A null IsLoading counts as false; the host activity must implement
                // IShowLoadingIndicatorActivity.
                var loading = (obj != null) && ((bool)obj);
                var activity = Activity as IShowLoadingIndicatorActivity;
                activity.ShowLoadingIndicator(loading);
            })).For("Object").To(vm => vm.IsLoading);
            set.Apply();

            var editText = view.FindViewById<EditText>(Resource.Id.RegisterStep1View_EmailField);
            editText.EditorAction += (sender, e) => {
				// Only the keyboard's Done action submits, and only when the command can run, so
				// an invalid email leaves the keyboard open.
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Done) {
					if (this.ViewModel.SetEmailCommand.CanExecute()) {
						// The keyboard is closed before the command runs, so it does not cover any
						// follow-up UI.
						this.Activity.CloseSoftKeyboard();
						this.ViewModel.SetEmailCommand.Execute();
					}
				}
			};

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) 
		{
			// Adds this step's items, including the FAQ entry, to the activity's menu.
			inflater.Inflate (Resource.Menu.RegistrationStep1, menu);
			base.OnCreateOptionsMenu (menu, inflater);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId) {
			// Menu items not handled here fall through to the base handler.
			case Resource.Id.RegisterStep1View_Menu_FAQ:
				this.ViewModel.ShowFaqHelpCommand.Execute ();
				return true;
			}

			return base.OnOptionsItemSelected (item);
		}        
   }
}
