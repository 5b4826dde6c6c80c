using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidHost;
using Microsoft.AspNetCore.Builder;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using ObriVex.Core;
using Xunit;

namespace ObriVex.Tests
{
    // The app started as the Android host starts it (MainApplication, the launcher, the project's Setup and App),
    // against the backend stand-in on a free loopback port.
    [Collection("Mvx")]
    public class StartTests : IAsyncLifetime
    {
        private WebApplication _server;
        private string _oldBaseUrl;

        public async Task InitializeAsync()
        {
            _server = Backend.BackendServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
            await _server.StartAsync();
            _oldBaseUrl = Environment.GetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable);
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, Backend.BackendServer.BaseUrl(_server));
        }

        public async Task DisposeAsync()
        {
            Environment.SetEnvironmentVariable(AbstractConfigurationService.BaseUrlVariable, _oldBaseUrl);
            await _server.DisposeAsync();
        }

        [Fact]
        public void FirstStartOnAnEmptyDeviceEndsOnIntro()
        {
            // An empty device: the preferences the platform adaptions keep are wiped.
            foreach (var name in new[] { "QuasaDex.Data.UserPreferences", "QuasaDex.Security.SecureUserPreferences" })
                Application.Context.GetSharedPreferences(name, FileCreationMode.Private).Edit().Clear().Commit();
            var looper = new Looper();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(looper);
            try
            {
                Host.Start();
                Assert.True(looper.RunUntil(() => (Host.Top as IMvxView)?.ViewModel is IntroViewModel, TimeSpan.FromSeconds(30)));

                Assert.IsType<App>(Mvx.Resolve<IMvxApplication>());
                // App.OnAppFinishedLaunching initialises the network connection monitor.
                var monitor = Mvx.Resolve<INetworkConnectionMonitorService>();
                Assert.True((bool)typeof(AbstractNetworkConnectionMonitorService).GetField("_isInitialized", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monitor));
            }
            finally
            {
                Host.Quit();
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
