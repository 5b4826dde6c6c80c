using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Page of PasswordResetRequestHostView after the reset e-mail was sent, bound in the layout.
    public class PasswordResetConfirmationView : LUFragment<PasswordResetConfirmationViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.PasswordResetConfirmationView, null);
        }
    }
}
