/*
 * Starts an app session, waits for the intro view model, then checks that App is the resolved
 * MvvmCross application and that the network connection monitor has been initialised.
 */
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ObriVex.Core;
using Xunit;

namespace ObriVex.Tests
{
    [Collection("Mvx")]
    public class StartTests
    {
        [Fact]
        public async Task FirstStartOnAnEmptyDeviceEndsOnIntro()
        {
            await using var app = await AppSession.StartAsync();
            app.WaitFor<IntroViewModel>();

            Assert.IsType<App>(Mvx.Resolve<IMvxApplication>());
            // App.OnAppFinishedLaunching initialises the network connection monitor.
            var monitor = Mvx.Resolve<INetworkConnectionMonitorService>();
            // The private field is looked up on the base type that declares it, because reflection
            // on a derived type does not return private base fields.
            Assert.True((bool)typeof(AbstractNetworkConnectionMonitorService).GetField("_isInitialized", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monitor));
        }
    }
}
