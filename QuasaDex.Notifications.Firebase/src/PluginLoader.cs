/*
 * Loads this plugin's platform adaptation by resolving the MvvmCross plugin manager each time
 * EnsureLoaded is called.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace QuasaDex.Notifications.Firebase {
	public class PluginLoader : IMvxPluginLoader {
		public static readonly PluginLoader Instance = new PluginLoader();

		public void
		EnsureLoaded() {
			var manager = Mvx.Resolve<IMvxPluginManager>();
			manager.EnsurePlatformAdaptionLoaded<PluginLoader>();
		}
	}
}
