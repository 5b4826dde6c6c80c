/*
 * Support fragment bound to a view model through an MvvmCross binding context. OnCreate creates
 * the context and loads the view model if none was assigned, and OnDestroy clears the bindings.
 * BindingInflate inflates against that context, so it is only usable after OnCreate, when
 * BindingContext is no longer null.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Fragments;

namespace QuasaDex.MvvmCross.Droid.Fragging.Fragments
{
    /// <summary>
    /// Support fragment bound to its own view model, which it has from OnCreate on.
    /// </summary>
    public class MvxFragment : Fragment, IMvxFragmentView
    {
        private IMvxViewModel _viewModel;

        public IMvxBindingContext BindingContext { get; set; }

        public IMvxViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            BindingContext = new MvxAndroidBindingContext(Activity, ViewModel);
            // A view model set before OnCreate, e.g. by the host, is kept; only a null one is
            // replaced by the loader.
            if (ViewModel == null)
                ViewModel = MvxFragmentViewModelLoader.Load(this, Arguments);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            this.HandleSaveInstanceStateCalled(outState);
        }

        public override void OnDestroy()
        {
            BindingContext?.ClearAllBindings();
            base.OnDestroy();
        }

        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            // Attaches to the parent only when one is given; a null viewGroup inflates a detached
            // view.
            return BindingInflate(resourceId, viewGroup, viewGroup != null);
        }

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            return ((IMvxAndroidBindingContext) BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
        }
    }
}
