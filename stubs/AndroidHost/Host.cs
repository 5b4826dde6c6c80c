// Stand-in for the Android device's part at run time: creates the app's Application and launcher activity as Android does,
// puts text screens in place of the drawn views, and does what the user and the device do for each typed line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Runtime;
using Firebase.Messaging;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using Newtonsoft.Json.Linq;
using QuasaDex.Notifications.Droid;

namespace AndroidHost
{
    public static class Host
    {
        const string Help = "commands: show [List] | set Property|List.N.Property value | tap Command|N|List.N.Command [value|Property.N] | tab N | back | alert N"
            + " | open URL | load URL | push TEXT|JSON | notification N | net off|on | bg | fg | quit";

        static readonly Assembly AppAssembly = typeof(ObriVex.UI.Droid.Setup).Assembly;
        static readonly DialogButtonType[] Buttons = { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral };

        public static Activity Top => AndroidDevice.TopActivity;

        public static void Print(string text) => AndroidDevice.Out.WriteLine(text);

        // Android creates the Application of the manifest (its OnCreate runs the setup), then the launcher starts the app.
        public static void Start()
        {
            var applicationType = AppAssembly.GetTypes().Single(t => t.IsDefined(typeof(ApplicationAttribute)));
            ((Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)).OnCreate();
            var presenter = new TextPresenter();
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            var dispatcher = new MvxViewDispatcher(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
            Launch();
        }

        // A tap on the app's icon
        static void Launch()
        {
            var launcher = AppAssembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher).AddFlags(ActivityFlags.NewTask));
        }

        // The app leaves the screen and the device: its activities end and the main looper stops.
        public static void Quit()
        {
            foreach (var activity in AndroidDevice.Activities) activity.Finish();
            (SynchronizationContext.Current as Looper)?.Quit();
        }

