// Stand-in for MvvmCross's XML bindings (MvxBind): the binding text of a layout element parsed into its bindings
// ("Target Source; Target Converter(Source, 'parameter')"), each reading its source path from the data context, through the
// value converter, into the target view, and back from an input to the source
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding.Bindings
{
    public sealed class MvxFullBinding : IMvxUpdateableBinding
    {
        /// <summary>
        /// The pattern takes only 'Target Path' or 'Target Converter(Path, 'parameter')' with
        /// optional Name=value options. MvvmCross's own binding parser also takes indexers,
        /// literals, nested converters and operators, which this pattern does not.
        /// </summary>
        static readonly Regex Description = new Regex(@"^\s*(?<target>\w+)\s+(?:(?<converter>\w+)\(\s*(?<source>[\w.]*)\s*(?:,\s*'?(?<parameter>[^')]*)'?\s*)?\)|(?<source>[\w.]+))(?<options>(?:\s*,\s*\w+\s*=\s*[^,]+)*)\s*$");
        static Dictionary<string, IMvxValueConverter> _converters;

        readonly View _target;
        readonly string _targetName;
        readonly string[] _path;
        readonly IMvxValueConverter _converter;
        readonly object _parameter;
        readonly IMvxTargetBinding _targetBinding;
        readonly List<INotifyPropertyChanged> _sources = new List<INotifyPropertyChanged>();
        object _dataContext;
        ICommand _command;
        bool _updating;

        MvxFullBinding(View target, string targetName, string source, string converter, string parameter)
        {
            _target = target;
            _targetName = targetName;
            _path = source.Length == 0 || source == "." ? new string[0] : source.Split('.');
            _parameter = parameter;
            if (converter != null && !Converters.TryGetValue(converter, out _converter))
                MvxTrace.Warning("No value converter {0}", converter);
            if (Mvx.TryResolve<IMvxTargetBindingFactoryRegistry>(out var registry))
                registry.TryCreateBinding(target, targetName, out _targetBinding);
            if (_targetBinding != null)
                return;
            // What the user does on the view goes back to the source, or runs the bound command.
            switch (target)
            {
                case CompoundButton button when targetName == "Checked":
                    button.CheckedChange += (s, e) => SetSource(e.IsChecked);
                    break;
                case TextView text when targetName == "Text" && target is EditText:
                    text.AfterTextChanged += (s, e) => SetSource(text.Text);
                    break;
            }
            if (targetName == "Click")
                target.Click += (s, e) => Execute();
        }

        // The bindings of a layout element's MvxBind text, registered with the binding context.
        public static void Bind(IMvxBindingContext context, View target, string text)
        {
            foreach (var part in text.Split(';').Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                var match = Description.Match(part);
                if (!match.Success)
                {
                    MvxTrace.Warning("Binding not understood: {0}", part);
                    continue;
                }
                // Of the options only Converter and ConverterParameter are read. Mode,
                // FallbackValue and the rest are ignored, unlike MvvmCross. So every binding
                // follows its source, and the Checked and EditText Text targets always write back.
                var options = match.Groups["options"].Value.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(o => o.Split('=')).ToDictionary(o => o[0].Trim(), o => o[1].Trim().Trim('\''));
                context.RegisterBinding(target, new MvxFullBinding(target, match.Groups["target"].Value, match.Groups["source"].Value,
                    match.Groups["converter"].Success ? match.Groups["converter"].Value : options.GetValueOrDefault("Converter"),
                    match.Groups["parameter"].Success ? match.Groups["parameter"].Value : options.GetValueOrDefault("ConverterParameter")));
            }
        }

        // The value converters of the app, by class name without the Converter suffix, as MvvmCross registers them
        static Dictionary<string, IMvxValueConverter> Converters
        {
            get
            {
                lock (Description)
                {
                    // Converters come from every loaded non-dynamic assembly. MvvmCross instead
                    // fills its converter registry from the setup's value converter assemblies.
                    return _converters ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.CreatableTypes()).Inherits<IMvxValueConverter>()
                        .Where(t => t.GetConstructor(Type.EmptyTypes) != null)
                        .GroupBy(t => Regex.Replace(t.Name, "(Value)?Converter$", ""))
                        .ToDictionary(g => g.Key, g => (IMvxValueConverter)Activator.CreateInstance(g.First()));
                }
            }
        }

        public object DataContext
        {
            set
            {
                _dataContext = value;
                Update();
            }
        }

        // Follows the path from the data context, listening to each object on it, and hands the value to the target.
        void Update()
        {
            Unsubscribe();
            object value = _dataContext;
            foreach (var name in _path)
            {
                if (value == null)
                    break;
                if (value is INotifyPropertyChanged notifying)
                {
                    // These are strong subscriptions, where MvvmCross's source bindings subscribe
                    // weakly. The sources keep this binding alive until Unsubscribe or Dispose
                    // runs.
                    notifying.PropertyChanged += OnSourcePropertyChanged;
                    _sources.Add(notifying);
                }
                try
                {
                    value = value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(value);
                }
                catch (TargetInvocationException)
                {
                    // A getter that throws gives no value yet.
                    value = null;
                }
            }
            if (_dataContext == null)
                return;
            if (_converter != null)
                value = _converter.Convert(value, typeof(object), _parameter, CultureInfo.CurrentUICulture);
            _updating = true;
            try
            {
                SetTarget(value);
            }
            finally
            {
                _updating = false;
            }
        }

        void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var index = _sources.IndexOf(sender as INotifyPropertyChanged);
            if (index < 0 || !string.IsNullOrEmpty(e.PropertyName) && e.PropertyName != _path[index])
                return;
            if (Mvx.TryResolve<IMvxMainThreadDispatcher>(out var dispatcher))
                dispatcher.RequestMainThreadAction(Update);
            else
                Update();
        }

        void SetTarget(object value)
        {
            if (_targetBinding != null)
            {
                _targetBinding.SetValue(value);
                return;
            }
            switch (_targetName)
            {
                case "Click":
                    if (_command != null)
                        _command.CanExecuteChanged -= OnCanExecuteChanged;
                    _command = value as ICommand;
                    if (_command != null)
                        _command.CanExecuteChanged += OnCanExecuteChanged;
                    OnCanExecuteChanged(null, EventArgs.Empty);
                    return;
                case "Text" when _target is TextView text:
                    text.Text = value?.ToString() ?? "";
                    return;
                case "Visibility":
                    _target.Visibility = value is ViewStates state ? state : true.Equals(value) ? ViewStates.Visible : ViewStates.Gone;
                    return;
                case "Visible":
                case "Hidden":
                    _target.Visibility = true.Equals(value) == (_targetName == "Visible") ? ViewStates.Visible : ViewStates.Gone;
                    return;
                case "DrawableId" when _target is ImageView image:
                    image.SetImageResource(value is int id ? id : 0);
                    return;
            }
            // Any other target name falls back to a reflected property that is set one way only.
            // MvvmCross has dedicated two-way target bindings for such cases, such as SeekBar
            // Progress.
            var property = _target.GetType().GetProperty(_targetName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                MvxTrace.Warning("No target {0} on {1}", _targetName, _target.GetType().Name);
                return;
            }
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
                value = property.PropertyType == typeof(string) ? value.ToString() : Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType, CultureInfo.InvariantCulture);
            property.SetValue(_target, value);
        }

        // A bound button is enabled while its command can execute.
        void OnCanExecuteChanged(object sender, EventArgs e) => _target.Enabled = _command?.CanExecute(null) ?? true;

        void Execute()
        {
            if (_command != null && _command.CanExecute(null))
                _command.Execute(null);
        }

        // The value the user gave the target, written to the last property of the path
        void SetSource(object value)
        {
            if (_updating || _dataContext == null || _path.Length == 0)
                return;
            object owner = _dataContext;
            foreach (var name in _path.Take(_path.Length - 1))
                owner = owner?.GetType().GetProperty(name)?.GetValue(owner);
            var property = owner?.GetType().GetProperty(_path[^1], BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
                return;
            if (_converter != null)
                value = _converter.ConvertBack(value, property.PropertyType, _parameter, CultureInfo.CurrentUICulture);
            property.SetValue(owner, value);
        }

        void Unsubscribe()
        {
            foreach (var source in _sources)
                source.PropertyChanged -= OnSourcePropertyChanged;
            _sources.Clear();
        }

        public void Dispose()
        {
            Unsubscribe();
            if (_command != null)
                _command.CanExecuteChanged -= OnCanExecuteChanged;
            _targetBinding?.Dispose();
        }
    }
}
