/*
 * Bootstrap action for the notifications plugin that loads the Data plugin before its own.
 */
using MvvmCross.Platform.Plugins;
using QuasaDex.Notifications.Firebase.Core;
using QuasaDex.Data;

namespace QuasaDex.Notifications.Firebase.Droid.Bootstrap
{
	public class QuasaDexNotificationsPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
	{
		protected override void Load(IMvxPluginManager manager)
		{
			// Runs before base.Load so the Data plugin is in place first.
			global::QuasaDex.Data.PluginLoader.Instance.EnsureLoaded();
			base.Load(manager);
		}
	}
}
