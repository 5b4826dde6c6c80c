/*
 * Activity base that keeps its content fragments on one NMNavigationStack in the subclass's
 * container, and makes the layout's toolbar the support action bar. Each shown request either
 * pushes its fragment or, when the subclass asks for it, replaces the whole stack with it as the
 * new root. Closing the top view model, or pressing back, pops the stack while more than the root
 * remains; otherwise the activity finishes or falls back to default back handling. The stack is
 * saved to and restored from the activity's bundle.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using MvvmCross.Core.Views;
using MvvmCross.Core.ViewModels;
using QuasaDex.MvvmCross.Core;

namespace QuasaDex.MvvmCross.Droid
{
    /// <summary>
    /// Activity that shows the fragments of its requests on a navigation stack in one container;
    /// back pops the stack and finishes the activity at its root fragment.
    /// </summary>
    public abstract class NMNavigationActivity<TViewModel>
        : NMAppCompatActivity<TViewModel>
        where TViewModel : NMViewModel
    {
        private NMNavigationStack _navigationStack;

        protected abstract int ToolbarResourceId { get; }

        protected abstract int ContentContainerResourceId { get; }

        protected NMNavigationStack NavigationStack
        {
            // Created on first use, since it needs SupportFragmentManager and the container id;
            // the change handler is attached only once, here.
            get
            {
                if (_navigationStack == null)
                {
                    _navigationStack = new NMNavigationStack(SupportFragmentManager, ContentContainerResourceId);
                    _navigationStack.NavigationStackChanged += OnNavigationStackChanged;
                }

                return _navigationStack;
            }
        }

        protected bool CanPopNavigationStack
        {
            get { return NavigationStack.CanPopFragmentKeepingRootFragment; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Only a recreated activity has a bundle; the stack then restores what
            // OnSaveInstanceState stored.
            if (bundle != null)
                NavigationStack.OnRestoreSavedInstanceState(bundle);
        }

        /// <summary>
        /// The toolbar of the layout becomes the support action bar as soon as the subclass sets its
        /// content view.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
            // ToolbarResourceId must name a Toolbar in the layout just set, because the lookup
            // runs right after it.
            SetSupportActionBar(FindViewById<Toolbar>(ToolbarResourceId));
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            NavigationStack.OnSaveInstanceState(outState);
        }

        protected virtual bool ShouldClearNavigationStackBeforeShowingRequest(MvxViewModelRequest request, Fragment fragment)
        {
            return false;
        }

        protected virtual void OnNavigationStackChanged(object sender, EventArgs e)
        {
        }

        public override void ShowRequestImmediately(MvxViewModelRequest request, Fragment fragment)
        {
            if (ShouldClearNavigationStackBeforeShowingRequest(request, fragment))
            {
                // The whole replacement of the stack is committed as one transaction.
                var transaction = SupportFragmentManager.BeginTransaction();
                NavigationStack.ReplaceWithRootFragment(transaction, fragment);
                transaction.Commit();
            }
            else
            {
                NavigationStack.PushFragment(fragment);
            }
        }

        /// <summary>
        /// Only the view model of the fragment on top can be closed.
        /// </summary>
        public override bool CanCloseViewModel(IMvxViewModel viewModel)
        {
            return NavigationStack.Count > 0
                   && (NavigationStack.CurrentFragment as IMvxView)?.ViewModel == viewModel;
        }

        public override void CloseViewModel(IMvxViewModel viewModel)
        {
            // When only the root fragment remains, closing its view model finishes the whole
            // activity.
            if (CanPopNavigationStack)
                NavigationStack.PopFragment();
            else
                Finish();
        }

        public override void OnBackPressed()
        {
            if (NavigationStack.CanPopFragmentKeepingRootFragment)
                NavigationStack.PopFragment();
            else
                base.OnBackPressed();
        }
    }
}
