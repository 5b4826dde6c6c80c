/*
 * Supplies a view pager's pages from a plain enumerable: each page is inflated from ItemTemplateId
 * with its source item as binding context, added to the container, and removed when the pager
 * drops it. Setting ItemsSource replaces the collection-change subscription and refreshes the
 * pager, and because GetItemPosition reports every page as gone, each refresh rebuilds all pages.
 */
using System.Collections;
using System.Collections.Specialized;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Platform.WeakSubscription;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// Pages of a BindableViewPager: one page a source item, inflated from the item template with
    /// the item as its data context.
    /// </summary>
    public class BindablePagerAdapter : PagerAdapter
    {
        private readonly Context _context;
        private IEnumerable _itemsSource;
        private MvxNotifyCollectionChangedEventSubscription _subscription;

        public BindablePagerAdapter(Context context)
        {
            _context = context;
        }

        public int ItemTemplateId { get; set; }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                // The old source's subscription is dropped first, so changes in a replaced
                // collection no longer refresh this pager.
                _subscription?.Dispose();
                _subscription = null;
                _itemsSource = value;
                var collection = value as INotifyCollectionChanged;
                if (collection != null)
                {
                    // Any change in an observable source triggers a full rebuild of the pages,
                    // since GetItemPosition returns PositionNone.
                    _subscription = collection.WeakSubscribe((sender, e) => NotifyDataSetChanged());
                }
                NotifyDataSetChanged();
            }
        }

        public override int Count
        {
            get { return _itemsSource.Count(); }
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // The page is inflated without attaching, then added by hand and returned as its own
            // key object, which IsViewFromObject compares by reference; position 2 binds the third
            // item enumerated.
            var view = new MvxAndroidBindingContext(_context, _itemsSource.ElementAt(position)).BindingInflate(ItemTemplateId, container, false);
            container.AddView(view);
            return view;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            // The key object is the page view itself, so it can be removed directly.
            container.RemoveView((View)objectValue);
        }

        /// <summary>
        /// Every page is made again when the source changes.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            return PositionNone;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == objectValue;
        }
    }
}
