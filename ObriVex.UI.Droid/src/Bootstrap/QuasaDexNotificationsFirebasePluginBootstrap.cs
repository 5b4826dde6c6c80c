/*
 * Hooks the Firebase notifications plugin loader into MvvmCross plugin bootstrapping.
 */
namespace ObriVex.UI.Droid.Bootstrap
{
    public class QuasaDexNotificationsFirebasePluginBootstrap
        : MvvmCross.Platform.Plugins.MvxPluginBootstrapAction<QuasaDex.Notifications.Firebase.PluginLoader>
    {
    }
}
