/*
 * Registers the secure preferences service when MvvmCross loads the Security plugin on Android.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using QuasaDex.Security.Core.SecureStorage;
using QuasaDex.Security.Droid.SecureStorage;

namespace QuasaDex.Security.Droid
{
    /// <summary>
    /// Android adaption of QuasaDex.Security: the secure preferences.
    /// </summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // Built on the first resolve, then shared by every caller.
            Mvx.LazyConstructAndRegisterSingleton<INMSecureUserPreferencesService, NMSecureUserPreferencesService>();
        }
    }
}
