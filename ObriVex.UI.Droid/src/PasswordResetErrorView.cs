/*
 * Fragment for the password reset error page; OnCreateView runs the base, then returns the layout
 * inflated with bindings to its view model.
 */
using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Error page of PasswordResetHostView, bound in the layout.
    public class PasswordResetErrorView : LUFragment<PasswordResetErrorViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.PasswordResetErrorView, null);
        }
    }
}
