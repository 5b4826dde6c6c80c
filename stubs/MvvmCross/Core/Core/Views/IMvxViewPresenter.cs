// Stand-in for MvvmCross.Core.Views.IMvxViewPresenter: shows requests and applies presentation hints
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void ChangePresentation(MvxPresentationHint hint);
    }
}
