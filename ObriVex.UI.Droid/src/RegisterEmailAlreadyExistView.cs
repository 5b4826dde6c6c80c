using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Page of RegistrationHostView for an e-mail address already in use, bound in the layout.
    public class RegisterEmailAlreadyExistView : LUFragment<RegisterEmailAlreadyExistViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.RegisterEmailAlreadyExistView, null);
        }
    }
}
