// Stand-in for MvvmCross.Core.ViewModels.IMvxViewModelLoader / MvxViewModelLoader: builds the view model of a request
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        // Constructed through the container, then Init (request values), ReloadState (saved state, if any), Start.
        public virtual IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            if (viewModel is MvxViewModel mvxViewModel)
                mvxViewModel.RequestedBy = request.RequestedBy;
            viewModel.Init(new MvxBundle(request.ParameterValues));
            if (savedState != null)
                viewModel.ReloadState(savedState);
            viewModel.Start();
            return viewModel;
        }
    }
}
