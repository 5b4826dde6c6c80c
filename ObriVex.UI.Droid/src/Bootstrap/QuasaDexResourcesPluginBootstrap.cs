/*
 * Hooks the resources plugin loader into MvvmCross plugin bootstrapping.
 */
namespace ObriVex.UI.Droid.Bootstrap
{
    public class QuasaDexResourcesPluginBootstrap 
        : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<QuasaDex.Resources.PluginLoader>
    {
    }
}
