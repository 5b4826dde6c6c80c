// Stand-in for the Android device's part at run time: creates the app's Application and launcher activity as Android does;
// then it is the user's eyes and fingers: it prints the screen on top as its views show it and acts on those views for each
// typed line, and it does the device's part (links, push messages, the network, the home key, the camera).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Firebase.Messaging;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using Newtonsoft.Json.Linq;
using QuasaDex.Notifications.Droid;
using Fragment = Android.Support.V4.App.Fragment;

namespace AndroidHost
{
    public static class Host
    {
        const string Help = "commands: show | tap VIEW | type VIEW [text] | enter VIEW | tab N | page N [VIEW] | date YYYY-MM-DD | back | up | alert N"
            + " | camera TEXT | open URL | load URL | push TEXT|JSON | notification N | net off|on | bg | fg | quit   (VIEW: id, or list id.row[.id])";

        static readonly Assembly AppAssembly = typeof(ObriVex.UI.Droid.Setup).Assembly;
        static readonly DialogButtonType[] Buttons = { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral };

        public static Activity Top => AndroidDevice.TopActivity;

        public static void Print(string text) => AndroidDevice.Out.WriteLine(text);

        // Android creates the Application of the manifest (its OnCreate runs the setup), then the launcher starts the app.
        public static void Start()
        {
            var applicationType = AppAssembly.GetTypes().Single(t => t.IsDefined(typeof(ApplicationAttribute)));
            ((Application)Activator.CreateInstance(applicationType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)).OnCreate();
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
            var words = arg.Split(' ', 2);
            try
            {
                switch (parts[0])
                {
                    case "show": PrintTop(); break;
                    case "tap" when MenuItems().Any(i => Name(i) == arg): Top.PerformOptionsItemSelected(MenuItems().First(i => Name(i) == arg).ItemId); break;
                    case "tap": Tap(Find(arg)); break;
                    case "type": Find<TextView>(words[0]).Text = words.Length > 1 ? words[1] : ""; break;
                    case "enter": Find<TextView>(arg).OnEditorAction(ImeAction.Done); break;
                    case "tab": Shown().OfType<TabLayout>().First().GetTabAt(int.Parse(arg)).Select(); break;
                    case "page": (words.Length > 1 ? Find<ViewPager>(words[1]) : Shown().OfType<ViewPager>().Last()).CurrentItem = int.Parse(words[0]); break;
                    case "date": SetDate(DateTime.ParseExact(arg, "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
                    case "back": AndroidDevice.Back(); break;
                    case "up": Top.PerformOptionsItemSelected(Android.Resource.Id.Home); break;
                    case "alert": Choices(Alert ?? throw new InvalidOperationException("no alert shown"))[int.Parse(arg) - 1].Press(); break;
                    case "camera": Camera(arg); break;
                    case "open": Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(arg)).AddFlags(ActivityFlags.NewTask)); break;
                    case "load": (Shown().OfType<WebView>().LastOrDefault() ?? throw new InvalidOperationException("no web page shown")).LoadUrl(arg); break;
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

        static AlertDialog Alert => AndroidDevice.ShownDialog as AlertDialog;

        static string Name(View view) => view.Id > 0 ? view.Resources.GetResourceEntryName(view.Id) : null;

        static string Name(IMenuItem item) => Top.Resources.GetResourceEntryName(item.ItemId);

        // The toolbar's menu items shown
        static IEnumerable<IMenuItem> MenuItems()
            => Top == null ? new IMenuItem[0] : Enumerable.Range(0, Top.OptionsMenu.Size()).Select(Top.OptionsMenu.GetItem).Where(i => i.IsVisible && i.ItemId > 0);

        static View Content(Activity activity) => activity?.Window.DecorView;

        static IList<Fragment> Fragments() => (Top as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager.Fragments ?? new List<Fragment>();

        // The views of the top activity's fragments that are not shown (hidden, detached)
        static HashSet<View> HiddenViews() => new HashSet<View>(Fragments().Where(f => f.View != null && !f.IsVisible).Select(f => f.View));

        // A view on screen: not gone, of no hidden fragment, and in a pager only the shown page
        static bool IsShown(View view, HashSet<View> hidden)
            => view != null && view.Visibility == ViewStates.Visible && !hidden.Contains(view) && !(view.Parent is ViewPager pager && pager.PagePosition(view) != 0);

        // nothing of the app's while another app is on top
        static IEnumerable<View> Shown() => AndroidDevice.ExternalApp != null ? new View[0] : Shown(Content(Top), HiddenViews());

        static IEnumerable<View> Shown(View view, HashSet<View> hidden)
        {
            if (!IsShown(view, hidden)) yield break;
            yield return view;
            if (!(view is ViewGroup group)) yield break;
            for (var i = 0; i < group.ChildCount; i++)
            {
                foreach (var shown in Shown(group.GetChildAt(i), hidden)) yield return shown;
            }
        }

        // The view models of the screen on top: its activity's, then those of the fragments it shows
        public static IEnumerable<IMvxViewModel> ShownViewModels()
        {
            var views = new HashSet<View>(Shown());
            return new[] { (Top as IMvxView)?.ViewModel }.Concat(Fragments().Where(f => f.View != null && views.Contains(f.View)).Select(f => (f as IMvxView)?.ViewModel)).Where(vm => vm != null);
        }

        // The screen on top in one piece, so that the app's traces from other threads do not cut into it
        public static void PrintTop()
        {
            if (AndroidDevice.ExternalApp != null)
            {
                Print("== another app: " + AndroidDevice.ExternalApp + "  (back returns to the app)");
                return;
            }
            var text = new StringBuilder("== " + (Top == null ? "no screen" : Top.GetType().Name + ((Top as IMvxView)?.ViewModel is object viewModel ? " (" + viewModel.GetType().Name + ")" : "")));
            var hidden = HiddenViews();
            void Describe(View view, string indent)
            {
                if (!IsShown(view, hidden)) return;
                var line = Line(view);
                if (line != null) text.Append('\n').Append(indent).Append(line);
                if (!(view is ViewGroup group)) return;
                var rows = view is RecyclerView;
                for (var i = 0; i < group.ChildCount; i++)
                {
                    if (rows) text.Append('\n').Append(indent).Append("  ").Append(i).Append('.');
                    Describe(group.GetChildAt(i), indent + (rows ? "    " : line != null ? "  " : ""));
                }
            }
            Describe(Content(Top), "  ");
            if (MenuItems().Any()) text.Append("\n  menu: " + string.Join("  ", MenuItems().Select(i => Name(i) + " [tap]")));
            if (Alert != null)
                text.Append($"\n  alert: {Alert.Title}: {Alert.Message}  " + string.Join("  ", Choices(Alert).Select((c, i) => i + 1 + " " + c.Text)));
            Print(text.ToString());
        }

        // A view's line: its id name, what it is for the user and its text; null for a view that shows nothing of its own
        static string Line(View view)
        {
            var name = Name(view);
            var what = view switch
            {
                EditText edit => $"[input] \"{edit.Text}\"" + (string.IsNullOrEmpty(edit.Text) && edit.Hint != null ? $" ({edit.Hint})" : ""),
                CompoundButton box => (box.Checked ? "[x] " : "[ ] ") + Quote(box.Text),
                TextView label => (view.HasOnClickListeners ? "[tap] " : "") + Quote(label.Text),
                Android.Support.V7.Widget.Toolbar toolbar => Quote(toolbar.Title),
                TabLayout tabs => "tabs: " + string.Join(" | ", Enumerable.Range(0, tabs.TabCount).Select(i => (tabs.SelectedTabPosition == i ? "*" : "") + i + " " + tabs.GetTabAt(i).Text)),
                ViewPager pager => $"page {pager.CurrentItem} of {pager.Adapter?.Count ?? 0}",
                WebView web => "web: " + web.Url,
                RecyclerView list => $"list of {list.ChildCount}",
                _ when view.HasOnClickListeners => "[tap]",
                _ => null
            };
            if (what == "\"\"" && name == null) return null;
            if (!view.Enabled && what != null) what += " (disabled)";
            return name == null ? what : what == null ? null : name + " " + what;
        }

        static string Quote(string text) => "\"" + text + "\"";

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

        // A view on screen by its id name; "list.2" is row 2 of a list, "list.2.id" a view in that row. Of views with one
        // id the one drawn last is on top (as a page in a fragment container over its activity's form).
        static View Find(string path)
        {
            var names = path.Split('.');
            IEnumerable<View> scope = Shown();
            View found = null;
            for (var i = 0; i < names.Length; i++)
            {
                found = int.TryParse(names[i], out var row) ? (found as ViewGroup)?.GetChildAt(row) : scope.LastOrDefault(v => Name(v) == names[i]);
                if (found == null) throw new ArgumentException("no view " + string.Join(".", names.Take(i + 1)) + " on screen");
                scope = Shown(found, new HashSet<View>()).Skip(1);
            }
            return found;
        }

        static T Find<T>(string path) where T : View => Find(path) as T ?? throw new ArgumentException(path + " is no " + typeof(T).Name);

        static void Tap(View view)
        {
            if (!view.Enabled) Print("[tap] " + (Name(view) ?? view.GetType().Name) + " is disabled");
            else if (!view.PerformClick()) Print("[tap] nothing happens");
        }

        // The date picker shown takes a date; its OK button sets it.
        static void SetDate(DateTime date)
        {
            var dialog = Alert as DatePickerDialog ?? throw new InvalidOperationException("no date picker shown");
            dialog.DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
        }

        #endregion

        #region Device

        // The camera of the top screen's scanner sees a code holding the text.
        static void Camera(string text)
        {
            var scanner = (Top as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager.Fragments.OfType<ZXing.Mobile.ZXingScannerFragment>().FirstOrDefault(f => f.IsScanning)
                ?? throw new InvalidOperationException("no camera scanning");
            if (!scanner.ScanFrame(new ObriVex.UI.Droid.QRCodeGenerator().EncodeAsBitmap(text, 300))) Print("[camera] no code found");
        }

        // A tap on notification N of the tray (1 = the first shown)
        static void TapNotification(int n)
        {
            Notification notification;
            lock (AndroidDevice.Notifications) notification = AndroidDevice.Notifications.Values.ElementAt(n - 1);
            notification.ContentIntent.Send();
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

        #endregion
    }
}
