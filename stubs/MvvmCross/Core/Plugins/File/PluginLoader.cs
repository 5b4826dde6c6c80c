// Stand-in for MvvmCross.Plugins.File.PluginLoader: registers a file store below DefaultRootFolder unless one is registered
using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.File
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public static string DefaultRootFolder { get; set; } = Path.Combine(Path.GetTempPath(), "mvx-files");

        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxFileStore>())
                Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore(DefaultRootFolder));
        }
    }
}
