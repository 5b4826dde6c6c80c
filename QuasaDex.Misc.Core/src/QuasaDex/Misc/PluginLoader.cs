/*
 * An MvvmCross plugin loader: EnsureLoaded asks the registered IMvxPluginManager to load the
 * platform adaption for this type, and Instance is a shared ready-made loader.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Misc
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public PluginLoader()
        {
        }

        public void EnsureLoaded()
        {
            var manager = Mvx.Resolve<IMvxPluginManager>();
            manager.EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
