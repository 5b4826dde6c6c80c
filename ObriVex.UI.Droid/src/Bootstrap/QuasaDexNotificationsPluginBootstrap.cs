/*
 * Hooks the notifications plugin loader into MvvmCross bootstrapping, after the data plugin.
 */
namespace ObriVex.UI.Droid.Bootstrap
{
    public class QuasaDexNotificationsPluginBootstrap
        : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<QuasaDex.Notifications.PluginLoader>
    {
        protected override void Load(MvvmCross.Platform.Plugins.IMvxPluginManager manager)
        {
            // Must precede base.Load, which loads the notifications plugin.
            QuasaDex.Data.PluginLoader.Instance.EnsureLoaded();
            base.Load(manager);
        }
    }
}
