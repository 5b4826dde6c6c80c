/*
 * Keeps a stack of fragment tags for one container view and applies pushes and pops as fragment
 * transactions on the given FragmentManager, looking fragments up by tag rather than holding them.
 * A push hides the current top, and in AttachDetach mode also detaches it, before adding the new
 * fragment; a pop removes the top and shows the one below. Callers may pass their own transaction
 * to batch changes and must then commit it; otherwise push and pop begin and commit their own. The
 * tag list is saved to and restored from a bundle under a key tied to the container id, and each
 * change except restore raises NavigationStackChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    public enum NMNavigationStackMode
    {
        /// <summary>
        /// Fragments below the top are detached as well as hidden, which tears down their views.
        /// </summary>
        AttachDetach,
        /// <summary>
        /// Fragments below the top are only hidden, so their views stay alive.
        /// </summary>
        ShowHide
    }

    public class NMNavigationStack
    {
        private const bool EnableFragmentTransitions = true;
        private const string NavigationStackList = "NavigationStackList";
        private readonly FragmentManager _fragmentManager;
        private readonly int _containerResourceId;
        private readonly NMNavigationStackMode _mode;

        /// <summary>
        /// For example, container id 42 gives "NavigationStackList_42", so stacks for different
        /// containers can share one bundle without colliding.
        /// </summary>
        private string SavedStateBundleKey
        {
            get { return $"{NavigationStackList}_{_containerResourceId}"; }
        }

        /// <summary>
        /// Enumerates top first; replaced as a whole on restore.
        /// </summary>
        private Stack<string> _fragmentStack = new Stack<string>();
        /// <summary>
        /// Fallback for CurrentFragment: a fragment added in a transaction that has not executed
        /// yet cannot be found by tag, so the last pushed fragment is kept until a pop, a pop to
        /// root or a clear resets it.
        /// </summary>
        private Fragment _mostRecentlyAddedFragment;

        public NMNavigationStack(FragmentManager fragmentManager, int containerResourceId, NMNavigationStackMode mode = NMNavigationStackMode.AttachDetach)
        {
            _fragmentManager = fragmentManager;
            _containerResourceId = containerResourceId;
            _mode = mode;
        }

        public Fragment RootFragment
        {
            get
            {
                // Both getters log an error and return null on an empty stack rather than
                // throwing.
                if (Count == 1)
                {
                    return CurrentFragment;
                }
                else if (Count > 1)
                {
                    // A Stack enumerates from the top, so the bottom (root) tag is the last one.
                    return _fragmentManager.FindFragmentByTag(_fragmentStack.ElementAt(Count - 1));
                }
                else
                {
                    Mvx.Error("Fragment stack is empty");
                    return null;
                }
            }
        }
        public Fragment CurrentFragment
        {
            get
            {
                if (Count > 0)
                {
                    var fragment =  _fragmentManager.FindFragmentByTag(_fragmentStack.Peek());
                    return fragment ?? _mostRecentlyAddedFragment;
                }
                else
                {
                    Mvx.Error("Fragment stack is empty");
                    return null;
                }
            }
        }

        // The fragments of the stack, top first.
        public IEnumerable<Fragment> Fragments
        {
            // Entries are null for tags the manager cannot find.
            get { return _fragmentStack.Select(_fragmentManager.FindFragmentByTag); }
        }

        public bool CanPopFragment
        {
            get { return Count > 0; }
        }

        public bool CanPopFragmentKeepingRootFragment
        {
            get { return Count > 1; }
        }

        public int Count
        {
            get { return _fragmentStack.Count; }
        }

        public event EventHandler NavigationStackChanged;

        public void PushFragment(Fragment fragment, FragmentTransaction transaction = null, bool animated = true, string tag = null)
        {
            var commitTransaction = false;
            if (transaction == null)
            {
                transaction = _fragmentManager.BeginTransaction();
                commitTransaction = true;
            }

            // A fresh GUID per push keeps generated tags unique; a tag passed in is used as it is.
            if(tag == null)
                tag = Guid.NewGuid().ToString();

            if(animated)
                transaction.SetTransition(FragmentTransaction.TransitFragmentOpen);

            if (Count > 0)
            {
                // CurrentFragment may return the pending fallback, so a fragment pushed earlier in
                // the same uncommitted transaction is still hidden here.
                var currentFragment = CurrentFragment;
                if (currentFragment != null)
                    HideAndDetachFragment(currentFragment, transaction);
            }

            transaction.Add(_containerResourceId, fragment, tag);

            // Pushed only after the hide above, so CurrentFragment still referred to the previous
            // top.
            _fragmentStack.Push(tag);
            _mostRecentlyAddedFragment = fragment;

            if(commitTransaction)
                transaction.Commit();

            NotifyOnNavigationStackChanged();
        }

        public void PopFragment(FragmentTransaction transaction = null, bool animated = true)
        {
            if (Count > 0)
            {
                var commitTransaction = false;
                if (transaction == null)
                {
                    transaction = _fragmentManager.BeginTransaction();
                    commitTransaction = true;
                }

                // Cleared because it could otherwise point at the fragment being removed.
                _mostRecentlyAddedFragment = null;

                var fragmentTag = _fragmentStack.Pop();
                var fragment = _fragmentManager.FindFragmentByTag(fragmentTag);

                if(animated)
                    transaction.SetTransition(FragmentTransaction.TransitFragmentClose);

                if (fragment != null)
                    transaction.Remove(fragment);

                // The fragment below is shown again only if the manager can find it by tag.
                if (Count > 0)
                {
                    var fragmentBelow = _fragmentManager.FindFragmentByTag(_fragmentStack.Peek());
                    if (fragmentBelow != null)
                        AttachAndShowFragment(fragmentBelow, transaction);
                }

                if(commitTransaction)
                    transaction.Commit();

                NotifyOnNavigationStackChanged();
            }
            else
            {
                Mvx.Error("Cannot pop fragment from stack. Count={0}", Count);
            }
        }

        public void PopToRootFragment(FragmentTransaction transaction = null, bool animated = true)
        {
            var commitTransaction = false;
            if (transaction == null)
            {
                transaction = _fragmentManager.BeginTransaction();
                commitTransaction = true;
            }

            // Pops everything above the root in one transaction; with one or zero entries nothing
            // is removed, but the event still fires.
            while (Count > 1)
            {
                _mostRecentlyAddedFragment = null;

                var fragmentTag = _fragmentStack.Pop();
                var fragment = _fragmentManager.FindFragmentByTag(fragmentTag);

                if(animated)
                    transaction.SetTransition(FragmentTransaction.TransitFragmentClose);

                if (fragment != null)
                    transaction.Remove(fragment);
            }

            if (Count > 0)
            {
                var fragmentBelow = _fragmentManager.FindFragmentByTag(_fragmentStack.Peek());
                if (fragmentBelow != null)
                    AttachAndShowFragment(fragmentBelow, transaction);
            }

            if(commitTransaction)
                transaction.Commit();

            NotifyOnNavigationStackChanged();
        }

        public void ReplaceWithRootFragment(FragmentTransaction transaction, Fragment fragment)
        {
            // Removes each fragment of the stack, then the new fragment becomes the only entry
            // under a fresh tag; the caller must commit the transaction.
            foreach (var fragmentTag in _fragmentStack)
            {
                var currentFragment = _fragmentManager.FindFragmentByTag(fragmentTag);
                if (currentFragment != null)
                    transaction.Remove(currentFragment);
            }

            var tag = Guid.NewGuid().ToString();
            transaction.Add(_containerResourceId, fragment, tag);

            _fragmentStack.Clear();
            _fragmentStack.Push(tag);
            _mostRecentlyAddedFragment = fragment;

            NotifyOnNavigationStackChanged();
        }

        public void Clear(FragmentTransaction transaction)
        {
            // Same removal as ReplaceWithRootFragment, but the stack is left empty; the caller
            // commits.
            foreach (var fragmentTag in _fragmentStack)
            {
                var currentFragment = _fragmentManager.FindFragmentByTag(fragmentTag);
                if (currentFragment != null)
                    transaction.Remove(currentFragment);
            }

            _fragmentStack.Clear();
            _mostRecentlyAddedFragment = null;

            NotifyOnNavigationStackChanged();
        }

        public void OnSaveInstanceState(Bundle outBundle)
        {
            // Copied in enumeration order, so the saved list holds the top tag first.
            outBundle.PutStringArrayList(SavedStateBundleKey, new List<string>(_fragmentStack));
        }

        public void OnRestoreSavedInstanceState(Bundle bundle)
        {
            var navigationStackTagList = bundle.GetStringArrayList(SavedStateBundleKey);
            // The saved list is top first and the Stack constructor pushes in order, so it is
            // reversed first: for example, saved [C, B, A] becomes [A, B, C] once reversed, and
            // pushing that leaves C on top.
            _fragmentStack = new Stack<string>(navigationStackTagList.Reverse());

            var transaction = _fragmentManager.BeginTransaction();

            foreach (var fragmentTag in _fragmentStack)
            {
                var fragment = _fragmentManager.FindFragmentByTag(fragmentTag);
                if (fragment != null)
                {
                    // Only the top fragment is shown and each other fragment found is hidden;
                    // nothing is attached or detached here.
                    if(fragment != CurrentFragment)
                        transaction.Hide(fragment);
                    else
                        transaction.Show(fragment);
                }
            }

            // Unlike push and pop, restore always commits its own transaction.
            transaction.Commit();
        }

        private void AttachAndShowFragment(Fragment fragment, FragmentTransaction transaction)
        {
            // Attach comes before Show here and Detach after Hide below, so the two modes differ
            // only in the attach and detach step.
            if (_mode == NMNavigationStackMode.AttachDetach) transaction.Attach(fragment);

            transaction.Show(fragment);
        }

        private void HideAndDetachFragment(Fragment fragment, FragmentTransaction transaction)
        {
            transaction.Hide(fragment);
            if (_mode == NMNavigationStackMode.AttachDetach) transaction.Detach(fragment);
        }

        private void NotifyOnNavigationStackChanged()
        {
            NavigationStackChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
