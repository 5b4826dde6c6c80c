// Stand-in for MvvmCross.Core.ViewModels.MvxPresentationHint / MvxClosePresentationHint: requests to the presenter beyond showing a view
namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxPresentationHint
    {
    }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; }
    }
}
