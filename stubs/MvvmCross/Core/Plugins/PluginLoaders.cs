// Stand-in for the loaders of MvvmCross.Plugins.Json/Color/Visibility/DownloadCache/WebBrowser that the bootstraps name.
// Json registers the navigation serializer; the code resolves no service of the others, so their loaders do nothing.
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Json
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        /// <summary>
        /// Unlike the MvvmCross Json loader, this one registers no IMvxJsonConverter.
        /// </summary>
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxTextSerializer>())
                Mvx.RegisterSingleton<IMvxTextSerializer>(new MvxJsonTextSerializer());
            if (!Mvx.CanResolve<IMvxNavigationSerializer>())
                Mvx.RegisterSingleton<IMvxNavigationSerializer>(new MvxNavigationSerializer(Mvx.Resolve<IMvxTextSerializer>()));
        }
    }
}

namespace MvvmCross.Plugins.Color
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.Visibility
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.DownloadCache
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.WebBrowser
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        /// <summary>
        /// Empty here; the MvvmCross WebBrowser loader has the plugin manager load its platform
        /// adaption.
        /// </summary>
        public void EnsureLoaded()
        {
        }
    }
}
