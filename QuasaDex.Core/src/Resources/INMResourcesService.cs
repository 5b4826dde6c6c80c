using MvvmCross.Platform.UI;

namespace QuasaDex.Resources.Core
{
    /// <summary>
    /// The platform's string and color resources, looked up by name.
    /// </summary>
    public interface INMResourcesService
    {
        string GetString(string key);

        MvxColor GetColor(string name);
    }
}
