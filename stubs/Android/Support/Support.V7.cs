// Stand-in for Android.Support.V7 (AppCompat, RecyclerView) and Android.Support.Design of the Android Support library.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        string _title;

        // The toolbar this action bar is (SetSupportActionBar): its title is the toolbar's.
        internal V7.Widget.Toolbar Toolbar;

        public virtual string Title
        {
            get => Toolbar == null ? _title : Toolbar.Title;
            set
            {
                if (Toolbar == null) _title = value;
                else Toolbar.Title = value;
            }
        }

        public bool IsShowing { get; private set; } = true;

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

        /// <summary>
        /// Does nothing here, unlike AppCompat, where it shows or hides the title.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }

        /// <summary>
        /// Ignores the drawable, unlike AppCompat, which shows it as the Up indicator.
        /// </summary>
        public virtual void SetHomeAsUpIndicator(int resId)
        {
        }

        public void Show() => IsShowing = true;

        public void Hide() => IsShowing = false;
    }

    public class AppCompatActivity : V4.App.FragmentActivity
    {
        ActionBar _supportActionBar;

        public virtual ActionBar SupportActionBar => _supportActionBar ??= new ActionBar();

        public virtual void SetSupportActionBar(V7.Widget.Toolbar toolbar) => _supportActionBar = new ActionBar { Toolbar = toolbar };
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Title { get; set; }
    }

    // Binds every item at once (no recycling): the device has no screen to scroll.
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        LayoutManager _layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Attached.Remove(this);
            _adapter = adapter;
            _adapter?.Attached.Add(this);
            Rebind();
        }

        bool _layoutPending;

        // Android lays the items out on its next pass on the main thread, after the code that changed them ran (such as
        // a view that swaps in its own adapter after the layout's bindings set the items).
        internal void Rebind()
        {
            var main = System.Threading.SynchronizationContext.Current;
            if (main == null)
            {
                Layout();
            }
            else if (!_layoutPending)
            {
                _layoutPending = true;
                main.Post(_ =>
                {
                    _layoutPending = false;
                    Layout();
                }, null);
            }
        }

        /// <summary>
        /// Items are laid out even with no LayoutManager set, unlike the support library, which
        /// shows nothing until one is set.
        /// </summary>
        void Layout()
        {
            RemoveAllViews();
            if (_adapter == null) return;
            for (var position = 0; position < _adapter.ItemCount; position++)
            {
                var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(position));
                _adapter.OnBindViewHolder(holder, position);
                if (holder.ItemView != null && holder.ItemView.Parent == null) AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Attached = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            void Changed()
            {
                foreach (var view in Attached.ToList()) view.Rebind();
            }

            public void NotifyDataSetChanged() => Changed();

            public void NotifyItemChanged(int position) => Changed();

            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior()
            {
            }

            protected Behavior(Context context, IAttributeSet attrs)
            {
            }

            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View directTargetChild, View target, int nestedScrollAxes) => false;

            public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed)
            {
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public Behavior Behavior { get; set; }
        }
    }

    public class FloatingActionButton : ImageView
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    // Tabs follow the pages of the pager set up with it.
    public class TabLayout : FrameLayout
    {
        readonly List<Tab> _tabs = new List<Tab>();
        ViewPager _viewPager;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int TabCount => _viewPager?.Adapter?.Count ?? _tabs.Count;

        public Tab GetTabAt(int index)
        {
            if (index < 0 || index >= TabCount) return null;
            while (_tabs.Count <= index) _tabs.Add(new Tab(this, _tabs.Count));
            var title = _viewPager?.Adapter?.GetPageTitleFormatted(index);
            if (title != null) _tabs[index].Text = title.ToString();
            return _tabs[index];
        }

        public int SelectedTabPosition => _viewPager?.CurrentItem ?? 0;

        public void SetupWithViewPager(ViewPager viewPager) => _viewPager = viewPager;

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;

            internal Tab(TabLayout parent, int position)
            {
                _parent = parent;
                Position = position;
            }

            public int Position { get; }

            public string Text { get; set; }

            public int Icon { get; private set; }

            public Tab SetIcon(int resId)
            {
                Icon = resId;
                return this;
            }

            public void Select()
            {
                // Without a pager nothing changes, unlike the support library, where the tab
                // becomes the selected one.
                if (_parent._viewPager != null) _parent._viewPager.CurrentItem = Position;
            }
        }
    }
}
