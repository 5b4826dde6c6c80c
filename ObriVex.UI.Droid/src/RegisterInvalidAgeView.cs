using Android.OS;
using Android.Views;
using ObriVex.Core;

namespace ObriVex.UI.Droid
{
    // Page of RegistrationHostView for a user below the allowed age, bound in the layout.
    public class RegisterInvalidAgeView : LUFragment<RegisterInvalidAgeViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.RegisterInvalidAgeView, null);
        }
    }
}
