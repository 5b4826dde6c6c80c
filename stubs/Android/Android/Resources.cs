// Stand-in for Android.Content.Res of Mono.Android: resources looked up by the ids of the app's Resource classes and read from Resources/values/*.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        // id -> (type, name) from the Resource classes; (type/name) -> id back
        readonly Dictionary<int, (string Type, string Name)> _names = new Dictionary<int, (string, string)>();
        readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        readonly HashSet<Assembly> _scanned = new HashSet<Assembly>();
        Dictionary<string, string> _values;
        int _nextId = 0x7f800000;

        /// <summary>
        /// A fixed density of 2 stands in for the device's real metrics.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { Density = 2f };

        // The stand-in device is a phone.
        public Configuration Configuration { get; } = new Configuration { SmallestScreenWidthDp = 360 };

        // Registers a Resource class (its nested String, Color, Id... classes of int constants).
        public static void Register(Type resourceClass)
        {
            lock (Shared)
            {
                Shared.Add(resourceClass);
            }
        }

        void Add(Type resourceClass)
        {
            foreach (var nested in resourceClass.GetNestedTypes())
            {
                var type = nested.Name.ToLowerInvariant();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var id = (int)field.GetValue(null);
                    _names.TryAdd(id, (type, field.Name));
                    _ids.TryAdd(Key(type, field.Name), id);
                }
            }
        }

        // Picks up the Resource classes of newly loaded assemblies.
        void Scan()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && _scanned.Add(a)))
            {
                if (assembly.GetName().Name.StartsWith("System") || assembly.GetName().Name.StartsWith("Microsoft")) continue;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types.Where(t => t.Name == "Resource" && !t.IsNested))
                {
                    Add(type);
                }
            }
        }

        // Names match exactly, as on the device, but those of file-based resources, whose files are lower-cased there.
        static string Key(string type, string name) => type + "/" + (FileTypes.Contains(type) ? name.ToLowerInvariant() : name);

        static readonly string[] FileTypes = { "layout", "drawable", "mipmap", "menu", "xml", "raw", "anim", "animator", "font" };

        Dictionary<string, string> Values => _values ??= LoadValues();

        static Dictionary<string, string> LoadValues()
        {
            var values = new Dictionary<string, string>();
            // Only the unqualified values folder is read; unlike Android, qualified folders such
            // as values-fr or values-night are never picked by locale or configuration.
            var folder = System.IO.Path.Combine(AndroidDevice.AppDirectory, "Resources", "values");
            if (!Directory.Exists(folder)) return values;
            foreach (var file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f))
            {
                foreach (var element in XDocument.Load(file).Root.Elements())
                {
                    var type = element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
                    var name = (string)element.Attribute("name");
                    if (type != null && name != null) values[type + "/" + name] = element.Value;
                }
            }
            return values;
        }

        internal (string Type, string Name) NameOf(int id)
        {
            lock (this)
            {
                if (!_names.TryGetValue(id, out var name))
                {
                    Scan();
                    if (!_names.TryGetValue(id, out name)) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
                }
                return name;
            }
        }

        /// <summary>
        /// defPackage is ignored, and a "package:type/name" form of name is not split as Android
        /// does.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var key = Key(defType, name);
            lock (this)
            {
                if (_ids.TryGetValue(key, out var id)) return id;
                Scan();
                if (_ids.TryGetValue(key, out id)) return id;
                // An id a layout declares (@+id/Name) needs no other file.
                if (defType != "id" && !Values.ContainsKey(key) && !ResourceFileExists(defType, name)) return 0;
                // A resource the Resource classes do not name still gets an id, as on the device.
                id = _nextId++;
                _names[id] = (defType, name);
                _ids[key] = id;
                return id;
            }
        }

        public string GetResourceEntryName(int resid) => NameOf(resid).Name;

        // The file of a file-based resource (e.g. Resources/layout/Name.xml)
        internal string FileOf(int id)
        {
            var name = NameOf(id);
            var folder = System.IO.Path.Combine(AndroidDevice.AppDirectory, "Resources", name.Type);
            return (Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0])
                .FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name.Name, StringComparison.OrdinalIgnoreCase))
                ?? throw new NotFoundException($"{name.Type} resource {name.Name}: no file");
        }

        static bool ResourceFileExists(string type, string name)
        {
            var folder = System.IO.Path.Combine(AndroidDevice.AppDirectory, "Resources", type);
            return Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        // "@string/AppName" -> its id
        internal int IdOfReference(string reference)
        {
            var parts = reference.TrimStart('@', '+').Split('/');
            return parts.Length == 2 ? GetIdentifier(parts[1], parts[0], null) : 0;
        }

        string Value(int id, string expectedType)
        {
            var name = NameOf(id);
            if (name.Type != expectedType || !Values.TryGetValue(name.Type + "/" + name.Name, out var value))
            {
                throw new NotFoundException($"{expectedType} resource ID #0x{id:x}");
            }
            return Resolve(value, expectedType);
        }

        string Resolve(string value, string type)
        {
            value = value.Trim();
            return value.StartsWith("@") && value.Contains('/') ? Value(IdOfReference(value), type) : value;
        }

        public string GetString(int id) => Unescape(Value(id, "string"));

        public Color GetColor(int id) => Color.ParseColor(Value(id, "color"));

        /// <summary>
        /// Any non-color resource becomes a BitmapDrawable with no bitmap; unlike Android, no image
        /// or drawable XML is read.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            var name = NameOf(id);
            return name.Type == "color" ? new ColorDrawable(GetColor(id)) : (Drawable)new BitmapDrawable(this, null) { ResourceName = name.Name };
        }

        /// <summary>
        /// Unlike Android, selector files of color state lists are not read: only a plain values
        /// color is found, and it becomes a list of that single color.
        /// </summary>
        public ColorStateList GetColorStateList(int id) => ColorStateList.ValueOf(GetColor(id));

        public Theme NewTheme() => new Theme();

        // Android string escapes: \' \" \n \t \\ and surrounding quotes
        static string Unescape(string text)
        {
            if (text.Length > 1 && text[0] == '"' && text[^1] == '"') text = text.Substring(1, text.Length - 2);
            var result = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    var next = text[++i];
                    result.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        // Styled attributes come from layout XML, which the stand-in views do not read: they are always empty.
        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray();
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public int SmallestScreenWidthDp { get; set; }
    }

    public class TypedArray : Java.Lang.Object
    {
        public string GetString(int index) => null;

        public int GetInt(int index, int defValue) => defValue;

        public void Recycle()
        {
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Color defaultColor)
        {
            DefaultColor = defaultColor.ToArgb();
        }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Color color) => new ColorStateList(color);
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Shared = new AssetManager();

        // Files of the app's Assets folder
        public Stream Open(string fileName)
        {
            var file = System.IO.Path.Combine(AndroidDevice.AppDirectory, "Assets", fileName);
            // Android throws Java.IO.FileNotFoundException here; this stub throws
            // System.IO.FileNotFoundException instead.
            if (!File.Exists(file)) throw new FileNotFoundException(fileName);
            return File.OpenRead(file);
        }
    }
}
