// Stand-in for the core part of MvvmCross's setup (without a platform): a fresh container holding the core services
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Core
{
    public static class MvxCoreSetup
    {
        // Empties the container, then registers the plugin manager, the view model loader and the navigation serializer.
        public static MvxSimpleIoCContainer Initialize(string platformSuffix = "Droid")
        {
            var container = MvxSimpleIoCContainer.Initialize();
            Mvx.RegisterSingleton<IMvxPluginManager>(new MvxPluginManager(platformSuffix));
            Mvx.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            Plugins.Json.PluginLoader.Instance.EnsureLoaded();
            return container;
        }
    }
}
