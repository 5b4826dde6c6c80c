/*
 * Declares empty bootstrap classes, each deriving from MvxPluginBootstrapAction with one plugin's
 * PluginLoader as its type argument. They cover the MvvmCross Visibility, DownloadCache,
 * Messenger, WebBrowser, File, Color and Json plugins and the QuasaDex Misc, Security, Data,
 * LazyLoading and Network plugins. All behaviour sits in the base class, and MvvmCross setup finds
 * these types and runs them to load each named plugin.
 */
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Plugins;
using QuasaDex.Security;

namespace ObriVex.UI.Droid.Bootstrap
{
	/// <summary>
	/// No members are needed, so registering another plugin takes only one more empty subclass
	/// naming its PluginLoader.
	/// </summary>
	public class VisibilityPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Visibility.PluginLoader>
	{
	}

    public class DownloadCachePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }

    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }

    public class WebBrowserPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.WebBrowser.PluginLoader>
    {
    }

    public class FilePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }

	/// <summary>
	/// The same registration applies to the QuasaDex plugins below.
	/// </summary>
	public class QuasaDexMiscPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Misc.PluginLoader>
	{
	}

    public class ColorPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Color.PluginLoader>
	{
	}

	public class QuasaDexSecurityPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Security.PluginLoader>
	{
	}

	public class JsonPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
	{
	}

	public class QuasaDexDataPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Data.PluginLoader>
	{
	}

	public class QuasaDexLazyLoadingPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.LazyLoading.PluginLoader>
	{
	}

	public class QuasaDexNetworkPluginBootstrap : MvxPluginBootstrapAction<QuasaDex.Network.PluginLoader>
	{
	}
}
