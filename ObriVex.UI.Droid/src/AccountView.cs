/*
 * Inflates the account layout with MvvmCross bindings and attaches an AccountViewAdapter to its
 * recycler view. The adapter is created while the fragment's binding context is pushed on the
 * registration stack, so bindings it sets up resolve against this fragment's context.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace ObriVex.UI.Droid
{
    public class AccountView : LUFragment<ObriVex.Core.AccountViewModel>
    {

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = this.BindingInflate(Resource.Layout.view_account, container, false);

            // The using block limits the registration to creating and assigning the adapter; it is
            // removed again before the view is returned.
            using (new MvxBindingContextStackRegistration<MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext>(this.BindingContext as MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext))
            {
                var adapter = new AccountViewAdapter();
                var accountContentContainer = view.FindViewById<MvxRecyclerView>(Resource.Id.account__content_container);
                accountContentContainer.Adapter = adapter;
            }

            return view;
        }
    }
}
