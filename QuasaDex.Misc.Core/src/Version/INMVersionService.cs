/*
 * Version contract; AbstractNMVersionService derives CurrentVersionString and the comparison from
 * the name and code.
 */
namespace QuasaDex.Misc.Core.Version
{
    public interface INMVersionService
    {
        string CurrentVersionName { get; }

        string CurrentVersionCode { get; }

        string CurrentVersionString { get; }

        bool IsVersionNewerComparedToCurrentVersion(string versionToCompare);
    }
}
