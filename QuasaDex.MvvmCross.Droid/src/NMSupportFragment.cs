using Android.OS;
using Android.Support.V4.App;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.MvvmCross.Core;
using QuasaDex.MvvmCross.Droid.Fragging;
using QuasaDex.MvvmCross.Droid.Fragging.Fragments;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    /// <summary>
    /// Base fragment that turns Android lifecycle and hidden-state changes into exactly one
    /// will-appear or will-disappear call on its view model per visibility change.
    /// </summary>
    [MvxOwnedViewModelFragment]
    public class NMSupportFragment : MvxFragment
    {
        private const string LogTag = nameof(NMSupportFragment);
        private const string IsVisibleSavedStateKey = "IsVisibleSavedStateKey";
        private bool _isShown;
        /// <summary>
        /// Defaults to true so a freshly created fragment, which has no saved state, is treated as
        /// visible on its first start; it follows the fragment's hidden changes after that.
        /// </summary>
        private bool _wasFragmentVisibleBeforeDestroy = true;

        public NMSupportFragment()
        {
        }

        public new NMViewModel ViewModel
        {
            get { return (NMViewModel) base.ViewModel; }
            set { base.ViewModel = value; }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            NMLog.Log(LogTag, "({0}/{1}).OnCreate (savedInstanceState: {2})", this, ViewModel.GetHashCode(), savedInstanceState);

            if (savedInstanceState != null)
            {
                // A fragment that was hidden when its state was saved stays hidden after restore,
                // so OnStart will not report it as shown.
                _wasFragmentVisibleBeforeDestroy = savedInstanceState.GetBoolean(IsVisibleSavedStateKey);
                NMLog.Log(LogTag, "{0} {1}: OnViewStateRestored; wasVisible? {2}",
                    this, GetHashCode(), _wasFragmentVisibleBeforeDestroy ? "Yes" : "No");
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // Records visibility at save time; OnCreate reads it back to decide whether the
            // restored fragment should report itself as shown.
            outState.PutBoolean(IsVisibleSavedStateKey, IsVisible);

            NMLog.Log(LogTag, "({0}/{1}).OnSaveInstanceState (outState: {2})", this, ViewModel.GetHashCode(), outState);
        }

        public override void OnStart()
        {
            base.OnStart();
            NMLog.Log(LogTag, "({0}/{1}).OnStart ()", this, ViewModel.GetHashCode());

            // Runs on every start, so a cached single-instance view model of this type is dropped
            // each time the fragment comes back to the foreground.
            RemoveViewModelFromCacheIfNecessary();

            // note: this is necessary to make sure we're in the appropriate state when VMs are restored (e.g. deep link)
            if (_wasFragmentVisibleBeforeDestroy)
                NotifyOnShown();
        }

        public override void OnHiddenChanged(bool hidden)
        {
            NMLog.Log(LogTag, "{0} {1}: OnHiddenChanged; hidden? {2}", this, GetHashCode(), hidden ? "Yes" : "No");

            base.OnHiddenChanged(hidden);

            _wasFragmentVisibleBeforeDestroy = !hidden;
            if (hidden)
            {
                NotifyOnHidden();
            }
            else
            {
                NotifyOnShown();
            }
        }

        /// <summary>
        ///     This will prevent logging out of a user that's logged in when app is in the background and then they login
        ///     and then any other user tries to access the app.
        ///     <example>
        ///         1. go to landing activity
        ///         2. add screen that requires viewmodelparameter
        ///         3. logout
        ///         4. put app in background
        ///         5. login
        ///         6. bring app to foreground
        ///         7. will force 'log out again'
        ///     </example>
        /// </summary>
        private void RemoveViewModelFromCacheIfNecessary()
        {
            var viewModelCache = Mvx.Resolve<IMvxMultipleViewModelCache>();
            viewModelCache.GetAndClear(ViewModel.GetType(), "singleInstanceCache");
        }

        public override void OnStop()
        {
            base.OnStop();

            // Pairs with the shown call in OnStart; the _isShown guard keeps it from firing twice
            // if the fragment was already hidden.
            NotifyOnHidden();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            NMLog.Log(LogTag, "({0}/{1}).OnDestroy ()", this, ViewModel.GetHashCode());
        }

        private void NotifyOnShown()
        {
            // Guard against repeated lifecycle callbacks, e.g. OnStart followed by
            // OnHiddenChanged(false), so the view model gets a single will-appear per showing.
            if (_isShown)
                return;

            _isShown = true;
            OnShown();
        }

        private void NotifyOnHidden()
        {
            // A fragment that never reported shown must not report hidden, keeping appear and
            // disappear calls strictly alternating.
            if (!_isShown)
                return;

            _isShown = false;
            OnHidden();
        }

        /// <summary>
        /// Overrides must call the base so the view model still receives OnViewModelWillAppear.
        /// </summary>
        public virtual void OnShown()
        {
            NMLog.Log(LogTag, "{0} {1}: OnShown; wasVisible? {2} isHidden? {3} isVisible? {4}",
                this, GetHashCode(), _wasFragmentVisibleBeforeDestroy ? "Yes" : "No", IsHidden ? "Yes" : "No",
                IsVisible ? "Yes" : "No");

            ViewModel.OnViewModelWillAppear();
        }

        public virtual void OnHidden()
        {
            NMLog.Log(LogTag, "{0} {1}: OnHidden; isHidden? {2} isVisible? {3}",
                this, GetHashCode(), IsHidden ? "Yes" : "No", IsVisible ? "Yes" : "No");

            ViewModel.OnViewModelWillDisappear();
        }
    }

    /// <summary>
    /// Typed variant so subclasses read ViewModel without casting; the cast throws if the bound
    /// view model is not a TViewModel.
    /// </summary>
    public abstract class NMSupportFragment<TViewModel> : NMSupportFragment
        where TViewModel : NMViewModel
    {
        protected NMSupportFragment()
        {
        }

        public new TViewModel ViewModel
        {
            get { return (TViewModel) base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
