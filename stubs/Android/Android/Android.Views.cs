// Stand-in for the rest of Android.Views of Mono.Android: inflaters, menus, the window and animations.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public enum SoftInput
    {
        AdjustResize = 16,
        AdjustPan = 32
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80,
        Secure = 0x2000,
        TranslucentStatus = 0x4000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public WindowManagerFlags Flags { get; set; }

        public float ScreenBrightness { get; set; } = -1f;
    }

    public class Window : Java.Lang.Object
    {
        readonly Func<View> _content;

        internal Window(Func<View> content = null)
        {
            _content = content;
        }

        // The activity's content view
        public View DecorView => _content?.Invoke();

        public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;

        public virtual void SetStatusBarColor(Color color) => StatusBarColor = color;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        static readonly string[] WidgetNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static Dictionary<string, Type> _viewTypes;
        readonly Context _context;

        internal LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public Context Context => _context;

        // Told of each view made from a layout element with the element's attributes (the binding inflater of MvvmCross binds here).
        public Action<View, Util.IAttributeSet> ViewCreated { get; set; }

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        // Builds the view tree of Resources/layout/<name>.xml: an element becomes its view class, <include> the included layout,
        // <merge> puts its children into the root.
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = XDocument.Load(_context.Resources.FileOf(resource)).Root;
            // Android allows <merge> only with a root and attachToRoot true, throwing
            // InflateException otherwise. This stub adds the children to root whatever
            // attachToRoot says.
            if (element.Name.LocalName == "merge")
            {
                AddChildren(root, element);
                return root;
            }
            var view = Create(element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>
        /// Of the android: attributes, only id, visibility, enabled, text, hint and checked are
        /// applied. Sizes, margins, colours and the rest are ignored here, though ViewCreated still
        /// receives them.
        /// </summary>
        View Create(XElement element)
        {
            var attrs = new XmlAttributeSet(element);
            var view = View.Create(ViewType(element.Name.LocalName), _context, attrs);
            var resources = _context.Resources;
            string Read(string name) => attrs.GetAttributeValue(AndroidNamespace, name);
            string Text(string value) => value != null && value.StartsWith("@string/") ? resources.GetString(resources.IdOfReference(value)) : value;
            if (Read("id") is string id) view.Id = resources.IdOfReference(id);
            if (Read("visibility") is string visibility) view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (Read("enabled") == "false") view.Enabled = false;
            if (view is Widget.TextView textView)
            {
                if (Read("text") is string text) textView.Text = Text(text);
                if (Read("hint") is string hint) textView.Hint = Text(hint);
            }
            if (view is Widget.CompoundButton button && Read("checked") == "true") button.Checked = true;
            ViewCreated?.Invoke(view, attrs);
            if (view is ViewGroup group) AddChildren(group, element);
            return view;
        }

        void AddChildren(ViewGroup parent, XElement element)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName != "include")
                {
                    var view = Create(child);
                    // A coordinator's child carries its layout_behavior in its layout params.
                    if (parent is Support.Design.Widget.CoordinatorLayout && (string)child.Attribute(XName.Get("layout_behavior", "http://schemas.android.com/apk/res-auto")) is string behavior)
                        view.LayoutParameters = new Support.Design.Widget.CoordinatorLayout.LayoutParams(-2, -2) { Behavior = (Support.Design.Widget.CoordinatorLayout.Behavior)Activator.CreateInstance(
                            AndroidDevice.AppTypes(typeof(Support.Design.Widget.CoordinatorLayout.Behavior)).First(t => string.Equals(t.FullName, behavior, StringComparison.OrdinalIgnoreCase)), _context, new XmlAttributeSet(child)) };
                    parent.AddView(view);
                    continue;
                }
                var included = Inflate(_context.Resources.IdOfReference((string)child.Attribute("layout")), parent, false);
                if (included == parent) continue;
                if ((string)child.Attribute(XName.Get("id", AndroidNamespace)) is string id) included.Id = _context.Resources.IdOfReference(id);
                parent.AddView(included);
            }
        }

        // Short names are Android's widgets; full names match a view class without case (obrivex.ui.droid.X is ObriVex.UI.Droid.X).
        static Type ViewType(string name)
        {
            lock (WidgetNamespaces)
            {
                _viewTypes ??= AndroidDevice.AppTypes(typeof(View)).GroupBy(t => t.FullName, StringComparer.OrdinalIgnoreCase)
                    .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            }
            foreach (var fullName in name.Contains('.') ? new[] { name } : WidgetNamespaces.Select(n => n + name))
            {
                if (_viewTypes.TryGetValue(fullName, out var type)) return type;
            }
            throw new InflateException("Binary XML file: Error inflating class " + name);
        }

        sealed class XmlAttributeSet : Java.Lang.Object, Util.IAttributeSet
        {
            readonly XElement _element;

            public XmlAttributeSet(XElement element)
            {
                _element = element;
            }

            public string GetAttributeValue(string namespaceValue, string name) => (string)_element.Attribute(XName.Get(name, namespaceValue ?? ""));
        }
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        bool IsVisible { get; }

        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);

        int Size();

        IMenuItem GetItem(int index);
    }

    sealed class OptionsMenuItem : Java.Lang.Object, IMenuItem
    {
        public OptionsMenuItem(int id)
        {
            ItemId = id;
        }

        public int ItemId { get; }

        public bool IsVisible { get; private set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }
    }

    // Items come from menu XML; an item looked up by another id is added, as views are.
    sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> _items = new List<IMenuItem>();

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        internal IMenuItem Add(int id)
        {
            var item = new OptionsMenuItem(id);
            _items.Add(item);
            return item;
        }

        public int Size() => _items.Count;

        public IMenuItem GetItem(int index) => _items[index];
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Only each item's id and visible attribute are read. Items nested in submenus are
        /// flattened into the one menu, titles and icons are dropped, and a menu file that is not
        /// there leaves the menu unchanged.
        /// </summary>
        public virtual void Inflate(int menuRes, IMenu menu)
        {
            var resources = _context.Resources;
            var name = resources.NameOf(menuRes).Name;
            var file = System.IO.Path.Combine(AndroidDevice.AppDirectory, "Resources", "menu", name + ".xml");
            if (!File.Exists(file)) return;
            XNamespace ns = "http://schemas.android.com/apk/res/android";
            foreach (var item in XDocument.Load(file).Descendants("item"))
            {
                var id = (string)item.Attribute(ns + "id");
                if (id != null) ((Menu)menu).Add(resources.IdOfReference(id)).SetVisible((string)item.Attribute(ns + "visible") != "false");
            }
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        // A device without frames never ends an animation.
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public class AnimationEndEventArgs : EventArgs
        {
        }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The id is ignored, and each call returns a new animation that does nothing.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }

    public class LinearInterpolator : Java.Lang.Object, global::Android.Animation.ITimeInterpolator
    {
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }

    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Shared = new InputMethodManager();

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}
