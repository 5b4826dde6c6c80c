/*
 * Contract for activities that toggle a loading indicator on or off.
 */
namespace ObriVex.UI.Droid
{
    public interface IShowLoadingIndicatorActivity
    {
        void ShowLoadingIndicator(bool shouldShow);
    }
}
