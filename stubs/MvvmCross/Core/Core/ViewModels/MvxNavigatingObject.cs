// Stand-in for MvvmCross.Core.ViewModels.MvxNavigatingObject: navigation requests sent through the IMvxViewDispatcher
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected IMvxViewDispatcher ViewDispatcher
        {
            get
            {
                if (Mvx.TryResolve<IMvxViewDispatcher>(out var dispatcher))
                    return dispatcher;
                MvxTrace.Warning("No view dispatcher registered, navigation of {0} ignored", GetType().Name);
                return null;
            }
        }

        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null,
            MvxRequestedBy requestedBy = null) where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), new MvxBundle(MvxSimpleValues.ToDictionary(parameterValuesObject)),
                presentationBundle, requestedBy);
            return ViewDispatcher?.ShowViewModel(request) ?? false;
        }

        protected bool ChangePresentation(MvxPresentationHint hint) => ViewDispatcher?.ChangePresentation(hint) ?? false;

        protected bool Close(IMvxViewModel viewModel) => ChangePresentation(new MvxClosePresentationHint(viewModel));
    }
}
