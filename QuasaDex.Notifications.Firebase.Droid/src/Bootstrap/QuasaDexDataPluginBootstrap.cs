/*
 * MvvmCross bootstrap action that loads the Data plugin through its loader.
 */
using MvvmCross.Platform.Plugins;
using QuasaDex.Data;

namespace QuasaDex.Notifications.Firebase.Droid.Bootstrap
{
	public class QuasaDexDataPluginBootstrap : MvxPluginBootstrapAction<global::QuasaDex.Data.PluginLoader>
	{
	}
}
