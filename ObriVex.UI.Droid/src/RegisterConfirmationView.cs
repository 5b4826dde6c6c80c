using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Last page of the registration in RegistrationHostView, bound in the layout.
    public class RegisterConfirmationView : LUFragment<RegisterConfirmationViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.RegisterConfirmationView, null);
        }
    }
}
