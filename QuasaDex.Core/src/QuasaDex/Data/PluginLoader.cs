using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Data
{
    /// <summary>
    /// Asks the plugin manager to load this plugin's platform adaption, which registers its services.
    /// </summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            var manager = Mvx.Resolve<IMvxPluginManager>();
            manager.EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
