// Stand-in for MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<T>: a bootstrap action loading one plugin
using MvvmCross.Platform.Core;

namespace MvvmCross.Platform.Plugins
{
    public class MvxPluginBootstrapAction<TLoader> : IMvxBootstrapAction where TLoader : IMvxPluginLoader
    {
        public virtual void Run() => Load(Mvx.Resolve<IMvxPluginManager>());

        protected virtual void Load(IMvxPluginManager manager) => manager.EnsurePluginLoaded<TLoader>();
    }
}
