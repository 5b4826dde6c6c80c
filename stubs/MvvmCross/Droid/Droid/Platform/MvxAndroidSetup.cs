// Stand-in for MvvmCross.Droid.Platform.MvxAndroidSetup / MvxAndroidSetupSingleton: the Android start-up sequence (container,
// Android services, bootstrap actions, app, presenter, views) and the one setup of the process, found by reflection
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : IMvxAndroidGlobals
    {
        MvxSimpleIoCContainer _container;

        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        public Context ApplicationContext { get; }

        // True once Initialize has filled the container now in use.
        public bool IsInitialized => _container != null && _container == MvxSimpleIoCContainer.Instance;

        /// <summary>
        /// Unlike MvvmCross, the whole start-up runs as one fixed sequence in this call. It has no
        /// primary/secondary split, plugin manager or value converter registry, and MvxFullBinding
        /// finds converters itself.
        /// </summary>
        public virtual void Initialize()
        {
            _container = MvxCoreSetup.Initialize("Droid");
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(this);
            var lifetimeMonitor = CreateLifetimeMonitor();
            Mvx.RegisterSingleton<IMvxAndroidActivityLifetimeListener>(lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(lifetimeMonitor);
            Mvx.RegisterSingleton<IMvxSavedStateConverter>(new MvxSavedStateConverter());
            Mvx.RegisterSingleton<IMvxMultipleViewModelCache>(new MvxMultipleViewModelCache());
            var bindingFactoryRegistry = new MvxTargetBindingFactoryRegistry();
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(bindingFactoryRegistry);
            FillTargetFactories(bindingFactoryRegistry);
            InitializeFirstChance();

            RunBootstrapActions();

            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            app.Initialize();

            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton(presenter);
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            var dispatcher = new MvxViewDispatcher(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);

            var viewsContainer = CreateViewsContainer(ApplicationContext);
            viewsContainer.AddAll(AndroidViewAssemblies.ToArray());
            Mvx.RegisterSingleton<IMvxViewsContainer>(viewsContainer);
            Mvx.RegisterSingleton<IMvxAndroidViewModelRequestTranslator>(viewsContainer);
            Mvx.RegisterSingleton<IMvxAndroidViewModelLoader>(viewsContainer);

            InitializeLastChance();
        }

        // Shows the first view model of the app start the app registered.
        public virtual void StartApp() => Mvx.Resolve<IMvxAppStart>().Start();

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual MvxAndroidLifetimeMonitor CreateLifetimeMonitor() => new MvxAndroidLifetimeMonitor();

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter();

        protected virtual MvxAndroidViewsContainer CreateViewsContainer(Context applicationContext) => new MvxAndroidViewsContainer(applicationContext);

        // Where the views are looked up by their view model type.
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        protected virtual IEnumerable<Assembly> GetBootstrapOwningAssemblies() => new[] { GetType().Assembly };

        // Runs every bootstrap action class of the owning assemblies (e.g. MvxPluginBootstrapAction<T> loading a plugin).
        protected virtual void RunBootstrapActions()
        {
            foreach (var type in GetBootstrapOwningAssemblies().SelectMany(a => a.CreatableTypes().Inherits<IMvxBootstrapAction>()).OrderBy(t => t.FullName))
                ((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
        }
    }

    public class MvxAndroidSetupSingleton
    {
        static readonly object Lock = new object();
        static MvxAndroidSetupSingleton _instance;

        MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            Setup = setup;
        }

        public MvxAndroidSetup Setup { get; }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
                return _instance ??= new MvxAndroidSetupSingleton(CreateSetup(applicationContext));
        }

        public void EnsureInitialized()
        {
            lock (Lock)
            {
                if (!Setup.IsInitialized)
                    Setup.Initialize();
            }
        }

        // The app's setup class: a creatable MvxAndroidSetup, the one named Setup first.
        static MvxAndroidSetup CreateSetup(Context applicationContext)
        {
            // MvvmCross accepts only a class named Setup. This lookup falls back to any other
            // creatable MvxAndroidSetup, taking the first one found.
            var setupType = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.CreatableTypes().Inherits<MvxAndroidSetup>())
                .OrderBy(t => t.Name == "Setup" ? 0 : 1)
                .FirstOrDefault();
            if (setupType == null)
                throw new MvxException("No Setup class found: a class deriving from MvxAndroidSetup is needed");
            return (MvxAndroidSetup)Activator.CreateInstance(setupType, applicationContext);
        }
    }
}
