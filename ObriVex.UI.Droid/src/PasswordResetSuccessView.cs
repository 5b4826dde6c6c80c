/*
 * Fragment for the password reset success page; its layout is inflated with bindings and a null
 * parent, and the host attaches the returned view.
 */
using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Success page of PasswordResetHostView, bound in the layout.
    public class PasswordResetSuccessView : LUFragment<PasswordResetSuccessViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.PasswordResetSuccessView, null);
        }
    }
}
