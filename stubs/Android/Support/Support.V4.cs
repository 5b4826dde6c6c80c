// Stand-in for the rest of Android.Support.V4 of the Android Support library: compat helpers, notification builder, pager and its adapters.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification _notification = new Notification();
            readonly List<Notification.Action> _actions = new List<Notification.Action>();

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title) => Set(() => _notification.ContentTitle = title);

            public Builder SetContentText(string text) => Set(() => _notification.ContentText = text);

            public Builder SetSmallIcon(int icon) => Set(() => _notification.SmallIcon = icon);

            public Builder SetContentIntent(PendingIntent intent) => Set(() => _notification.ContentIntent = intent);

            public Builder AddAction(int icon, string title, PendingIntent intent) => Set(() => _actions.Add(new Notification.Action(icon, title, intent)));

            /// <summary>
            /// This and the setters below it up to SetVibrate store nothing, unlike the support
            /// library, where they shape the built notification.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetColor(int argb) => this;

            public Builder SetDefaults(int defaults) => this;

            public Builder SetLargeIcon(Bitmap icon) => this;

            public Builder SetSound(Net.Uri sound) => this;

            public Builder SetVibrate(long[] pattern) => this;

            Builder Set(System.Action set)
            {
                set();
                return this;
            }

            /// <summary>
            /// Each call hands back the same Notification object, unlike the support library, which
            /// builds a new one.
            /// </summary>
            public Notification Build()
            {
                _notification.Actions = _actions.ToArray();
                return _notification;
            }
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public bool AreNotificationsEnabled() => AndroidDevice.NotificationsEnabled;
    }

    public abstract class FragmentPagerAdapter : View.PagerAdapter
    {
        readonly FragmentManager _fragmentManager;
        FragmentTransaction _transaction;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            _transaction ??= _fragmentManager.BeginTransaction();
            var tag = $"android:switcher:{container.Id}:{GetItemId(position)}";
            var fragment = _fragmentManager.FindFragmentByTag(tag);
            if (fragment != null)
            {
                _transaction.Attach(fragment);
            }
            else
            {
                fragment = GetItem(position);
                _transaction.Add(container.Id, fragment, tag);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            _transaction ??= _fragmentManager.BeginTransaction();
            _transaction.Detach((Fragment)objectValue);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            _transaction?.CommitAllowingStateLoss();
            _transaction = null;
        }

        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue) => ((Fragment)objectValue).View == view;
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);

        public static global::Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
            => context.PackageManager.CheckPermission(permission, context.PackageName);
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        /// <summary>
        /// The theme is ignored, unlike the support library, which uses it to resolve theme
        /// attributes in the colour on newer platforms.
        /// </summary>
        public static int GetColor(Resources res, int id, Resources.Theme theme) => res.GetColor(id).ToArgb();
    }
}

namespace Android.Support.V4.View
{
    public static class ViewCompat
    {
        public const int ScrollAxisNone = 0;
        public const int ScrollAxisHorizontal = 1;
        public const int ScrollAxisVertical = 2;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        internal ViewPager Pager { get; set; }

        public abstract int Count { get; }

        public virtual int GetItemPosition(Java.Lang.Object objectValue) => PositionUnchanged;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
        }

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue);

        public virtual IParcelable SaveState() => null;

        public virtual void RestoreState(IParcelable state, Java.Lang.ClassLoader loader)
        {
        }

        public virtual void NotifyDataSetChanged() => Pager?.DataSetChanged();
    }

    // Every page is instantiated (no off-screen limit): the device has no screen to save.
    public class ViewPager : ViewGroup
    {
        readonly List<(int Position, Java.Lang.Object Item)> _items = new List<(int, Java.Lang.Object)>();
        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        PagerAdapter _adapter;
        int _currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;


        public int OffscreenPageLimit { get; set; } = 1;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.StartUpdate(this);
                    foreach (var item in _items) _adapter.DestroyItem(this, item.Position, item.Item);
                    _adapter.FinishUpdate(this);
                    _adapter.Pager = null;
                }
                _items.Clear();
                _adapter = value;
                _currentItem = 0;
                if (_adapter != null) _adapter.Pager = this;
                Populate();
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set
            {
                var position = Math.Max(0, Math.Min(value, (_adapter?.Count ?? 1) - 1));
                if (position == _currentItem) return;
                _currentItem = position;
                TransformPages();
                PageSelected?.Invoke(this, new PageSelectedEventArgs(position));
                // Listeners hear only OnPageSelected; OnPageScrolled and OnPageScrollStateChanged
                // never fire here, unlike the support library, which reports scrolling through
                // them.
                foreach (var listener in _listeners.ToList()) listener.OnPageSelected(position);
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);

        /// <summary>
        /// The drawing-order flag is ignored here, unlike the support library, which draws the
        /// pages in reverse order when it is true.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer)
        {
            _transformer = transformer;
            TransformPages();
        }

        IPageTransformer _transformer;

        // The position of a page view relative to the shown page (0 shown), or null for a view that is no page
        public float? PagePosition(Android.Views.View view)
        {
            foreach (var item in _items)
            {
                if (_adapter != null && _adapter.IsViewFromObject(view, item.Item)) return item.Position - _currentItem;
            }
            return null;
        }

        // The pages are laid out again: the transformer is told each page's position.
        void TransformPages()
        {
            if (_transformer == null) return;
            for (var i = 0; i < ChildCount; i++)
            {
                if (PagePosition(GetChildAt(i)) is float position) _transformer.TransformPage(GetChildAt(i), position);
            }
        }

        internal void DataSetChanged()
        {
            _adapter.StartUpdate(this);
            foreach (var item in _items.ToList())
            {
                var position = _adapter.GetItemPosition(item.Item);
                if (position == PagerAdapter.PositionNone)
                {
                    _items.Remove(item);
                    _adapter.DestroyItem(this, item.Position, item.Item);
                }
                else if (position >= 0 && position != item.Position)
                {
                    _items[_items.IndexOf(item)] = (position, item.Item);
                }
            }
            _adapter.FinishUpdate(this);
            Populate();
        }

        void Populate()
        {
            if (_adapter != null)
            {
                _adapter.StartUpdate(this);
                for (var position = 0; position < _adapter.Count; position++)
                {
                    if (_items.All(i => i.Position != position)) _items.Add((position, _adapter.InstantiateItem(this, position)));
                }
                _adapter.FinishUpdate(this);
                TransformPages();
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }

        public interface IPageTransformer : IJavaObject
        {
            void TransformPage(Android.Views.View page, float position);
        }
    }
}
