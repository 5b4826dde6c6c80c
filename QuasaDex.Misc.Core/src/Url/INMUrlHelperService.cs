/*
 * Platform service that checks whether a url can be opened and opens it.
 */
namespace QuasaDex.Misc.Core.Url
{
    public interface INMUrlHelperService
    {
        bool CanOpenUrl(string url);

        void OpenUrl(string url);
    }
}
