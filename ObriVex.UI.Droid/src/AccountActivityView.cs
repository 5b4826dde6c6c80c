/*
 * Builds the screen in a fixed order: the layout must be set before FindViewById finds the toolbar
 * and list, and the toolbar must become the support action bar before SupportActionBar is used.
 * Rows come from AccountActivityAdapter; leaving goes through the view model's CloseCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using ObriVex.Core;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Loyalty point activity as a list, with a back-arrow toolbar.
    /// </summary>
    [Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AccountActivityView : LUActivity<AccountActivityViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AccountActivityView);

            // SupportActionBar is null until this call, so the next two lines depend on it.
            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.N_icon_back_arrow_1);

            // The adapter is created with this activity's binding context on the stack, so its rows bind here.
            using (new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
            {
                FindViewById<MvxRecyclerView>(Resource.Id.recylerView).Adapter = new AccountActivityAdapter();
            }
        }

        /// <summary>
        /// Only the up arrow is handled here, returning true to consume it; every other item falls
        /// through to the base handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
