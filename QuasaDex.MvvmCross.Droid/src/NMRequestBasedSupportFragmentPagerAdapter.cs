/*
 * Feeds a ViewPager from a list of pages, each pairing a view model request with an optional title
 * and a fragment that is created on first demand. Pages are added, replaced or cleared through the
 * public methods, and each of these triggers NotifyDataSetChanged. GetItemPosition and DestroyItem
 * together let the pager drop fragments that are no longer in the list and remove them from the
 * fragment manager. SaveState and RestoreState carry the pages across recreation in a Bundle:
 * requests go through the navigation serializer as strings, and fragments are stored as fragment
 * manager references.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Java.Lang;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace QuasaDex.MvvmCross.Droid
{
    public class NMRequestBasedSupportFragmentPagerAdapter
        : FragmentPagerAdapter
    {
        /// <summary>
        /// Bundle keys. Per-page entries append the page index, so the third page's title is stored
        /// under "PageTitle_2".
        /// </summary>
        protected const string SuperclassSavedStateKey = "Superclass";
        protected const string PageCountSavedStateKey = "PageCount";
        protected const string PageRequestSavedStateKeyPrefix = "PageRequest_";
        protected const string PageTitleSavedStateKeyPrefix = "PageTitle_";
        protected const string PageFragmentSavedStateKeyPrefix = "PageFragment_";

        private readonly FragmentManager _fragmentManager;
        private readonly IMvxNavigationSerializer _navigationSerializer;
        /// <summary>
        /// A page's index in this list is its pager position.
        /// </summary>
        private readonly IList<NMFragmentPagerAdapterPage> _pages = new List<NMFragmentPagerAdapterPage>();

        public NMRequestBasedSupportFragmentPagerAdapter(FragmentManager fm)
            : base(fm)
        {
            _fragmentManager = fm;
            // Resolved once here, so IMvxNavigationSerializer must already be registered when an
            // adapter is built.
            _navigationSerializer = Mvx.Resolve<IMvxNavigationSerializer>();
        }

        public void AddPageForRequest(MvxViewModelRequest request, Fragment fragment = null, string title = null)
        {
            _pages.Add(new NMFragmentPagerAdapterPage { Request = request, Fragment = fragment, Title = title });

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Replaces the page at position when one exists there, or inserts there when position
        /// equals Count. A position past Count makes Insert throw.
        /// </summary>
        public void ReplacePageForRequest(MvxViewModelRequest request, int position, Fragment fragment = null, string title = null)
        {
            if (_pages != null && _pages.Count > 0 && _pages.Count > position && _pages[position] != null)
                _pages.RemoveAt(position);

            _pages.Insert(position, new NMFragmentPagerAdapterPage { Request = request, Fragment = fragment, Title = title });

            NotifyDataSetChanged();
        }

       

        public void Clear()
        {
            _pages.Clear();

            NotifyDataSetChanged();
        }

        #region FragmentPagerAdapter overrides

        public override int Count
        {
            get { return _pages.Count; }
        }

        public override Fragment GetItem(int position)
        {
            // Fragments are created lazily and kept on the page, so later calls for the same
            // position return the same instance.
            if (_pages[position].Fragment == null)
                _pages[position].Fragment = CreateFragmentForPage(position, _pages[position].Request);

            return _pages[position].Fragment;
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // A page without its own title falls back to the base title.
            if (_pages[position].Title != null)
                return new Java.Lang.String(_pages[position].Title);

            return base.GetPageTitleFormatted(position);
        }

        #endregion

        /// <summary>
        /// Override to build fragments differently. The default hands the request to the registered
        /// INMSupportFragmentViewLoader.
        /// </summary>
        protected virtual Fragment CreateFragmentForPage(int pageIndex, MvxViewModelRequest request)
        {
            var supportFragmentViewLoader = Mvx.Resolve<INMSupportFragmentViewLoader>();
            return supportFragmentViewLoader.LoadFragment(request);
        }

        #region FragmentPagerAdapter state saving/restoring overrides

        public override IParcelable SaveState()
        {
            var bundle = new Bundle();

            // The base state is nested under its own key so that RestoreState can pass it back
            // unchanged.
            var superclassState = base.SaveState();
            if (superclassState != null)
                bundle.PutParcelable(SuperclassSavedStateKey, superclassState);

            bundle.PutInt(PageCountSavedStateKey, _pages.Count);

            for (var pageIndex = 0; pageIndex < _pages.Count; pageIndex++)
            {
                bundle.PutString(PageRequestSavedStateKeyPrefix + pageIndex, _navigationSerializer.Serializer.SerializeObject(_pages[pageIndex].Request));

                if (_pages[pageIndex].Title != null)
                    bundle.PutString(PageTitleSavedStateKeyPrefix + pageIndex, _pages[pageIndex].Title);

                // PutFragment needs a fragment attached to the manager, so unattached fragments
                // are left out and are recreated from the request after restore.
                if (_pages[pageIndex].Fragment != null && _pages[pageIndex].Fragment.IsAdded)
                    _fragmentManager.PutFragment(bundle, PageFragmentSavedStateKeyPrefix + pageIndex, _pages[pageIndex].Fragment);
            }

            return bundle;
        }

        /// <summary>
        /// Returns the fragment's current index, or PositionNone to tell the pager the fragment is
        /// gone. After a replace or clear, the old fragments match no page.
        /// </summary>
        public override int GetItemPosition(Object objectValue)
        {
            var index = 0;
            foreach (var page in _pages)
            {
                if (page.Fragment != null && page.Fragment == objectValue)
                    return index;

                index++;
            }

            return PositionNone;
        }

        public override void DestroyItem(ViewGroup container, int position, Object objectValue)
        {
            base.DestroyItem(container, position, objectValue);

            // Besides the base handling, the fragment is removed from the manager in its own
            // transaction, so destroyed pages do not linger there.
            var transaction = _fragmentManager.BeginTransaction();
            transaction.Remove((Fragment) objectValue);
            transaction.Commit();
        }

        public override void RestoreState(IParcelable state, ClassLoader loader)
        {
            var bundle = state as Bundle;
            if (bundle != null)
            {
                base.RestoreState(bundle.GetParcelable(SuperclassSavedStateKey) as IParcelable, loader);

                var pageCount = bundle.GetInt(PageCountSavedStateKey);

                // Restored pages are appended to _pages.
                for (var pageIndex = 0; pageIndex < pageCount; pageIndex++)
                {
                    var requestSerialized = bundle.GetString(PageRequestSavedStateKeyPrefix + pageIndex);
                    var request = _navigationSerializer.Serializer.DeserializeObject<MvxViewModelRequest>(requestSerialized);

                    string title = null;
                    if (bundle.GetString(PageTitleSavedStateKeyPrefix + pageIndex) != null)
                        title = bundle.GetString(PageTitleSavedStateKeyPrefix + pageIndex);

                    Fragment savedFragment = null;
                    // Only pages saved with a fragment reference get one back. The rest stay null
                    // and GetItem recreates them.
                    if (bundle.Get(PageFragmentSavedStateKeyPrefix + pageIndex) != null)
                        savedFragment = _fragmentManager.GetFragment(bundle, PageFragmentSavedStateKeyPrefix + pageIndex);

                    _pages.Add(new NMFragmentPagerAdapterPage {Request = request, Title = title, Fragment = savedFragment});
                }
            }
            else
                Mvx.Error("{0}: Cannot restore NMRequestBasedSupportFragmentPagerAdapter state, saved state is not of type Bundle.", this);

            // Called on both paths so the pager re-reads Count.
            NotifyDataSetChanged();
        }

        #endregion

        #region NMFragmentPagerAdapterPage class

        /// <summary>
        /// One pager entry. Fragment stays null until GetItem creates it or RestoreState restores
        /// it.
        /// </summary>
        private class NMFragmentPagerAdapterPage
        {
            public MvxViewModelRequest Request { get; set; }
            public string Title { get; set; }
            public Fragment Fragment { get; set; }
        }

        #endregion
    }
}
