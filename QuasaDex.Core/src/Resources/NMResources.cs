using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace QuasaDex.Resources.Core
{
    /// <summary>
    /// Static access to the resources service that the Resources plugin registers.
    /// </summary>
    public static class NMResources
    {
        public static string GetString(string key)
        {
            return Mvx.Resolve<INMResourcesService>().GetString(key);
        }

        public static MvxColor GetColor(string name)
        {
            return Mvx.Resolve<INMResourcesService>().GetColor(name);
        }
    }
}
