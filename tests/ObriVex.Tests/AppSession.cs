using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidHost;
using Microsoft.AspNetCore.Builder;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using ObriVex.Core;
using QuasaDex.Resources.Core;
using Xunit;

namespace ObriVex.Tests
{
    // The app on an empty device as the Android host runs it (MainApplication, the launcher, the project's Setup and App),
    // against the backend stand-in on a free loopback port; typed lines go through the host as a user types them.
    public sealed class AppSession : IAsyncDisposable
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        readonly Looper _looper = new Looper();
        readonly SynchronizationContext _previous = SynchronizationContext.Current;
        readonly string _oldBaseUrl = Environment.GetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable);

        public WebApplication Server { get; private set; }
        public Backend.Store Store => Backend.BackendServer.State(Server);

        public static async Task<AppSession> StartAsync(params string[] backendSettings)
        {
            var session = new AppSession();
            session.Server = Backend.BackendServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }.Concat(backendSettings).ToArray());
            await session.Server.StartAsync();
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, Backend.BackendServer.BaseUrl(session.Server));
            // An empty device: the preferences the platform adaptions keep are wiped.
            MvvmCross.Plugins.File.PluginLoader.DefaultRootFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "obrivex-tests", Guid.NewGuid().ToString("N"));
            foreach (var name in new[] { "QuasaDex.Data.UserPreferences", "QuasaDex.Security.SecureUserPreferences", Application.Context.PackageName + "_preferences" })
                Application.Context.GetSharedPreferences(name, FileCreationMode.Private).Edit().Clear().Commit();
            AndroidDevice.IsConnected = true;
            // A new process: the setup runs again (a new IoC container and App); the old one's dialogs, receivers and the
            // other apps it opened are gone.
            StopSynchronization();
            typeof(MvvmCross.Droid.Platform.MvxAndroidSetupSingleton).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            AndroidDevice.Dialogs.Clear();
            ((IList)typeof(AndroidDevice).GetProperty("Receivers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ((IList)typeof(AndroidDevice).GetField("_externalScreens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            SynchronizationContext.SetSynchronizationContext(session._looper);
            Host.Start();
            return session;
        }

        // The view model of the screen on top, and of the last fragment it shows
        public IMvxViewModel Top => (Host.Top as IMvxView)?.ViewModel;
        public IMvxViewModel Page => Host.ShownViewModels().Skip(1).LastOrDefault();

        // Runs the main looper until the condition holds; fails the test when it does not in time.
        public void WaitUntil(Func<bool> condition, string what = null)
            => Assert.True(Run(condition, Timeout), "timed out waiting for " + (what ?? "the condition") + " on " + (Top?.GetType().Name ?? Host.Top?.GetType().Name ?? "no screen"));

        public T WaitFor<T>() where T : class, IMvxViewModel
        {
            WaitUntil(() => Host.ShownViewModels().OfType<T>().Any(), typeof(T).Name);
            return Host.ShownViewModels().OfType<T>().Last();
        }

        // A line typed into the host (see README, Start), run on the main looper, which then runs what it posted.
        public void Type(string line)
        {
            _looper.Post(_ => Host.Run(line), null);
            Run(() => false, TimeSpan.FromMilliseconds(200));
        }

        // The backend's answer to an operator's POST (a push, a till's booking) to the path
        public string Post(string path)
            => Await(async () => await (await new System.Net.Http.HttpClient().PostAsync(Backend.BackendServer.BaseUrl(Server) + path, null)).Content.ReadAsStringAsync());

        // What the device shows while the line runs
        public string Printed(string line)
        {
            var old = AndroidDevice.Out;
            var text = new System.IO.StringWriter();
            AndroidDevice.Out = text;
            try
            {
                Type(line);
            }
            finally
            {
                AndroidDevice.Out = old;
            }
            return text.ToString();
        }

        // The screen on top shows the texts of these string keys.
        public void AssertShown(params string[] keys)
        {
            var screen = Printed("show");
            Assert.All(keys, key => Assert.Contains("\"" + NMResources.GetString(key) + "\"", screen));
        }

        // The test's thread is the main thread while the looper runs, so that awaits on it come back to the looper.
        bool Run(Func<bool> condition, TimeSpan timeout)
        {
            SynchronizationContext.SetSynchronizationContext(_looper);
            return _looper.RunUntil(condition, timeout);
        }

        // Runs an async call off the main thread while the looper goes on.
        public T Await<T>(Func<Task<T>> call)
        {
            var task = Task.Run(call);
            WaitUntil(() => task.IsCompleted, "the call");
            return task.GetAwaiter().GetResult();
        }

        // The link of the last mail the backend sent to the address
        public string MailLink(string email)
        {
            lock (Store)
            {
                return Store.Outbox.Last(m => m.To == email).Link;
            }
        }

        // A new customer, registered and confirmed at the backend, logged in from the intro screen; ends on home.
        public string SignIn(string password = "Secret123")
        {
            WaitFor<IntroViewModel>();
            var email = "customer" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@shop.example";
            var registration = MvvmCross.Platform.Mvx.Resolve<IRegistrationBackendService>();
            Await(() => registration.Register(new UnregisteredUserAccount { Email = email, Password = password, FirstName = "Anna", LastName = "Muster", DateOfBirth = DateTime.Today.AddYears(-30), TermsOfUseAccepted = true }));
            Await(() => registration.ConfirmEmailAddress(MailLink(email).Split('/').Last(), "app-1"));
            Type("type EditText_Email " + email);
            Type("type EditText_Password " + password);
            Type("tap Button_Login");
            // home with its three tabs in place, as the user sees it
            WaitUntil(() => Top is HomeRootViewModel && Host.Top.FindViewById<Android.Support.V4.View.ViewPager>(ObriVex.UI.Droid.Resource.Id.ViewPager).Adapter?.Count >= 3, "home with its tabs");
            return email;
        }

        public async ValueTask DisposeAsync()
        {
            // The device's network is on again for what runs next.
            AndroidDevice.IsConnected = true;
            // A customer fetch still in flight schedules the synchronization again when it ends: let it end, then stop it.
            StopSynchronization();
            Run(() => false, TimeSpan.FromMilliseconds(500));
            StopSynchronization();
            Host.Quit();
            SynchronizationContext.SetSynchronizationContext(_previous);
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, _oldBaseUrl);
            await Server.DisposeAsync();
            StopSynchronization();
        }

        // The app's process ends with the session: the customer synchronization, which a call still in flight schedules
        // again after the app went to the background, must not reach into the next session.
        static void StopSynchronization()
        {
            if (MvvmCross.Platform.Mvx.TryResolve<ICustomerProcessService>(out var customers)) customers.CancelSynchronization();
        }
    }
}
