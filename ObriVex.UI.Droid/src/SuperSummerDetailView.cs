/*
 * Detail activity for SuperSummerDetailViewModel that shows a toolbar titled from the view model
 * and a MvxRecyclerView, and closes through CloseCommand when the toolbar's up arrow is tapped.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using ObriVex.Core;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Support.V7.Widget;
using MvvmCross.Binding.Droid.Widgets;
using MvvmCross.Platform;
using Android.Graphics;

namespace ObriVex.UI.Droid
{
	[Activity(Label = "@string/AppName", Theme = "@style/ObriVex.Theme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
	public class SuperSummerDetailView : LUActivity<SuperSummerDetailViewModel>
	{
		private Toolbar _toolbar;

		#region Lifecycle

	    protected override void OnCreate(Bundle savedInstanceState)
		{
		  base.OnCreate(savedInstanceState);

		  SetContentView(Resource.Layout.SuperSummerDetailView);
            // Must follow SetContentView, because the toolbar is looked up in that layout.
            SetSupportActionbar();

		  var recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.SuperSummerDetailView_RecyclerView);

		    // While this registration is alive, this activity's binding context is on the
		    // MvvmCross context stack, so the adapter created inside picks it up for binding its
		    // items.
		    using(new MvxBindingContextStackRegistration<IMvxAndroidBindingContext>(BindingContext as IMvxAndroidBindingContext))
		  {
                var adapter = new SuperSummerDetailViewRecyclerViewAdapter();
		    recyclerView.Adapter = adapter;
            }
            
		}
        #endregion

        #region GUI

        private void SetSupportActionbar()
        {
            this._toolbar = FindViewById<Toolbar>(Resource.Id.AppBarWidget);

            this.SetSupportActionBar(this._toolbar);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);


            // The title is read once here, so later Title changes do not reach the toolbar.
            this.SupportActionBar.Title = this.ViewModel.Title;
            this.SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_action_back);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow arrives as Android.Resource.Id.Home; returning true marks it handled,
            // so the base handling does not run.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.ViewModel.CloseCommand.Execute();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion
    }
}
