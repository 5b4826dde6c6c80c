// Stand-in for MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity: an AppCompat activity that loads the view model
// it was started for, binds against it and reports its lifecycle to the lifetime listener
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public abstract class MvxAppCompatActivity : Android.Support.V7.App.AppCompatActivity, IMvxView, IMvxBindingContextOwner
    {
        IMvxViewModel _viewModel;

        protected MvxAppCompatActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                BindingContext.DataContext = value;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            MvxAndroidLifetimeMonitor.Listener?.OnCreate(this);
            base.OnCreate(bundle);
            if (ViewModel == null)
                ViewModel = Mvx.Resolve<IMvxAndroidViewModelLoader>().Load(Intent, GetType().FindAssociatedViewModelType());
        }

        // The layout is inflated with the bindings of its elements.
        public override void SetContentView(int layoutResID)
            => SetContentView(((IMvxAndroidBindingContext)BindingContext).BindingInflate(layoutResID, null, false));

        protected override void OnStart()
        {
            base.OnStart();
            MvxAndroidLifetimeMonitor.Listener?.OnStart(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            MvxAndroidLifetimeMonitor.Listener?.OnResume(this);
        }

        protected override void OnPause()
        {
            MvxAndroidLifetimeMonitor.Listener?.OnPause(this);
            base.OnPause();
        }

        protected override void OnStop()
        {
            MvxAndroidLifetimeMonitor.Listener?.OnStop(this);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            MvxAndroidLifetimeMonitor.Listener?.OnDestroy(this);
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }
}
