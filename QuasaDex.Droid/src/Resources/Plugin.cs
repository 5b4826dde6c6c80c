using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Resources.Core;

namespace QuasaDex.Resources.Droid
{
    /// <summary>
    /// Android adaption of QuasaDex.Resources: NMResources reads the app's Android resources.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.LazyConstructAndRegisterSingleton<INMResourcesService, NMResourcesService>();
        }
    }
}
