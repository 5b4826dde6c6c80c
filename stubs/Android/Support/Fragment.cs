// Stand-in for Android.Support.V4.App fragments of the Android Support library: fragments follow their host activity's lifecycle through the FragmentManager.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        // 0 none, 1 created, 2 view created, 3 started, 4 resumed
        int _state;
        ViewGroup _container;

        public Fragment()
        {
        }

        public Fragment(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FragmentActivity Activity => FragmentManager?.Host;

        public Context Context => Activity;

        public FragmentManager FragmentManager { get; internal set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        public View View { get; private set; }

        public bool HasOptionsMenu { get; set; }

        public bool IsAdded => FragmentManager != null;

        public bool IsDetached { get; internal set; }

        public bool IsHidden { get; internal set; }

        public bool IsResumed => _state == 4;

        public bool IsVisible => IsAdded && !IsHidden && View != null && _state >= 3;

        /// <summary>
        /// With no activity this falls back to shared resources, unlike the support library, which
        /// throws when the fragment is not attached.
        /// </summary>
        public global::Android.Content.Res.Resources Resources => Context?.Resources ?? global::Android.Content.Res.Resources.Shared;

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        /// <summary>
        /// Goes straight to the activity, so the result reaches the activity's handler, unlike the
        /// support library, which routes it back to this fragment's OnActivityResult.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        internal void MoveTo(int target)
        {
            while (_state < target)
            {
                switch (_state)
                {
                    case 0:
                        OnAttach(Activity);
                        // Every lifecycle call gets a null bundle, and this stub never calls
                        // OnSaveInstanceState, unlike the support library, which hands saved state
                        // back on re-creation.
                        OnCreate(null);
                        break;
                    case 1:
                        _container = Id <= 0 ? null : Activity.FindViewById<ViewGroup>(Id);
                        View = OnCreateView(Activity.LayoutInflater, _container, null);
                        if (View != null)
                        {
                            if (View.Parent == null) _container?.AddView(View);
                            OnViewCreated(View, null);
                        }
                        OnActivityCreated(null);
                        break;
                    case 2:
                        OnStart();
                        break;
                    case 3:
                        OnResume();
                        break;
                }
                _state++;
            }
            while (_state > target)
            {
                switch (_state)
                {
                    case 4:
                        OnPause();
                        break;
                    case 3:
                        OnStop();
                        break;
                    case 2:
                        OnDestroyView();
                        if (View != null) View.Parent?.RemoveView(View);
                        View = null;
                        break;
                    case 1:
                        OnDestroy();
                        OnDetach();
                        break;
                }
                _state--;
            }
        }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        /// <summary>
        /// The dialog is made and shown here and stays showing after OnStop, unlike the support
        /// library, which makes it before the view and hides it when the fragment stops.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            if (Dialog == null)
            {
                Dialog = OnCreateDialog(null);
                Dialog.SetCancelable(Cancelable);
                Dialog.DismissEvent += (sender, e) => FragmentManager?.BeginTransaction().Remove(this).Commit();
            }
            Dialog.Show();
        }

        public virtual void Dismiss()
        {
            if (Dialog != null)
            {
                Dialog.Dismiss();
            }
            else
            {
                FragmentManager?.BeginTransaction().Remove(this).Commit();
            }
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager _supportFragmentManager;

        public virtual FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this);

        protected internal override void DispatchState(int state) => SupportFragmentManager.DispatchState(state);

        protected internal override void DispatchCreateOptionsMenu(IMenu menu)
        {
            foreach (var fragment in SupportFragmentManager.MenuFragments) fragment.OnCreateOptionsMenu(menu, MenuInflater);
        }

        protected internal override bool DispatchOptionsItemSelected(IMenuItem item)
            => SupportFragmentManager.MenuFragments.Any(fragment => fragment.OnOptionsItemSelected(item));
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> _fragments = new List<Fragment>();
        int _state;
        int _nextIndex;

        internal FragmentManager(FragmentActivity host)
        {
            Host = host;
            // A manager made after the activity moved on starts at its state.
            DispatchState(host.State);
        }

        internal FragmentActivity Host { get; }

        public IList<Fragment> Fragments => _fragments.ToList();

        internal IEnumerable<Fragment> MenuFragments => _fragments.Where(f => f.HasOptionsMenu && !f.IsHidden && !f.IsDetached).ToList();

        public Fragment FindFragmentByTag(string tag) => _fragments.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => _fragments.LastOrDefault(f => f.Id == id);

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public bool ExecutePendingTransactions() => false;

        public void PutFragment(Bundle bundle, string key, Fragment fragment) => bundle.PutString(key, fragment.Tag);

        public Fragment GetFragment(Bundle bundle, string key) => FindFragmentByTag(bundle.GetString(key));

        // Activity state (1 created, 2 started, 3 resumed, else gone) as the highest fragment state
        internal void DispatchState(int activityState)
        {
            _state = activityState > 0 ? activityState + 1 : 0;
            foreach (var fragment in _fragments.ToList()) fragment.MoveTo(TargetOf(fragment));
        }

        int TargetOf(Fragment fragment) => fragment.IsDetached ? Math.Min(_state, 1) : _state;

        internal void Add(Fragment fragment, int containerViewId, string tag)
        {
            // Adding a fragment twice is silently ignored, unlike the support library, which
            // throws.
            if (_fragments.Contains(fragment)) return;
            fragment.FragmentManager = this;
            fragment.Id = containerViewId;
            // A fragment added without a tag gets a made-up one, unlike the support library, where
            // its tag stays null.
            fragment.Tag = tag ?? fragment.Tag ?? "android:fragment:" + _nextIndex++;
            _fragments.Add(fragment);
            fragment.MoveTo(TargetOf(fragment));
            MenuChanged(fragment);
        }

        // A fragment with a menu that comes, goes, is shown or hidden rebuilds the activity's options menu.
        void MenuChanged(Fragment fragment)
        {
            if (fragment.HasOptionsMenu) Host.InvalidateOptionsMenu();
        }

        internal void Remove(Fragment fragment)
        {
            if (!_fragments.Remove(fragment)) return;
            fragment.MoveTo(0);
            fragment.FragmentManager = null;
            MenuChanged(fragment);
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            if (!_fragments.Contains(fragment) || fragment.IsHidden == hidden) return;
            fragment.IsHidden = hidden;
            fragment.OnHiddenChanged(hidden);
            MenuChanged(fragment);
        }

        internal void SetDetached(Fragment fragment, bool detached)
        {
            if (!_fragments.Contains(fragment)) return;
            fragment.IsDetached = detached;
            fragment.MoveTo(TargetOf(fragment));
            MenuChanged(fragment);
        }

        internal void RemoveInContainer(int containerViewId)
        {
            foreach (var fragment in _fragments.Where(f => f.Id == containerViewId).ToList()) Remove(fragment);
        }
    }

    // Operations run in order when committed; the stand-in commits at once.
    public class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitFragmentOpen = 4097;
        public const int TransitFragmentClose = 8194;

        readonly FragmentManager _manager;
        readonly List<System.Action> _operations = new List<System.Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        FragmentTransaction Op(System.Action operation)
        {
            _operations.Add(operation);
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(() => _manager.Add(fragment, containerViewId, tag));

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
            => Op(() => _manager.RemoveInContainer(containerViewId)).Add(containerViewId, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Remove(Fragment fragment) => Op(() => _manager.Remove(fragment));

        public FragmentTransaction Hide(Fragment fragment) => Op(() => _manager.SetHidden(fragment, true));

        public FragmentTransaction Show(Fragment fragment) => Op(() => _manager.SetHidden(fragment, false));

        public FragmentTransaction Detach(Fragment fragment) => Op(() => _manager.SetDetached(fragment, true));

        public FragmentTransaction Attach(Fragment fragment) => Op(() => _manager.SetDetached(fragment, false));

        public FragmentTransaction SetTransition(int transit) => this;

        /// <summary>
        /// Nothing is recorded, unlike the support library, where Back reverses a transaction put
        /// on the back stack; SetTransition above likewise has no effect.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;

        /// <summary>
        /// Runs the operations at once and returns 0, unlike the support library, which runs them
        /// later and returns a negative number off the back stack.
        /// </summary>
        public int Commit()
        {
            foreach (var operation in _operations) operation();
            _operations.Clear();
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();
    }
}
