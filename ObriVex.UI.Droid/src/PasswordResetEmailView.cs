/*
 * Fragment for the password-reset email step. It binds the view model's IsLoading to the host
 * activity's loading indicator and inflates its layout with MvvmCross bindings. The up button runs
 * CloseCommand.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using ObriVex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace ObriVex.UI.Droid
{
    public class PasswordResetEmailView : LUFragment<PasswordResetEmailViewModel>
	{
		Toolbar _toolbar;

		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// The base view is discarded; the returned view comes from BindingInflate below.
			base.OnCreateView (inflater, container, savedInstanceState);		

			var set = this.CreateBindingSet<PasswordResetEmailView, PasswordResetEmailViewModel>();
			// A null IsLoading counts as false. The host activity must implement
			// IShowLoadingIndicatorActivity for the indicator call to work.
			set.Bind(new Action<object>(obj => {
				var loading = (obj != null) && ((bool)obj);
				var activity = Activity as IShowLoadingIndicatorActivity;
				activity.ShowLoadingIndicator(loading);
			})).For("Object").To(vm => vm.IsLoading);
			set.Apply();

			// A null root means the layout is not attached here; the fragment manager attaches the
			// returned view.
			var view = this.BindingInflate (Resource.Layout.View_PasswordResetEmail, null);


			return view;
		}
 

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId) {
			// The up arrow closes the screen through the view model and consumes the event.
			case Android.Resource.Id.Home:
				this.ViewModel.CloseCommand.Execute();
				return true;
			}

			return base.OnOptionsItemSelected (item);
		}
        
	}
}
