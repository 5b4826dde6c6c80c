/*
 * Registers the Android implementations of the data services as lazy singletons.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Data.Core.Caching;
using QuasaDex.Data.Core.FileSystem;
using QuasaDex.Data.Core.UserPreferences;
using QuasaDex.Data.Droid.FileSystem;
using QuasaDex.Data.Droid.UserPreferences;

namespace QuasaDex.Data.Droid
{
    /// <summary>
    /// Android adaption of QuasaDex.Data: preferences, file system and file cache.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // Each service is constructed on first resolve, with its constructor dependencies such
            // as IMvxAndroidGlobals or IMvxFileStore resolved then, so those must be registered
            // before first use.
            Mvx.LazyConstructAndRegisterSingleton<INMUserPreferencesService, NMUserPreferencesService>();
            Mvx.LazyConstructAndRegisterSingleton<INMFileSystemService, NMFileSystemService>();
            Mvx.LazyConstructAndRegisterSingleton<INMFileCacheService, NMFileCacheService>();
        }
    }
}
