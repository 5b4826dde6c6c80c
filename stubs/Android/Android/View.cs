// Stand-in for Android.Views.View and ViewGroup of Mono.Android: plain objects in the tree a layout inflates; FindViewById searches it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2
    }

    public class View : Java.Lang.Object
    {
        ViewTreeObserver _viewTreeObserver;
        IOnClickListener _onClickListener;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        public View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Context = App.Application.Context;
        }

        public Context Context { get; }

        public Resources Resources => Context?.Resources ?? Resources.Shared;

        public virtual int Id { get; set; } = -1;

        public virtual ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        /// <summary>
        /// Unlike Android, where a plain view is not focusable by default, views here start
        /// focusable.
        /// </summary>
        public bool Focusable { get; set; } = true;

        public float Alpha { get; set; } = 1f;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        /// <summary>
        /// Unlike Android, where layout sets the size and these are read-only, any code may set
        /// them, and the measured sizes simply echo them.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        public int MeasuredWidth => Width;

        public int MeasuredHeight => Height;

        public Drawable Background { get; set; }

        public string ContentDescription { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup Parent { get; internal set; }

        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

        public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ??= new ViewTreeObserver();

        /// <summary>
        /// Android gives a token once the view is attached to a window; here it is always null.
        /// </summary>
        public IBinder WindowToken => null;

        public event EventHandler Click;

        public bool HasOnClickListeners => Click != null || _onClickListener != null;

        /// <summary>
        /// Unlike Xamarin, where the Click event and SetOnClickListener share one listener slot,
        /// here both are kept and PerformClick calls both.
        /// </summary>
        public virtual void SetOnClickListener(IOnClickListener l) => _onClickListener = l;

        // A tap on the view
        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            _onClickListener?.OnClick(this);
            return Click != null || _onClickListener != null;
        }

        // The view of the id in this view's tree, or null where the tree has none; a view of another class fails as the cast does.
        public T FindViewById<T>(int id) where T : View
        {
            var found = FindViewTraversal(id);
            if (found == null || found is T) return (T)found;
            throw new InvalidCastException($"{found.GetType().FullName} cannot be cast to {typeof(T).FullName}");
        }

        public View FindViewById(int id) => FindViewById<View>(id);

        protected internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        // Builds a view as layout inflation does: (Context, IAttributeSet), else (Context), else ().
        internal static View Create(Type type, Context context, IAttributeSet attrs = null)
        {
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { context, attrs });
            var withContext = type.GetConstructor(new[] { typeof(Context) });
            return (View)(withContext != null ? withContext.Invoke(new object[] { context }) : Activator.CreateInstance(type));
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        /// <summary>
        /// Does nothing: no animation runs.
        /// </summary>
        public void StartAnimation(Animations.Animation animation)
        {
        }

        /// <summary>
        /// Android also refuses focus to a view that is hidden or detached; here only Focusable
        /// counts.
        /// </summary>
        public bool RequestFocus() => Focusable;

        public void Invalidate()
        {
        }

        public virtual void RequestLayout()
        {
        }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual void SetBackgroundDrawable(Drawable background) => Background = background;

        public virtual void SetBackgroundResource(int resid) => Background = Resources.GetDrawable(resid);

        public virtual void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        /// <summary>
        /// No drawing or layout pass runs, so these overrides are never called.
        /// </summary>
        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void DispatchDraw(Canvas canvas)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => _children.ElementAtOrDefault(index);

        /// <summary>
        /// Android throws IllegalStateException when the child already has a parent; here it is
        /// moved silently.
        /// </summary>
        public virtual void AddView(View child)
        {
            child.Parent?.RemoveView(child);
            _children.Add(child);
            child.Parent = this;
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view)) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children.ToArray()) RemoveView(child);
        }

        protected internal override View FindViewTraversal(int id)
            => base.FindViewTraversal(id) ?? _children.Select(c => c.FindViewTraversal(id)).FirstOrDefault(v => v != null);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public bool IsAlive => true;

        // No layout passes run on the stand-in device, so this is never raised.
        public event EventHandler GlobalLayout;
    }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View _view;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        // Properties take their end value at once: there are no frames to animate.
        public ViewPropertyAnimator TranslationY(float value)
        {
            _view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;

        public ViewPropertyAnimator SetInterpolator(global::Android.Animation.ITimeInterpolator value) => this;

        public void Start()
        {
        }
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator : Runtime.IJavaObject
    {
    }
}
