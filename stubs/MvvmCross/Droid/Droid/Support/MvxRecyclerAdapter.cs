// Stand-in for MvvmCross.Droid.Support.V7.RecyclerView (MvxRecyclerView, MvxRecyclerAdapter, IMvxRecyclerViewHolder) and its
// .ItemTemplates: an adapter over ItemsSource whose view holders take each item as their data context; a tap on a row runs
// ItemClick with the row's item
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.ResourceHelpers;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platform.WeakSubscription;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public interface IMvxRecyclerViewHolder
    {
        object DataContext { get; set; }
    }

    public class MvxRecyclerViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder, IMvxRecyclerViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public ICommand Click { get; set; }

        internal void OnItemViewClick()
        {
            if (Click != null && Click.CanExecute(DataContext))
                Click.Execute(DataContext);
        }
    }

    public class MvxRecyclerAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        IEnumerable _itemsSource;
        IDisposable _subscription;
        IMvxTemplateSelector _itemTemplateSelector;

        // Takes the binding context made current by an MvxBindingContextStackRegistration.
        public MvxRecyclerAdapter() : this(MvxBindingContextStackRegistration<IMvxAndroidBindingContext>.Current)
        {
        }

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        // The views are told after SetItemsSource (and its overrides) finished with the new items.
        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                SetItemsSource(value);
                NotifyDataSetChanged();
            }
        }

        public ICommand ItemClick { get; set; }

        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get => _itemTemplateSelector ??= new MvxDefaultTemplateSelector();
            set => _itemTemplateSelector = value;
        }

        public virtual int ItemTemplateId
        {
            get => (ItemTemplateSelector as MvxDefaultTemplateSelector)?.ItemTemplateId ?? 0;
            set => ItemTemplateSelector = new MvxDefaultTemplateSelector { ItemTemplateId = value };
        }

        public override int ItemCount => _itemsSource.Count();

        public virtual object GetItem(int position) => _itemsSource.ElementAt(position);

        public override int GetItemViewType(int position) => ItemTemplateSelector.GetItemViewType(GetItem(position));

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context);
            // Only taps are wired here. MvvmCross's holders also run an ItemLongClick command,
            // which this adapter does not have.
            var holder = new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext) { Click = ItemClick };
            holder.ItemView.Click += (s, e) => holder.OnItemViewClick();
            return holder;
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(ItemTemplateSelector.GetItemLayoutId(viewType), parent, false);

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
            => ((IMvxRecyclerViewHolder)holder).DataContext = GetItem(position);

        protected virtual void SetItemsSource(IEnumerable value)
        {
            _subscription?.Dispose();
            _subscription = null;
            _itemsSource = value;
            if (value is INotifyCollectionChanged collection)
                _subscription = collection.WeakSubscribe(OnItemsSourceCollectionChanged);
        }

        void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged(e);

        /// <summary>
        /// Every collection change redraws the whole list here. MvvmCross maps each change action
        /// to the matching item-range notifications, such as NotifyItemRangeInserted.
        /// </summary>
        public virtual void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription?.Dispose();
                _subscription = null;
            }
            base.Dispose(disposing);
        }
    }

    public class MvxRecyclerView : Android.Support.V7.Widget.RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Unlike MvvmCross's MvxRecyclerView, no LinearLayoutManager is set when the layout
            // gives none. A layout manager has to be set on the view before any rows show.
            SetAdapter(new MvxRecyclerAdapter { ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs) });
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        // A new adapter takes over the items and the item click of the one it replaces.
        public new MvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as MvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value)
                    return;
                if (existing != null && value != null)
                {
                    value.ItemClick = existing.ItemClick;
                    value.ItemsSource = existing.ItemsSource;
                }
                SetAdapter(value);
            }
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }

    // Every item shows the one template; the view type is the layout id.
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        public int GetItemViewType(object forItemObject) => ItemTemplateId;

        public int GetItemLayoutId(int fromViewType) => fromViewType;
    }
}
