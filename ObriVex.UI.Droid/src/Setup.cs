/*
 * MvvmCross calls these overrides while it sets up the app. They create the core App and the app's
 * views container. The presenter and the lifetime monitor are also registered in the IoC container
 * under their own interfaces. The platform services are registered, and two custom binding targets
 * are added.
 */
using System;
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using ObriVex.Core;
using ObriVex.Shared;
using QuasaDex.Misc.Core.Logging;
using QuasaDex.MvvmCross.Droid;

namespace ObriVex.UI.Droid
{
    /// <summary>
    /// The app's MvvmCross setup: the core App, the presenter, views container and lifetime monitor
    /// of the QuasaDex Droid part, and the platform services of this app.
    /// </summary>
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        /// <summary>
        /// Also registered under its own interface, so the activities can register as its hosts.
        /// </summary>
        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            var presenter = new NMSupportFragmentHostsSupportingPresenter();
            // Registered before it is returned, so activities such as SplashView resolve this same
            // instance in OnCreate to register and unregister themselves as hosts.
            Mvx.RegisterSingleton<INMSupportFragmentHostsSupportingPresenter>(presenter);
            return presenter;
        }

        protected override MvxAndroidViewsContainer CreateViewsContainer(Context applicationContext)
        {
            return new LUViewsContainer(applicationContext);
        }

        /// <summary>
        /// The same instance tells the services whether the app is in the foreground.
        /// </summary>
        protected override MvxAndroidLifetimeMonitor CreateLifetimeMonitor()
        {
            var lifetimeMonitor = new NMAndroidLifetimeMonitor();
            // One object serves both as MvvmCross's lifetime monitor and as the state monitor the
            // services resolve.
            Mvx.RegisterSingleton<INMAndroidApplicationStateMonitor>(lifetimeMonitor);
            return lifetimeMonitor;
        }

        protected override void InitializeFirstChance()
        {
            // The base runs first, so its default registrations exist before the app's services
            // are added.
            base.InitializeFirstChance();

            // Only the logging service is created at once; each lazy registration below constructs
            // its type on the first Resolve of the interface and keeps that single instance.
            Mvx.RegisterSingleton<IQuasaDexLoggingService>(new QuasaDexLoggingService());
            Mvx.LazyConstructAndRegisterSingleton<IConfigurationService, ConfigurationService>();
            Mvx.LazyConstructAndRegisterSingleton<INetworkConnectionMonitorService, NetworkConnectionMonitorService>();
            Mvx.LazyConstructAndRegisterSingleton<IKillApplicationService, KillApplicationService>();
            Mvx.LazyConstructAndRegisterSingleton<ISharingService, SharingService>();
            Mvx.LazyConstructAndRegisterSingleton<INMAppLaunchService, NMAppLaunchService>();
            Mvx.LazyConstructAndRegisterSingleton<ITimeZoneConverterService, TimeZoneConverterService>();
            Mvx.LazyConstructAndRegisterSingleton<IOpenMailApplicationService, OpenMailApplicationService>();
            // CardView resolves this each time it draws the card number as a QR code.
            Mvx.LazyConstructAndRegisterSingleton<IQRCodeGenerator, QRCodeGenerator>();
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The base factories are kept; these two names are added on top of them.
            base.FillTargetFactories(registry);
            // The "Object" target lets a view bind an Action to a view-model property, as CardView
            // does to redraw its QR code on each change.
            registry.RegisterCustomBindingFactory<Action<object>>("Object", action => new ActionBinding(action));
            registry.RegisterCustomBindingFactory<Android.Views.View>("BackgroundColor", view => new BackgroundColorBinding(view));
        }
    }
}
