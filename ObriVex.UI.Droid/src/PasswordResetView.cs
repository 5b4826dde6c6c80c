/*
 * Password reset fragment that mirrors the view model's IsLoading into the host activity's loading
 * widget and inflates the change password layout.
 */
using System;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    public class PasswordResetView : LUFragment<PasswordResetViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            Action<object> action = (obj) =>
            {
                // A null value counts as not loading; any other value is cast to bool.
                var isLoading = obj != null && (bool)obj;
                // The host must implement IShowLoadingIndicatorActivity, because the as-cast gives
                // null otherwise.
                var indicatorActivity = this.Activity as IShowLoadingIndicatorActivity;
                indicatorActivity.ShowLoadingIndicator(isLoading);
            };

            var bindingSet = this.CreateBindingSet<PasswordResetView, PasswordResetViewModel>();
            // The action is the binding target under the Object name and receives each IsLoading
            // value.
            bindingSet.Bind(action).For("Object").To(vm => vm.IsLoading);
            bindingSet.Apply();

            var view = this.BindingInflate(Resource.Layout.ChangePasswordView, null);
            return view;
        }
    }
}
