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
        public virtual WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;

        public virtual void SetStatusBarColor(Color color) => StatusBarColor = color;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context _context;

        internal LayoutInflater(Context context)
        {
            _context = context;
        }

        public Context Context => _context;

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        // A layout becomes a plain frame whose views are made as the code looks them up.
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = new Widget.FrameLayout(_context) { LayoutResource = resource };
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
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

        public IMenuItem FindItem(int id)
        {
            var item = _items.FirstOrDefault(i => i.ItemId == id);
            if (item == null) _items.Add(item = new OptionsMenuItem(id));
            return item;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context _context;

        public MenuInflater(Context context)
        {
            _context = context;
        }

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
                if (id != null) menu.FindItem(resources.IdOfReference(id)).SetVisible((string)item.Attribute(ns + "visible") != "false");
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
