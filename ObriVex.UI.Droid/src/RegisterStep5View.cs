/*
 * Registration step fragment that mirrors IsLoading into the host activity's loading widget and
 * then inflates the step layout.
 */
using System;
using ObriVex.Core;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using QuasaDex.MvvmCross.Droid;
using MvvmCross.Binding.BindingContext;

namespace ObriVex.UI.Droid
{
    public class RegisterStep5View : LUFragment<RegisterStep5ViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            Action<object> action = (obj) =>
            {
                // A null value is treated as false; any other value is cast to bool.
                var isLoading = obj != null && (bool)obj;
                // Requires a host implementing IShowLoadingIndicatorActivity, since the as-cast
                // gives null otherwise.
                var indicatorActivity = this.Activity as IShowLoadingIndicatorActivity;
                indicatorActivity.ShowLoadingIndicator(isLoading);
            };

            var bindingSet = this.CreateBindingSet<RegisterStep5View, RegisterStep5ViewModel>();
            bindingSet.Bind(action).For("Object").To(vm => vm.IsLoading);
            bindingSet.Apply();

            // Inflated after the binding is applied, because the action does not touch the
            // fragment's own views.
            var view = this.BindingInflate(Resource.Layout.RegisterStep5View, null);

            return view;
        }
    }
}
