// Stand-in for MvvmCross.Core.Views.IMvxView / MvxViewExtensionMethods: a view holding its view model
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public static class MvxViewExtensionMethods
    {
        public static IMvxBundle CreateSaveStateBundle(this IMvxView view)
        {
            var bundle = new MvxBundle();
            view.ViewModel?.SaveState(bundle);
            return bundle;
        }
    }
}
