/*
 * Resolves each name to a resource identifier in the app's own package, then reads the string or
 * color through the application context's resources.
 */
using Android.Content;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.UI;
using QuasaDex.Resources.Core;

namespace QuasaDex.Resources.Droid
{
    /// <summary>
    /// Looks a key up by name among the app's string and color resources; an unknown name throws
    /// Resources.NotFoundException.
    /// </summary>
    public class NMResourcesService : INMResourcesService
    {
        private readonly Context _context;

        public NMResourcesService(IMvxAndroidGlobals androidGlobals)
        {
            // Only the application context is kept, so this singleton holds no activity.
            _context = androidGlobals.ApplicationContext;
        }

        public string GetString(string key)
        {
            return _context.Resources.GetString(GetIdentifier(key, "string"));
        }

        public MvxColor GetColor(string name)
        {
            var color = _context.Resources.GetColor(GetIdentifier(name, "color"));
            // Android's color channels are copied into MvxColor in red, green, blue, alpha order.
            return new MvxColor(color.R, color.G, color.B, color.A);
        }

        private int GetIdentifier(string name, string type)
        {
            // An unknown name gives identifier 0, which the lookups above then reject.
            return _context.Resources.GetIdentifier(name, type, _context.PackageName);
        }
    }
}