        public static void Run(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                switch (parts[0])
                {
                    case "show" when arg.Length > 0: PrintItems(arg); break;
                    case "show": PrintTop(); break;
                    case "set": Set(arg); break;
                    case "tap": Tap(arg); break;
                    case "tab": ((Screen)Top).Select(int.Parse(arg)); break;
                    case "back": AndroidDevice.Back(); break;
                    case "alert": Choices(Alert ?? throw new InvalidOperationException("no alert shown"))[int.Parse(arg) - 1].Press(); break;
                    case "open": Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(arg)).AddFlags(ActivityFlags.NewTask)); break;
                    case "load": Load(arg); break;
                    case "push": Push(arg); break;
                    case "notification": TapNotification(int.Parse(arg)); break;
                    case "net" when arg == "on" || arg == "off": AndroidDevice.IsConnected = arg == "on"; break;
                    case "bg": AndroidDevice.Home(); break;
                    case "fg" when Top == null: Launch(); break;
                    case "fg": AndroidDevice.ReturnToApp(); break;
                    case "quit": Quit(); break;
                    default: Print(Help); break;
                }
            }
            catch (Exception e)
            {
                Print("[error] " + e.GetBaseException().Message);
            }
        }

        #region Screen

        static AlertDialog Alert => AndroidDevice.Dialogs.LastOrDefault() as AlertDialog;

        // The view models on screen, as printed: the top activity's, then its shown page.
        static IEnumerable<IMvxViewModel> Shown => new[] { (Top as IMvxView)?.ViewModel, (Top as Screen)?.Page }.Where(vm => vm != null);

        static IEnumerable<PropertyInfo> Members(IMvxViewModel viewModel) => viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType.Assembly != typeof(MvxViewModel).Assembly);

        static bool IsCommand(PropertyInfo property) => typeof(ICommand).IsAssignableFrom(property.PropertyType);

        static List<(IMvxViewModel ViewModel, PropertyInfo Property)> Commands()
            => Shown.SelectMany(vm => Members(vm).Where(IsCommand).Select(p => (vm, p))).ToList();

        // The screen on top in one piece, so that the app's traces from other threads do not cut into it
        public static void PrintTop()
        {
            var number = 0;
            var screen = Top as Screen;
            if (!(Top is IMvxView view) || view.ViewModel == null)
            {
                Print("== " + (Top?.GetType().Name ?? "no screen"));
                return;
            }
            var text = new StringBuilder();
            var pages = screen?.Pages.Select((p, i) => (i == screen.Selected ? " *" : " ") + i + " " + p.GetType().Name);
            foreach (var viewModel in Shown)
            {
                text.AppendLine("== " + viewModel.GetType().Name + (viewModel == screen?.Page ? " (page)" : pages?.Any() == true ? "   pages:" + string.Concat(pages) : ""));
                foreach (var property in Members(viewModel).Where(p => !IsCommand(p)))
                    text.AppendLine("  " + property.Name + " = " + Read(() => property.GetValue(viewModel)));
                var commands = Members(viewModel).Where(IsCommand).Select(p => ++number + " " + p.Name).ToList();
                if (commands.Count > 0) text.AppendLine("  commands: " + string.Join("  ", commands));
            }
            if (Alert != null)
                text.AppendLine($"  alert: {Alert.Title}: {Alert.Message}  " + string.Join("  ", Choices(Alert).Select((c, i) => i + 1 + " " + c.Text)));
            Print(text.ToString().TrimEnd());
        }

        // The items of a list on screen (e.g. "show Pages", "show AndroidItems.1.Items"), each with what its row or page shows
        static void PrintItems(string name)
        {
            var row = name.Contains('.') ? Row(name) : default;
            var list = (row.Property != null ? row.Property.GetValue(row.Owner) as IEnumerable : Shown.Reverse().Select(vm => vm.GetType().GetProperty(name)?.GetValue(vm)).OfType<IEnumerable>().FirstOrDefault())
                ?? throw new ArgumentException("no list: " + name);
            var i = 0;
            foreach (var item in list)
                Print("  " + i++ + " " + string.Join("  ", item.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !IsCommand(p))
                    .Select(p => p.Name + " = " + Read(() => p.GetValue(item)))));
        }

        static string Read(Func<object> get)
        {
            try
            {
                return Describe(get());
            }
            catch (Exception e)
            {
                return "!" + e.GetBaseException().GetType().Name;
            }
        }

        static string Describe(object value)
        {
            var text = value switch
            {
                null => "null",
                string s => "\"" + s + "\"",
                IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]",
                _ => value.ToString() == value.GetType().ToString() ? value.GetType().Name : value.ToString()
            };
            return text.Length > 120 ? text.Substring(0, 117) + "..." : text;
        }

        // The alert's list items, then its buttons as printed by the device
        static List<(string Text, Action Press)> Choices(AlertDialog dialog)
        {
            var choices = (dialog.Items ?? new string[0]).Select((item, i) => (item, (Action)(() => dialog.ChooseItem(i)))).ToList();
            foreach (var button in Buttons.Select(b => dialog.GetButton((int)b)).Where(b => b != null))
                choices.Add((button.Text, () => button.PerformClick()));
            return choices;
        }

        #endregion

        #region User

        static void Set(string arg)
        {
            var parts = arg.Split(' ', 2);
            var target = parts[0].Contains('.') ? Row(parts[0]) : Shown.Reverse().Select(vm => (Owner: (object)vm, Property: vm.GetType().GetProperty(parts[0]))).FirstOrDefault(t => t.Property?.CanWrite == true);
            if (target.Property?.CanWrite != true) throw new ArgumentException("no property to set: " + parts[0]);
            target.Property.SetValue(target.Owner, Parse(parts.Length > 1 ? parts[1] : "", target.Property.PropertyType));
        }

        // A property of a row of a list on screen ("AndroidItems.1.Items.2.Value"): what typing into or tapping that row reaches
        static (object Owner, PropertyInfo Property) Row(string path)
        {
            var names = path.Split('.');
            object owner = Shown.Reverse().FirstOrDefault(vm => vm.GetType().GetProperty(names[0]) != null);
            for (var i = 0; i < names.Length - 1 && owner != null; i++)
                owner = int.TryParse(names[i], out var n) ? ((IEnumerable)owner).Cast<object>().ElementAtOrDefault(n) : owner.GetType().GetProperty(names[i])?.GetValue(owner);
            return (owner, owner?.GetType().GetProperty(names[^1]));
        }

        static void Tap(string arg)
        {
            var parts = arg.Split(' ', 2);
            var commands = Commands();
            var (viewModel, property) = int.TryParse(parts[0], out var n) && n > 0 && n <= commands.Count ? commands[n - 1]
                : commands.LastOrDefault(c => c.Property.Name == parts[0]);
            object owner = viewModel;
            if (property == null && parts[0].Contains('.')) (owner, property) = Row(parts[0]);
            if (property == null || !IsCommand(property)) throw new ArgumentException("no command: " + parts[0]);
            var command = (ICommand)property.GetValue(owner);
            var type = command.GetType().IsGenericType ? command.GetType().GetGenericArguments()[0] : typeof(string);
            var parameter = parts.Length > 1 ? Value(viewModel ?? Shown.Last(), parts[1], type) : null;
            if (command.CanExecute(parameter)) command.Execute(parameter);
            else Print("[tap] " + property.Name + " cannot execute");
        }

        // A value typed, or for an object parameter a property of the view model, or an item of it ("Items.2")
        static object Value(IMvxViewModel viewModel, string text, Type type)
        {
            var path = text.Split('.');
            var property = viewModel.GetType().GetProperty(path[0]);
            if (property == null || type == typeof(string) || type.IsValueType) return Parse(text, type);
            var value = property.GetValue(viewModel);
            return path.Length > 1 ? ((IEnumerable)value).Cast<object>().ElementAt(int.Parse(path[1])) : value;
        }

        static object Parse(string text, Type type)
        {
            if (text == "null") return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        #endregion

        // A tap on notification N of the tray (1 = the first shown)
        static void TapNotification(int n)
        {
            Notification notification;
            lock (AndroidDevice.Notifications) notification = AndroidDevice.Notifications.Values.ElementAt(n - 1);
            notification.ContentIntent.Send();
        }

        // The web page shown navigates to a URL (a link or its script): the app's web view client hands a bridge request to the
        // page's view model, any other URL the web view loads.
        static void Load(string url)
        {
            var page = Shown.OfType<ObriVex.Core.AbstractWebViewModel>().LastOrDefault() ?? throw new InvalidOperationException("no web page shown");
            var webView = new Android.Webkit.WebView(Top);
            webView.SetWebViewClient(new ObriVex.UI.Droid.BaseWebViewClient { ViewModel = page });
            webView.LoadUrl(url);
        }

        // Firebase hands a message to the app's messaging service: a JSON object is its data, a text its title.
        static void Push(string text)
        {
            var message = new RemoteMessage.Builder("host");
            if (text.StartsWith("{"))
            {
                foreach (var pair in JObject.Parse(text).Properties()) message.AddData(pair.Name, pair.Value.ToString());
            }
            else
            {
                message.AddData("title", text);
            }
            var service = new NMFcmMessagingService();
            service.OnCreate();
            service.OnMessageReceived(message.Build());
        }
    }
}
