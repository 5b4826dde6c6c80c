using Android.Support.V4.App;
using MvvmCross.Core.ViewModels;

namespace QuasaDex.MvvmCross.Droid
{
    /// <summary>
    /// A container that can present and close view models as fragments; the presenter asks hosts in
    /// most-recent-first order.
    /// </summary>
    public interface INMSupportFragmentHost
    {
        bool CanShowRequest(MvxViewModelRequest request);
        bool ShowCachedFragmentIfAvailable(MvxViewModelRequest request);
        void ShowRequest(MvxViewModelRequest request, Fragment fragment);
        bool CanCloseViewModel(IMvxViewModel viewModel);
        void CloseViewModel(IMvxViewModel viewModel);
        // Applies a presentation hint other than close; true when the hint stops at this host.
        bool ChangePresentation(MvxPresentationHint hint) => false;
    }
}
