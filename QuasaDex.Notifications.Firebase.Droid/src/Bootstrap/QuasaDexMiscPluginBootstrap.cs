/*
 * MvvmCross bootstrap action that loads the Misc plugin through its loader.
 */
using MvvmCross.Platform.Plugins;
using QuasaDex.Misc;

namespace QuasaDex.Notifications.Firebase.Droid.Bootstrap
{
	public class QuasaDexMiscPluginBootstrap : MvxPluginBootstrapAction<global::QuasaDex.Misc.PluginLoader>
	{
	}
}
