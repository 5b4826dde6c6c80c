/*
 * MvvmCross plugin entry point whose single shared instance asks the resolved plugin manager to
 * load this plugin's platform adaptation.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.LazyLoading
{
    public class PluginLoader
           : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            var manager = Mvx.Resolve<IMvxPluginManager>();
            manager.EnsurePlatformAdaptionLoaded<PluginLoader>();
        }
    }
}
