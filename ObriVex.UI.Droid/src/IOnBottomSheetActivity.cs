/*
 * Contract for activities that can show or hide a bottom sheet.
 */
namespace ObriVex.UI.Droid
{
    public interface IOnBottomSheetActivity
    {
        void ShowBottomSheet(bool show);
    }
}
