// Stand-in for MvvmCross.Platform.Plugins.IMvxPlugin / IMvxPluginLoader: a platform adaption and the core-side loader of a plugin
namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }
}
